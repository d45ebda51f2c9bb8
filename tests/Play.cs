using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host afresh in a scene, with its own PlayerPrefs file and an empty clipboard.
public abstract class Play
{
    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
        GUIUtility.systemCopyBuffer = "";
    }

    // Runs typed commands as the player would; a command the host refuses fails the test.
    protected static string Run(params string[] lines)
    {
        var output = string.Join("\n", lines.Select(Host.Run).Where(o => o.Length > 0));
        Assert.DoesNotContain("error:", output);
        return output;
    }

    // Presses the loaded shot on the sling, pulls it to X Y and lets it go, then lets it leave the sling.
    protected static void Launch(string shot, float x = -9, float y = -1) =>
        Run($"press {shot} -6 -1", $"drag {x} {y}", $"release {shot}", "wait 0.2");
    protected static void Start(string scene) => Host.Start(scene);
    protected static GameObject O(string name) => GameObject.Find(name);
    protected static T C<T>(string name) => O(name).GetComponent<T>();
    protected static string Text(string name) => C<Text>(name).text;
    protected static GameController GC => C<GameController>("GameController");
    protected static bool On(string name) => O(name) != null;
    protected static string Sounds() { var s = string.Join(" ", EngineHost.Played); EngineHost.Played.Clear(); return s; }
}
