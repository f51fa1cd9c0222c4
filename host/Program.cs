// The start: registers the scenes, opens the first one and runs the game on the stand-in engine,
// one command a line from standard input, as a player's touches, back key and waits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from standard input. start registers the scenes, loads "Loading" and runs one
/// frame. Main then reads one command per line and turns it into a button press, a swipe, the back
/// key, a timed run, or a printout of the screen. Each action helper feeds input and then calls
/// Engine.frame, so the scripts see the input on that frame. The loop ends on quit, at the end of
/// input, or once Application.quitting is set.
/// </summary>
public static class Program {

    const string help = "commands: press NAME | swipe NAME left|right | back | wait SECONDS | look | quit";

    public static void Main() {
        start();
        Console.WriteLine(help);
        string line;
        // quitting is tested before the next read, so a script that quits stops the loop without
        // consuming another line.
        while (!Application.quitting && (line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line gives a null command, which matches no branch, so blank lines print
            // nothing.
            string command = words.FirstOrDefault();
            if (command == "quit") {
                return;
            } else if (command == "press" && words.Length == 2) {
                press(words[1]);
            } else if (command == "swipe" && words.Length == 3 && (words[2] == "left" || words[2] == "right")) {
                swipe(words[1], words[2] == "left");
            } else if (command == "back") {
                back();
            } else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
                Engine.run(seconds);
            } else if (command == "look") {
                look();
            } else if (command != null) {
                Console.WriteLine(help);
            }
        }
    }

    public static void start() {
        Scenes.register();
        SceneManager.LoadScene("Loading");
        // This single frame lets the loaded scene's scripts run before the first command arrives.
        Engine.frame();
    }

    // 버튼 터치
    public static bool press(string name) {
        // Buttons are matched by object name; if several share a name, the first one found is
        // used.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        bool clicked = button != null && button.click();
        if (!clicked) {
            Console.WriteLine(name + ": no such button on the screen, or it is off");
        }
        // The frame runs even when nothing was clicked, so a miss still advances the game by one
        // frame.
        Engine.frame();
        return clicked;
    }

    // 자동차 위를 터치하고 옆으로 밀었다가 뗌
    public static void swipe(string name, bool left) {
        GameObject car = GameObject.Find(name);
        if (car == null || Camera.main == null) {
            Console.WriteLine(name + ": not on the screen");
            return;
        }
        // The screen has 128 pixels per unit, so a car at (0, -3.5) under a camera at (0, 0) maps
        // to pixel (360, 192).
        Vector3 at = Camera.main.WorldToScreenPoint(car.transform.position);
        // The touch goes down on the car, moves 20 pixels (about 0.16 units) sideways and lifts,
        // each on its own frame, so the scripts see down, move and up in that order.
        Input.set_touch(at);
        Engine.frame();
        Input.set_touch(new Vector2(at.x + (left ? -20f : 20f), at.y));
        Engine.frame();
        Input.set_touch(null);
        Engine.frame();
    }

    public static void back() {
        Input.press_key(KeyCode.Escape);
        Engine.frame();
    }

    // 씬 이름, 보이는 오브젝트와 위치, 텍스트
    public static void look() {
        Console.WriteLine("scene: " + SceneManager.scene_name);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
            // depth counts ancestors: a root object gets two spaces of indent, and each level
            // below it adds two more.
            int depth = 0;
            for (Transform t = o.transform.parent; t != null; t = t.parent) {
                depth++;
            }
            Vector3 at = o.transform.position;
            Graphic graphic = o.GetComponent<Graphic>();
            Button button = o.GetComponent<Button>();
            ParticleSystem effect = o.GetComponent<ParticleSystem>();
            // Coordinates print with at most two decimals, and the markers flag a disabled
            // graphic, a disabled button or a particle effect that is not playing.
            Console.WriteLine(new string(' ', 2 * depth + 2) + o.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", at.x, at.y)
                + (graphic != null && !graphic.enabled ? " [hidden]" : graphic is Text text ? " \"" + text.text + "\"" : "")
                + (button != null && !button.enabled ? " [off]" : "")
                + (effect != null && !effect.isPlaying ? " [stopped]" : ""));
        }
    }
}
