// Stand-in for Unity's 2D physics, touch and key input, camera and screen: only what the game's
// scripts and the host call. Input is fed by the host or a test between frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // Whether a box of other_size at center overlaps this one; a point is a box of no size.
        internal bool overlaps(Vector2 center, Vector2 other_size)
        {
            Vector3 at = transform.position;
            return Math.Abs(center.x - at.x) < (size.x + other_size.x) / 2 && Math.Abs(center.y - at.y) < (size.y + other_size.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> live() => Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToList();

        // The scripts cast only zero-length rays, at the point under a touch: the hit is the collider
        // there that is nearest the camera (lowest z), the first made among equals.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity) =>
            new RaycastHit2D { collider = live().Where(c => c.overlaps(origin, Vector2.zero)).OrderBy(c => c.transform.position.z).FirstOrDefault() };

        // Two enabled colliders on active objects that begin to overlap each get OnTriggerEnter2D.
        internal static void step()
        {
            List<BoxCollider2D> colliders = live();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && b.overlaps(a.transform.position, a.size))
                    {
                        now.Add((a, b));
                    }
                }
            }
            List<(BoxCollider2D, BoxCollider2D)> entered = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
            {
                Engine.message(a.gameObject, "OnTriggerEnter2D", b);
                Engine.message(b.gameObject, "OnTriggerEnter2D", a);
            }
        }
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static Vector2? finger;
        static Vector2? mouse;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static int touchCount => finger == null ? 0 : 1;
        public static Touch GetTouch(int index) =>
            index < touchCount ? new Touch { position = finger.Value } : throw new ArgumentException("Index out of bounds.");
        public static bool GetMouseButton(int button) => button == 0 && mouse != null;
        public static Vector3 mousePosition => mouse ?? Vector2.zero;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        // A finger held on the screen at a point, or lifted with null.
        public static void set_touch(Vector2? position) => finger = position;
        // The left mouse button held at a point, or let go with null.
        public static void set_mouse(Vector2? position) => mouse = position;
        // Down for the next frame only.
        public static void press_key(KeyCode key) => pressed.Add(key);
        internal static void end_frame() => pressed.Clear();
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    /// <summary>An orthographic camera whose view is 10 units high and the screen's shape.</summary>
    public class Camera : Behaviour
    {
        const float view_height = 10f;
        static float pixels_per_unit => Screen.height / view_height;

        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - Screen.width / 2f) / pixels_per_unit,
                at.y + (position.y - Screen.height / 2f) / pixels_per_unit, at.z + position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3((position.x - at.x) * pixels_per_unit + Screen.width / 2f,
                (position.y - at.y) * pixels_per_unit + Screen.height / 2f, position.z - at.z);
        }
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray { origin = ScreenToWorldPoint(position), direction = new Vector3(0f, 0f, 1f) };
    }
}
