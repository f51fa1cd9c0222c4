// The tests' base: a fresh game on the stand-in engine with its own stored preferences, in Korean
// unless a test says otherwise, started as the start does, with what it prints kept for reading.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable {

    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Game() {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
        Store.pays = false;
        RewardedVideo.closes_early = false;
        Engine.reset();
        Console.SetOut(output);
    }

    public void Dispose() {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    // What has been printed since the mark.
    protected string printed(int mark = 0) => output.ToString().Substring(mark);
    protected int mark() => output.ToString().Length;

    protected static void english() => Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
    protected static string scene => SceneManager.scene_name;
    protected static GameMgr mgr => GameMgr.instance;
    protected static bool shown(string name) => GameObject.Find(name) != null;
    protected static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string text(string name) => find<Text>(name).text;

    protected static void to_title(bool agreed = true, bool tutorial_done = true) {
        if (agreed) {
            PlayerPrefs.SetString("AGREE", "AGREE");
        }
        if (tutorial_done) {
            PlayerPrefs.SetString("Not First", "Not First");
        }
        Program.start();
        Engine.run(3.1f);
    }

    protected static void to_level(string button) {
        to_title();
        Program.press(button);
        Engine.run(0.1f);
    }

    // A first start: the level button opens the tutorial.
    protected static void to_tutorial() {
        to_title(tutorial_done: false);
        Program.press("normal");
        Engine.frame();
    }

    // The red car swipes into the yellow one's lane; the game-over screen opens a second later.
    protected static void crash() {
        Program.swipe("red_car", false);
        Engine.run(1.2f);
    }

    // No enemies: the pool and its spawning stop.
    protected static void no_enemies() => GameObject.Find("EnemyPool").SetActive(false);
}
