// Engine stand-in, host side: not the engine's API but the engine's running of it, for the example
// and the tests. It keeps the running scene, runs one frame at a time (Awake, Start, Update, due
// invokes, trigger enter/exit, LateUpdate, OnGUI, destroys, level loads), loads levels through a
// builder per level index and sets the input, platform, screen size and random seed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();

        // A fresh start: empty scene, input, saved settings and clock, default screen and platform.
        public static void Reset()
        {
            Unload();
            PlayerPrefs.values.Clear();
            Input.keys.Clear();
            Input.touches = new Touch[0];
            Input.mouseDown = false;
            Time.time = 0;
            Time.timeScale = 1;
            Application.pendingLevel = null;
            SetPlatform(RuntimePlatform.WindowsPlayer);
            SetScreen(960, 640);
            Seed(0);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.keys.Add(key); else Input.keys.Remove(key);
        }

        // The mouse button goes down at this point in the next frame.
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = true;
        }

        public static void SetMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void SetTouches(params Touch[] touches) => Input.touches = touches;
        public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void Seed(int seed) => Random.generator = new System.Random(seed);

        // Takes the object and its children out of the running scene.
        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children) Prefab(child.gameObject);
            return gameObject;
        }

        public static void Load(int level)
        {
            Unload();
            Application.loadedLevel = level;
            Time.timeSinceLevelLoad = 0;
            if (levels.TryGetValue(level, out var build)) build();
        }

        static void Unload()
        {
            foreach (var gameObject in objects.ToList()) Remove(gameObject);
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            // Awake runs here, at the first Step after a script was loaded or copied, and for
            // disabled scripts too; Unity calls Awake already inside the level load or
            // Instantiate.
            var pending = Scripts().Where(s => !s.awoken).ToList();
            foreach (var script in pending) { script.awoken = true; Send(script, "Awake"); }
            foreach (var script in Scripts().Where(s => !s.started && s.enabled)) { script.started = true; Send(script, "Start"); }
            Broadcast("Update");
            RunInvokes();
            RunTriggers();
            Broadcast("LateUpdate");
            GUI.buttons.Clear();
            Broadcast("OnGUI");
            foreach (var (obj, at) in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove((obj, at));
                if (obj is GameObject gameObject) Remove(gameObject);
                else if (obj is Component component) { component.gameObject.components.Remove(component); component.destroyed = true; }
            }
            Input.mouseDown = false;
            if (Application.pendingLevel is int level)
            {
                Application.pendingLevel = null;
                Load(level);
            }
        }

        static void Remove(GameObject gameObject)
        {
            foreach (var child in gameObject.transform.children.ToList()) Remove(child.gameObject);
            gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static IEnumerable<Collider> Colliders() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>());

        static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.active && !script.destroyed;

        static void Broadcast(string message)
        {
            foreach (var script in Scripts()) if (script.started && Live(script)) Send(script, message);
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // In scaled time: at timeScale 0 they wait. They run on a disabled script but not on an
        // inactive or destroyed object.
        static void RunInvokes()
        {
            invokes.RemoveAll(i => i.target.destroyed);
            while (true)
            {
                var next = invokes.Where(i => i.due <= Time.time && i.target.gameObject.active).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                Send(next.target, next.method);
            }
        }

        static void RunTriggers()
        {
            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            var live = colliders.ToHashSet();
            var left = touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList();
            touching = now;
            foreach (var (a, b) in entered) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
            foreach (var (a, b) in left) { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
        }

        static void Tell(Collider to, string message, Collider other)
        {
            // Only enabled scripts on an active, undestroyed object hear the trigger here, unlike
            // Unity, which sends trigger messages to disabled scripts as well.
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Live(script)) Send(script, message, other);
        }

        // Copies the object with its children and components; references that lead inside the
        // copied hierarchy are pointed at the copies. The copy is active.
        internal static Object Copy(Object original, Vector3 position, Quaternion rotation)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = CopyTree(root, copies);
            foreach (var component in copies.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        if (value is Object reference && copies.TryGetValue(reference, out var target)) field.SetValue(component, target);
                        else if (value is Object[] array && array.Any(e => e != null && copies.ContainsKey(e)))
                        {
                            var repointed = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                                if (array[i] != null && copies.TryGetValue(array[i], out var element)) repointed[i] = element;
                            field.SetValue(component, repointed);
                        }
                    }
            copy.name = root.name + "(Clone)";
            copy.active = true;
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copies[original];
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)original.Clone();
            copy.components = new List<Component>();
            copies[original] = copy;
            objects.Add(copy);
            foreach (var component in original.components)
            {
                var clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.awoken = script.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            copy.transform = (Transform)copies[original.transform];
            copy.transform.children = original.transform.children.Select(c => CopyTree(c.gameObject, copies).transform).ToList();
            copy.transform.children.ForEach(c => c.parentTransform = copy.transform);
            return copy;
        }
    }
}
