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

    protected static string Run(params string[] lines) => string.Join("\n", lines.Select(Host.Run).Where(o => o.Length > 0));
    protected static void Start(string scene) => Host.Start(scene);
    protected static GameObject O(string name) => GameObject.Find(name);
    protected static T C<T>(string name) => O(name).GetComponent<T>();
    protected static string Text(string name) => C<Text>(name).text;
    protected static GameController GC => C<GameController>("GameController");
    protected static bool On(string name) => O(name) != null;
}
