using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: starts the game on scene0 and plays it from commands, one a line.
/// </summary>
public class Player {
    private const string USAGE = "commands: tap PATH, wait SECONDS, pause, resume, back, show [PREFIX], quit";

    public static void Main() {
        start();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null) {
            try {
                string output = run(line);
                if (output.Length > 0) Console.WriteLine(output);
            } catch (Exception e) {
                Console.Error.WriteLine(e);
            }
        }
        if (!Engine.quitting) {
            Application.Quit();
        }
    }

    /// <summary>
    /// Loads scene0 and plays its first frame, before anyone can tap.
    /// </summary>
    public static void start() {
        Scenes.register();
        Engine.loadScene("scene0");
        Engine.frame();
    }

    /// <summary>
    /// Carries out one command and gives back what it prints.
    /// </summary>
    public static string run(string line) {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0]) {
            case "tap":
                return tap(arg);
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0) {
                    return "wait: give the seconds, e.g. wait 2";
                }
                for (int i = 0; i < Math.Round(seconds * 30) && !Engine.quitting; i++) {
                    Engine.frame();
                }
                return "";
            case "pause":
            case "resume":
                Engine.broadcast("OnApplicationPause", words[0] == "pause");
                return "";
            case "back":
                Engine.frame(() => Input.keysDown.Add(KeyCode.Escape));
                return "";
            case "show":
                return show(arg);
            case "quit":
                Application.Quit();
                return "";
            default:
                return "unknown command: " + words[0] + "; " + USAGE;
        }
    }

    /// <summary>
    /// OnMouseDown then OnClick to the object that PATH names, in the next frame. PATH is a name, or
    /// names of parent and child split by '/'.
    /// </summary>
    private static string tap(string path) {
        string[] names = path.Split('/');
        List<GameObject> found = Engine.allObjects.Where(o => matches(o.transform, names, names.Length - 1)).ToList();
        GameObject target = found.FirstOrDefault(o => o.activeInHierarchy);
        if (found.Count == 0) return "tap: no object " + path;
        if (target == null) return "tap: " + path + " is off";
        Vector3 p = target.transform.position;
        Vector2 half = AUtils.getWorldScreenSize();
        if (Engine.componentsOf(target).OfType<SpriteRenderer>().Any() && (Math.Abs(p.x) > half.x || Math.Abs(p.y) > half.y)) {
            return "tap: " + path + " is off screen";
        }
        bool received = false;
        Engine.frame(() => received = Engine.send(target, "OnMouseDown") | Engine.send(target, "OnClick"));
        return received ? "" : "tap: " + path + " takes no taps";
    }

    private static bool matches(Transform t, string[] names, int i) {
        if (t == null || t.name != names[i]) return false;
        return i == 0 || matches(t.parent, names, i - 1);
    }

    /// <summary>
    /// A line per object whose name starts with prefix: its path, "off" when inactive, a label's
    /// text, an NGUI sprite's name, fill and a colour other than white, a sprite renderer's sprite.
    /// </summary>
    private static string show(string prefix) {
        List<string> lines = new List<string>();
        foreach (GameObject o in Engine.allObjects.Where(o => o.name.StartsWith(prefix, StringComparison.Ordinal))) {
            string line = pathOf(o.transform) + (o.activeInHierarchy ? "" : " off");
            foreach (Component c in Engine.componentsOf(o)) {
                if (c is UILabel label) line += " text: " + label.text;
                if (c is UISprite sprite) {
                    line += " sprite: " + sprite.spriteName + " fill: " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
                    Color k = sprite.color;
                    if (k.r < 1 || k.g < 1 || k.b < 1) line += " color: " + string.Join(",", new[] { k.r, k.g, k.b }.Select(v => v.ToString("0.0", CultureInfo.InvariantCulture)));
                }
                if (c is SpriteRenderer renderer) line += " renderer: " + (renderer.sprite == null ? "none" : renderer.sprite.name);
            }
            lines.Add(line);
        }
        return lines.Count > 0 ? string.Join("\n", lines) : "show: no object starts with " + prefix;
    }

    private static string pathOf(Transform t) {
        return t.parent == null ? t.name : pathOf(t.parent) + "/" + t.name;
    }
}
