// Stand-in for Unity's services and plain components that src/ calls (Time, Input, Screen, Camera, Application,
// PlayerPrefs, Resources, audio, 2D bodies, joints and colliders, renderers, TextEditor, attributes).
// Written for this project; not Unity's code. Bodies, joints, colliders and renderers only hold their values;
// audio is recorded for the host to print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static double time;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool leftDown;
        /// <summary>Axis values as the host sets them.</summary>
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        /// <summary>Host control: the left button goes down in the next frame.</summary>
        public static void PressLeft() => leftDown = true;
        /// <summary>
        /// Only the left button can report a press and any other gives false, unlike Unity, which
        /// also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && leftDown;
        public static float GetAxisRaw(string axisName) => Axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>
        /// Treats the camera as orthographic and unrotated, so only its position and
        /// orthographicSize count; Unity applies the camera's full transform and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
            new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
        }
    }

    // One value per key, kept in a plain JSON file ($PLAYERPREFS_FILE, else the user's local data folder).
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(loadedFrom))
                    foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom)))
                        values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
                return values;
            }
        }

        /// <summary>Host control: the next call reads the file afresh.</summary>
        public static void Reload() => values = null;

        /// <summary>
        /// Each Set or DeleteAll rewrites the whole file at once; Unity keeps changes in memory
        /// until PlayerPrefs.Save or quitting.
        /// </summary>
        static void Write(Action<Dictionary<string, object>> change)
        {
            change(Values);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(loadedFrom)));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Write(d => d[key] = value);
        public static void SetString(string key, string value) => Write(d => d[key] = value);
        public static void DeleteAll() => Write(d => d.Clear());
    }

    // There is no art: every resource is a blank placeholder named by its path.
    public static class Resources
    {
        /// <summary>
        /// Never gives null: any path yields a new empty object, where Unity returns null for a
        /// path with no asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Records the clip's name and ignores volumeScale instead of playing anything.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => EngineHost.Played.Add(clip?.name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class SpringJoint2D : Behaviour { }
    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Vector2 relativeVelocity;
    }

    public class LineRenderer : Behaviour
    {
        public Vector3 start, end;
        public void SetPosition(int index, Vector3 position)
        {
            if (index == 0) start = position; else end = position;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class TextEditor
    {
        public string text = "";
        string selected = "";
        public void SelectAll() => selected = text;
        public void Copy() => GUIUtility.systemCopyBuffer = selected;
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public float fillAmount = 1; }
    public class InputField : Behaviour { public string text = ""; }
}
