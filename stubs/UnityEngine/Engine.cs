// Stand-in for the Unity engine, written for this game: the frame loop, lifecycle messages,
// coroutines, Instantiate and Destroy, and scene loading, with the few calls the host makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frame;
        static readonly List<Action> scenes = new List<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int pendingScene = -1;
        internal static int activeScene;

        /// <summary>The host registers its scene builders; the first added is build index 0.</summary>
        public static void AddScene(Action build) => scenes.Add(build);

        /// <summary>The scene's objects, in the order they entered it.</summary>
        public static IReadOnlyList<GameObject> SceneObjects => objects;

        /// <summary>A new game: time, input and random numbers start over, then scene 0 loads.</summary>
        public static void Start()
        {
            frame = 0;
            Random.Seed();
            Input.Clear();
            LoadNow(0);
        }

        internal static void RequestScene(int index) => pendingScene = index;

        static void LoadNow(int index)
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            Physics.Clear();
            activeScene = index;
            building = true;
            scenes[index]();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Wake(g);
        }

        /// <summary>Runs one fixed frame of 0.02 s.</summary>
        public static void Step()
        {
            frame++;
            var all = Behaviours();
            foreach (var b in all) Tick(b, null);
            foreach (var b in all) Tick(b, "FixedUpdate");
            Physics.Step();
            // Each step runs exactly one FixedUpdate and then one Update per behaviour. In Unity,
            // FixedUpdate can run zero or several times per rendered frame.
            foreach (var b in Behaviours()) Tick(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && frame > c.frame && Time.time >= c.resumeAt - 0.0001f) Advance(c);
            }
            foreach (var d in doomed.ToList())
            {
                if (d.due <= Time.time + 0.0001f)
                {
                    doomed.Remove(d);
                    DestroyNow(d.target);
                }
            }
            Input.EndFrame();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList();

        static void Tick(MonoBehaviour b, string message)
        {
            if (b.destroyed || !b.enabled || !b.awoken || !b.gameObject.activeInHierarchy) return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            if (message != null) Send(b, message);
        }

        /// <summary>Calls a message method found by name, public or not, as the engine does.</summary>
        internal static void Send(Component target, string message, object argument = null)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1));
                }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {type.Name}.{message}: {e.InnerException.Message}");
            }
        }

        /// <summary>Awake (once) and OnEnable for every active object from this one down.</summary>
        internal static void Wake(GameObject g)
        {
            if (building || !g.inScene || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled && !b.destroyed) Send(b, "OnEnable");
            }
            foreach (var child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Enter(GameObject g, bool inScene)
        {
            foreach (var o in Tree(g))
            {
                o.inScene = inScene;
                if (inScene && !objects.Contains(o)) objects.Add(o);
            }
            if (inScene) Wake(g);
        }

        internal static void Leave(GameObject g)
        {
            foreach (var o in Tree(g))
            {
                o.inScene = false;
                objects.Remove(o);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.owner && c.owner.gameObject.activeInHierarchy && c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name} in a coroutine of {c.owner.GetType().Name}: {e.Message}");
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = frame;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        internal static void StopCoroutines(GameObject g)
        {
            var tree = Tree(g).ToList();
            coroutines.RemoveAll(c => tree.Contains(c.owner.gameObject));
        }

        internal static void Destroy(Object target, float t)
        {
            if (target) doomed.Add((target, Time.time + t));
        }

        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject g)
            {
                StopCoroutines(g);
                foreach (var o in Tree(g).ToList())
                {
                    o.destroyed = true;
                    foreach (var c in o.components) c.destroyed = true;
                }
                Leave(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (target is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
            }
        }

        /// <summary>
        /// Copies a hierarchy and its components' fields; references into the copied hierarchy
        /// point at the copies. The root is named "X(Clone)".
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied, private and non-serialized ones included.
                    // Unity's Instantiate copies only serialized fields, and leaves the others at
                    // their initial values.
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                        else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                        {
                            var copied = (Array)array.Clone();
                            for (int i = 0; i < copied.Length; i++)
                            {
                                if (copied.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copied.SetValue(m, i);
                            }
                            f.SetValue(c, copied);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name, false) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = c.Copy();
                if (copy is Behaviour b) b.awoken = b.started = false;
                if (copy is Renderer r) r.Unshare();
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children) CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }
    }
}
