// The example host: does the Unity player's part and no more. It builds each scene by name, steps frames
// at 1/60 s and reads typed commands as the player's mouse and keyboard and as the physics that the
// stand-in lacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Frames turns a duration into whole frames of this length: 0.5 s gives 30 frames, and 0.01 s
    /// rounds to 1.
    /// </summary>
    public const float FrameTime = 1f / 60;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Registers the scenes and opens the one named.</summary>
    public static void Start(string scene = "MainMenu")
    {
        // Scenes are registered again and EngineHost's static state (sounds, quit flag, mouse,
        // axes, time scale) is reset, so a second Start begins as fresh as the first.
        Scenes.Register();
        EngineHost.Played.Clear();
        EngineHost.QuitRequested = false;
        EngineHost.MouseWorld = null;
        Input.Axes.Clear();
        Time.timeScale = 1;
        Run("load " + scene);
    }

    public static void Main()
    {
        // With the invariant culture, numbers in commands and in output use a dot as the decimal
        // separator on any machine.
        System.Threading.Thread.CurrentThread.CurrentCulture = Inv;
        Start();
        Console.WriteLine("scene MainMenu");
        string line;
        // The loop ends when the quit command or a script sets QuitRequested, or when input runs
        // out.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output;
            try { output = Run(line); }
            catch (Exception e) { output = "error: " + e.Message; }   // the player keeps playing, as a logged exception in Unity
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    public static void Frames(float seconds)
    {
        // At least one frame always runs, so Frames(0) after an input command lets scripts see it
        // once; the loop also stops as soon as a frame requests quit.
        for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < n && !EngineHost.QuitRequested; i++)
            EngineHost.Frame(FrameTime);
    }

    /// <summary>The active object of that name, as the player can reach it.</summary>
    public static GameObject Find(string name) =>
        GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    static float F(string s) => float.Parse(s, Inv);
    static string P(Vector2 v) => string.Format(Inv, "({0:0.##}, {1:0.##})", v.x, v.y);

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Words are split on spaces, so an object is addressed by one word, and one whose name
        // holds a space, such as Main Camera, cannot be named here.
        var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Empty lines and lines starting with # print nothing, so command scripts can carry
        // comments.
        if (a.Length == 0 || a[0].StartsWith("#")) return "";
        // Comparing this count afterwards tells whether a scene was built, either directly by load
        // or by a script's request during one of the frames.
        int loads = EngineHost.Loads;
        try
        {
            switch (a[0])
            {
                case "show": return Show();
                case "quit": EngineHost.QuitRequested = true; return "quit";
                case "wait": Frames(F(a[1])); break;
                case "load": EngineHost.LoadNow(a[1]); break;
                case "click":
                    var target = Find(a[1]);
                    // Words after the method name are joined into one string argument, which Call
                    // converts to the method's parameter type, so click name method 2 passes 2 to
                    // an int parameter.
                    string arg = a.Length > 3 ? string.Join(" ", a.Skip(3)) : null;
                    // Components are tried in order, and the first with a method of that name and
                    // argument count handles the click.
                    if (!target.GetComponents<Component>().Any(c => arg == null ? EngineHost.Call(c, a[2]) : EngineHost.Call(c, a[2], arg)))
                        throw new ArgumentException(a[1] + " has no " + a[2]);
                    Frames(0);
                    break;
                case "type":
                    var field = Find(a[1]);
                    string text = string.Join(" ", a.Skip(2));
                    if (field.GetComponent<InputField>() is InputField input) input.text = text;
                    else field.GetComponent<Text>().text = text;
                    Frames(0);
                    break;
                case "press":
                    var pressed = Find(a[1]);
                    // The mouse is placed at the world point first, so OnMouseDown and the frame
                    // after it read that position.
                    EngineHost.SetMouse(F(a[2]), F(a[3]));
                    pressed.SendMessage("OnMouseDown");
                    Frames(0);
                    break;
                case "drag": EngineHost.SetMouse(F(a[1]), F(a[2])); Frames(0); break;
                case "release": Find(a[1]).SendMessage("OnMouseUp"); Frames(0); break;
                // PressLeft holds for this one frame only, since Frame clears the left button at
                // its end.
                case "tap": EngineHost.SetMouse(F(a[1]), F(a[2])); Input.PressLeft(); Frames(0); break;
                case "axis": Input.Axes[a[1]] = F(a[2]); Frames(0); break;
                case "stick":
                    // The first scene object with a Joystick, active or not, gets the stick
                    // offset.
                    EngineHost.SceneObjects.Select(g => g.GetComponent<Joystick>()).First(j => j != null).input = new Vector2(F(a[1]), F(a[2]));
                    Frames(0);
                    break;
                case "put": Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), 0); Frames(0); break;
                case "hit":
                    // The collision carries only a horizontal relative speed; its y is always 0.
                    Find(a[1]).SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(F(a[2]), 0) });
                    Frames(0);
                    break;
                case "touch":
                    // This only checks that an active object of that name exists; the receiver is
                    // chosen below.
                    Find(a[1]);
                    var other = Find(a[2]).GetComponent<Collider2D>() ?? throw new ArgumentException(a[2] + " has no collider");
                    // as physics would: the active object of that name whose trigger is on
                    EngineHost.SceneObjects.FirstOrDefault(g => g.name == a[1] && g.activeInHierarchy && g.GetComponent<Collider2D>()?.enabled == true)
                        ?.SendMessage("OnTriggerEnter2D", other);
                    Frames(0);
                    break;
                default: return "unknown command: " + a[0];
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            // Only these errors, such as a missing argument or a malformed number, are printed
            // here; any other exception reaches Main's handler.
            return "error: " + e.Message;
        }
        if (EngineHost.QuitRequested) return "quit";
        // When Loads is unchanged, no scene was built and the command prints nothing more.
        if (EngineHost.Loads == loads) return "";
        Frames(0);   // the new scene's first frame: Awake and Start
        return "scene " + EngineHost.SceneName;
    }

    /// <summary>A line per active object, the sounds played since the last show, and the clipboard.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var g in EngineHost.SceneObjects.Where(g => g.activeInHierarchy))
        {
            var p = g.transform.position;
            sb.Append(string.Format(Inv, "{0} [{1}] ({2:0.##}, {3:0.##}) r={4:0.##}", g.name, g.tag, p.x, p.y, g.transform.rotation.eulerAngles.z));
            if (g.GetComponent<BasicData>() is BasicData d) sb.Append(" HP=" + d.HP);
            if (g.GetComponent<Text>() is Text t) sb.Append(" text=\"" + t.text + "\"");
            if (g.GetComponent<InputField>() is InputField f) sb.Append(" text=\"" + f.text + "\"");
            if (g.GetComponent<Image>() is Image i) sb.Append(string.Format(Inv, " fill={0:0.##}", i.fillAmount));
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.sprite != null) sb.Append(" sprite=" + r.sprite.name);
            if (g.GetComponent<SkeletonAnimation>()?.AnimationState.GetCurrent(0) is Spine.TrackEntry e) sb.Append(" anim=" + e.Animation.Name);
            if (g.GetComponent<Camera>() is Camera c) sb.Append(string.Format(Inv, " size={0:0.##}", c.orthographicSize));
            if (g.GetComponent<LineRenderer>() is LineRenderer l && l.enabled) sb.Append(" line=" + P(l.start) + "-" + P(l.end));
            if (g.GetComponent<Rigidbody2D>() is Rigidbody2D b && (Vector3)b.velocity != Vector3.zero) sb.Append(" v=" + P(b.velocity));
            if (g.transform.localScale is var s && (s.x != 1 || s.y != 1)) sb.Append(" scale=" + P(s));
            sb.AppendLine();
        }
        sb.AppendLine("sounds: " + string.Join(" ", EngineHost.Played));
        EngineHost.Played.Clear();
        sb.Append("clipboard: " + GUIUtility.systemCopyBuffer);
        return sb.ToString();
    }
}
