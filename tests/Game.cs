using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game with the player's scene builders and plays it through the player's commands.
/// </summary>
public static class Game {
    static Game() {
        Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.Combine(Path.GetTempPath(), "pet-farm-tests-" + Environment.ProcessId + ".txt"));
    }

    /// <summary>
    /// A first start, on an empty save.
    /// </summary>
    public static void start() {
        GameInfo.clearAll();
        again();
    }

    /// <summary>
    /// The next start of the program, on what was saved.
    /// </summary>
    public static void again() {
        HeroSystem.clear();
        Engine.quitting = false;
        AppStore.answerPaid(false);
        Player.start();
    }

    public static string run(params string[] commands) {
        return string.Join("\n", commands.Select(Player.run).Where(s => s.Length > 0));
    }

    /// <summary>
    /// What the game writes to its log while the commands run.
    /// </summary>
    public static string log(params string[] commands) {
        TextWriter standardError = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try {
            run(commands);
        } finally {
            Console.SetError(standardError);
        }
        return log.ToString();
    }

    public static void setForm(string name) {
        GameSystem.getIns().updateHero(HeroSystem.getIns().getItem(name));
    }

    public static string currentForm() {
        return HeroSystem.getIns().getCurrentItem().getName();
    }

    public static bool flashesRed(string path) {
        return find(path).GetComponent<UISprite>().color.g < 0.5f;
    }

    /// <summary>
    /// The object at the end of a path of names, e.g. "meatUpgradeHolder/buttonHolder".
    /// </summary>
    public static GameObject find(string path) {
        return Engine.allObjects.First(o => ("/" + pathOf(o.transform)).EndsWith("/" + path));
    }

    private static string pathOf(Transform t) {
        return t.parent == null ? t.name : pathOf(t.parent) + "/" + t.name;
    }

    public static string text(string path) {
        return find(path).GetComponent<UILabel>().text;
    }

    public static bool isOn(string path) {
        return find(path).activeInHierarchy;
    }
}
