// Stand-in for Unity's vectors, random numbers, stored preferences, application and platform
// queries, animators, particles, audio and the Social sign-in and leaderboard API: only what the
// game's scripts call. What a device would show or play is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static Vector2 zero => new Vector2(0f, 0f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// Kept in the file that PLAYERPREFS_FILE names (playerprefs.txt in the working folder when it is
    /// unset), one key a line, so that what the game stores lasts from one start to the next.
    /// </summary>
    public static class PlayerPrefs
    {
        static string loaded_file;
        static Dictionary<string, string> values;

        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        static Dictionary<string, string> prefs()
        {
            if (loaded_file != file)
            {
                loaded_file = file;
                values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return values;
        }
        static void set(string key, string value)
        {
            prefs()[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) => prefs().ContainsKey(key);
        public static int GetInt(string key) => prefs().TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : 0;
        public static void SetInt(string key, int value) => set(key, value.ToString());
        public static void SetString(string key, string value) => set(key, value);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        public static bool quitting { get; private set; }
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        // The machine's language setting, as LANG gives it.
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English;
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
        public static void Quit()
        {
            quitting = true;
            Console.WriteLine("application: quit");
        }
    }

    /// <summary>
    /// Plays no clips; the scene wires which method a clip's event calls on the Animator's object,
    /// for a trigger and for the clip that plays as the object is switched on, and the event comes a
    /// frame after.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, string> trigger_events = new Dictionary<string, string>();
        string enable_event;

        public void on_trigger(string trigger, string method) => trigger_events[trigger] = method;
        public void on_switch_on(string method) => enable_event = method;

        public void SetTrigger(string name)
        {
            if (enabled && gameObject.activeInHierarchy && trigger_events.TryGetValue(name, out string method))
            {
                Engine.animation_event(gameObject, method);
            }
        }
        internal override void on_enable()
        {
            if (enable_event != null)
            {
                Engine.animation_event(gameObject, enable_event);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        internal override void on_enable() => isPlaying = true;
        public void Stop(bool withChildren) => isPlaying = false;
    }

    /// <summary>A blank clip: a name and a length.</summary>
    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play()
        {
            if (volume > 0f)
            {
                Console.WriteLine("sound: " + clip.name + (loop ? " (loop)" : ""));
            }
        }
        // Plays on awake: a source with a clip plays again each time it is switched on.
        internal override void on_enable()
        {
            if (clip != null)
            {
                Play();
            }
        }
    }

    /// <summary>The device's game-services sign-in and leaderboard: a local player signs in.</summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public static void ShowLeaderboardUI() => Console.WriteLine("leaderboard: shown");
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("sign-in: local player signed in");
            callback(true);
        }
    }
}
