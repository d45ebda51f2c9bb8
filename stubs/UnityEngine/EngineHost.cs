// Stand-in for the Unity player loop: keeps the scene's objects, calls Unity's messages by name, runs one
// frame per call (Awake, Start, Update, Invoke and coroutines, LateUpdate, deferred Destroy, scene load).
// Written for this project; not Unity's code. The public members here are the host's controls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Timed { public MonoBehaviour owner; public string method; public double due; }
        class PendingDestroy { public Object target; public double due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timed> invokes = new List<Timed>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static string pendingScene;
        static long frame;

        /// <summary>Scene builders by name; LoadScene builds the scene with its builder.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }
        public static int Loads { get; private set; }
        /// <summary>Clip names played since the host last cleared the list.</summary>
        public static readonly List<string> Played = new List<string>();
        public static bool QuitRequested;
        /// <summary>The mouse as a world point: kept under the same world point while the camera moves.</summary>
        public static Vector3? MouseWorld;

        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => g.inScene && !g.destroyed).ToList();

        /// <summary>Keeps an object and its children out of the scene: a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            foreach (var child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Drops every object and builds the named scene.</summary>
        public static void LoadNow(string name)
        {
            if (!Scenes.TryGetValue(name, out var build)) throw new ArgumentException("no scene named " + name);
            // Old objects are only flagged and dropped, with no OnDestroy sent, unlike Unity,
            // which calls OnDestroy on the scripts of an unloaded scene.
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            pendingScene = null;
            SceneName = name;
            Loads++;
            build();
        }

        public static void SetMouse(float x, float y)
        {
            MouseWorld = new Vector3(x, y, 0);
            FollowMouse();
        }

        static void FollowMouse()
        {
            if (!MouseWorld.HasValue || Camera.main == null) return;
            Vector3 screen = Camera.main.WorldToScreenPoint(MouseWorld.Value);
            Input.mousePosition = new Vector3(screen.x, screen.y, 0);   // the mouse has no depth
        }

        /// <summary>Runs one frame that lasts <paramref name="seconds"/> of real time.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            FollowMouse();

            // Unlike Unity's player loop, this frame calls no FixedUpdate and runs no physics
            // step.
            foreach (var g in SceneObjects)
                if (g.activeInHierarchy) AwakeAll(g, false);

            var live = SceneObjects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().Where(m => m.enabled)).ToList();
            foreach (var m in live.Where(m => !m.started && Running(m))) { m.started = true; Call(m, "Start"); }
            foreach (var m in live.Where(m => m.started && Running(m))) Call(m, "Update");
            RunTimers();
            foreach (var m in live.Where(m => m.started && Running(m))) Call(m, "LateUpdate");

            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.leftDown = false;
            if (pendingScene != null) LoadNow(pendingScene);
        }

        static bool Running(MonoBehaviour m) => !m.Dead && m.enabled && m.gameObject.activeInHierarchy;

        static void RunTimers()
        {
            Timed t;
            while ((t = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault()) != null)
            {
                invokes.Remove(t);
                if (!t.owner.Dead) Call(t.owner, t.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.Dead || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.due <= Time.time && frame > c.frame) Step(c);
            }
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.routine.MoveNext()) return;
            c.due = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            c.frame = frame;
            coroutines.Add(c);
        }

        internal static void ScheduleDestroy(Object target, float t) =>
            destroys.Add(new PendingDestroy { target = target, due = Time.time + t });

        /// <summary>
        /// Removal here sends no OnDisable or OnDestroy, unlike Unity, which calls OnDestroy on
        /// each destroyed MonoBehaviour.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (target is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                g.destroyed = true;
                g.transform.parent = null;
                objects.Remove(g);
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(original, null, map);
            root.name = original.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (var copy in map.Values.OfType<Component>())
                foreach (var f in Fields(copy.GetType()))
                    if (f.GetValue(copy) is Object o && map.TryGetValue(o, out var inside)) f.SetValue(copy, inside);
            if (root.activeInHierarchy) AwakeAll(root, true);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.active };
            go.transform.parent = parent;
            go.transform.CopyFrom(source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = c.Copy();
                copy.gameObject = go;
                copy.Cloned();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void AwakeAll(GameObject g, bool children)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (children)
                foreach (var child in g.transform.children.Where(c => c.gameObject.activeInHierarchy).ToList()) AwakeAll(child.gameObject, true);
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => typeof(Object).IsAssignableFrom(f.FieldType)));
            return fieldCache[type] = list;
        }

        /// <summary>Calls a message by name, private ones too, as Unity does; false when the target has none.</summary>
        public static bool Call(object target, string method, params object[] args)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                var ps = m.GetParameters();
                // Unlike Unity's SendMessage, which passes its argument unchanged, a string given
                // for a non-string parameter is converted with the invariant culture, so "2.5"
                // reaches a float parameter as 2.5.
                var values = args.Select((a, i) => a is string s && ps[i].ParameterType != typeof(string)
                    ? Convert.ChangeType(s, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : a).ToArray();
                try { m.Invoke(target, values); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return true;
            }
            return false;
        }
    }
}
