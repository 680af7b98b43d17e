// Stand-in for the Unity player loop: not Unity. It keeps the live objects, runs the frame loop
// (fixed steps with the plain 2D trigger physics, Start, Update, coroutines, Invoke, end-of-frame
// destroys and scene loads), the script life cycle, Instantiate copies, and the scene and prefab
// registry that the host (example/) fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building;
        internal static long nextOrder, frame;
        static string pendingScene;
        static double fixedAccumulator;

        /// <summary>Every exception a script threw, logged as the engine's console does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static string ActiveScene { get; private set; }
        /// <summary>The live objects of the scene, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
            public long order;
        }

        /// <summary>Clears every object, prefab, scene and time, as a fresh start of the player.</summary>
        public static void Reset()
        {
            List<GameObject> all = new List<GameObject>(objects);
            foreach (GameObject prefab in prefabs.Values) all.AddRange(prefab.Subtree(false));
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            prefabs.Clear(); scenes.Clear(); sceneOrder.Clear(); contacts.Clear(); Exceptions.Clear();
            pendingScene = null; ActiveScene = null; fixedAccumulator = 0; frame = 0; building = false;
            Time.Reset();
            Input.Reset();
        }

        public static void RegisterScene(string sceneName, Action builder)
        {
            scenes[sceneName] = builder;
            if (!sceneOrder.Contains(sceneName)) sceneOrder.Add(sceneName);
        }

        /// <summary>Registers an inactive-looking template: it never runs, finds skip it, Resources.Load returns it.</summary>
        public static void RegisterPrefab(string prefabName, GameObject prefab)
        {
            MarkAsset(prefab);
            prefab.name = prefabName;
            prefabs[prefabName] = prefab;
        }

        internal static void MarkAsset(GameObject go)
        {
            foreach (GameObject g in go.Subtree(false)) { g.asset = true; objects.Remove(g); }
        }

        /// <summary>Runs a builder with Awake and OnEnable held back, then gives them in creation order.</summary>
        public static void Build(Action builder)
        {
            building = true;
            try { builder(); }
            finally { building = false; }
            List<MonoBehaviour> woken = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.awoken && mb.gameObject.activeInHierarchy && !mb.destroyed) { Awake(mb); woken.Add(mb); }
            foreach (MonoBehaviour mb in woken)
                if (mb.enabledField && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded"); return; }
            pendingScene = sceneName;
        }
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= sceneOrder.Count) { Debug.LogError("Scene with build index " + index + " couldn't be loaded"); return; }
            pendingScene = sceneOrder[index];
        }

        /// <summary>Loads a scene now: every root not kept is destroyed, then the scene is built.</summary>
        public static void LoadSceneNow(string sceneName)
        {
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentField == null && !go.keep) DestroyNow(go);
            ActiveScene = sceneName;
            Build(scenes[sceneName]);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame of 1/60 s real time.</summary>
        public static void Frame()
        {
            frame++;
            Time.realTime += FrameTime;
            // deltaTime is always 1/60 s times timeScale here, since every frame lasts exactly
            // FrameTime; Unity measures each frame's real duration.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.scaledTime += Time.deltaTime;
            RunStarts();
            fixedAccumulator += FrameTime * Time.timeScale;
            while (fixedAccumulator >= FixedStep - 1e-6)
            {
                fixedAccumulator -= FixedStep;
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in Scripts())
                    if (Runs(mb)) { Begin(mb); if (Runs(mb)) Send(mb, "FixedUpdate"); }
                PhysicsStep();
                Time.inFixedStep = false;
            }
            RunStarts();
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour mb in scripts)
                if (Runs(mb) && mb.started) Send(mb, "Update");
            foreach (MonoBehaviour mb in scripts)
                if (Runs(mb) && mb.started) Send(mb, "OnGUI");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.steppedFrame == frame) continue;
                if (c.waitScaled >= 0 && Time.scaledTime < c.waitScaled - 1e-7) continue;
                if (c.waitReal >= 0 && Time.realTime < c.waitReal - 1e-7) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            FireInvokes();
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null) LoadSceneNow(pendingScene);
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabledField && mb.gameObject.activeInHierarchy; }

        internal static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) list.Add(mb);
            // Scripts run sorted by their order value; Unity gives no fixed order between scripts
            // unless Script Execution Order sets one.
            list.Sort((a, b) => a.order.CompareTo(b.order));
            return list;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Scripts()) if (Runs(mb)) Begin(mb);
        }
        static void Begin(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            Send(mb, "Start");
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }
        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.enabledField && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>Gives OnDisable to what went inactive and Awake/OnEnable to what became active.</summary>
        internal static void ActiveChanged(GameObject top, List<GameObject> activeBefore)
        {
            if (building || top.asset) return;
            HashSet<GameObject> before = new HashSet<GameObject>(activeBefore);
            foreach (GameObject go in activeBefore)
                if (!go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb)
                        {
                            if (mb.enabledField && mb.awoken) Send(mb, "OnDisable");
                            foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.done = true;
                        }
            foreach (GameObject go in top.Subtree(true))
                if (!before.Contains(go))
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
                        {
                            Awake(mb);
                            Enable(mb);
                        }
        }

        internal static MethodInfo FindMethod(Type type, string methodName, int argCount)
        {
            var key = (type, methodName, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    m => m.Name == methodName && m.GetParameters().Length == argCount);
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message by name on a script; an exception is logged and play goes on.</summary>
        internal static object Send(MonoBehaviour mb, string methodName, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, args.Length);
            if (m == null) return null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        public static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = mb, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            c.waitScaled = c.waitReal = -1;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more || c.owner.destroyed) { c.done = true; return; }
            // Only WaitForSeconds and WaitForSecondsRealtime hold a coroutine back. Yielding
            // WaitForEndOfFrame or another Coroutine simply resumes it next frame, whereas Unity
            // waits for the end of the frame or for the inner coroutine to finish.
            if (c.routine.Current is WaitForSeconds w) c.waitScaled = Time.scaledTime + w.seconds;
            else if (c.routine.Current is WaitForSecondsRealtime r) c.waitReal = Time.realTime + r.seconds;
        }

        internal static void AddInvoke(MonoBehaviour mb, string methodName, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = methodName, due = Time.scaledTime + time, repeat = repeat, order = nextOrder++ });
        }

        static void FireInvokes()
        {
            while (true)
            {
                InvokeEntry next = null;
                foreach (InvokeEntry i in invokes)
                    if (i.due <= Time.scaledTime + 1e-7 && (next == null || i.due < next.due || (i.due == next.due && i.order < next.order))) next = i;
                if (next == null) return;
                if (next.owner.destroyed) { invokes.Remove(next); continue; }
                if (next.repeat > 0) next.due += next.repeat;
                else invokes.Remove(next);
                Send(next.owner, next.method);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = go.Subtree(false);
                foreach (GameObject g in all)
                    if (g.activeInHierarchy)
                        foreach (Component c in g.components.ToArray())
                            if (c is MonoBehaviour mb && mb.enabledField && mb.awoken) Send(mb, "OnDisable");
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) Forget(c);
                    objects.Remove(g);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.enabledField && mb.awoken && comp.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                comp.gameObject.components.Remove(comp);
                Forget(comp);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            foreach (Coroutine co in coroutines) if (co.owner == (object)c) co.done = true;
            invokes.RemoveAll(i => i.owner == (object)c);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            ActiveChanged(copy, new List<GameObject>());
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) { copy.transform.parentField = parent; parent.children.Add(copy.transform); }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children) CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour;
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                return copy;
            }
            // Lists and other plain references are not copied, so the clone and the original share
            // them; Unity gives a clone its own copy of serialized lists and classes.
            return value;
        }

        // ---- plain 2D trigger physics ----

        static void PhysicsStep()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                // Only velocity moves a body here: there is no gravity, drag or collision
                // response, so a body at rest stays put, while a dynamic body in Unity falls under
                // gravity unless its gravity scale is 0.
                if (rb != null && (rb.velocity.x != 0 || rb.velocity.y != 0))
                {
                    Vector3 p = go.transform.position;
                    go.transform.position = new Vector3(p.x + rb.velocity.x * FixedStep, p.y + rb.velocity.y * FixedStep, p.z);
                }
            }
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabledField) colliders.Add(col);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) begun.Add((a, b));
                }
            contacts.Clear();
            contacts.UnionWith(now);
            // Only OnTriggerEnter2D is sent, once when a pair starts overlapping. Unlike Unity,
            // there is no OnTriggerStay2D or OnTriggerExit2D, and every overlapping collider acts
            // as a trigger, with no OnCollisionEnter2D.
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                if (!Live(a) || !Live(b)) continue;
                foreach (Component c in a.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, "OnTriggerEnter2D", b);
                if (!Live(a) || !Live(b)) continue;
                foreach (Component c in b.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, "OnTriggerEnter2D", a);
            }
        }

        static bool Live(Collider2D c) { return !c.destroyed && c.enabledField && c.gameObject.activeInHierarchy; }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 sa = a.WorldSize(), sb = b.WorldSize();
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < (sa.x + sb.x) / 2 && Math.Abs(pa.y - pb.y) < (sa.y + sb.y) / 2;
        }
    }
}
