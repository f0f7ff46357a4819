// Host side of the plain Unity stand-in: the frame loop (life cycle, physics messages, coroutines,
// end-of-frame destroy and scene load) and the host API that a test or the example drives.
// Not Unity's API: Unity itself runs this loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool inStep, building;
        static string pendingScene;
        static long yieldTick;
        internal static int frame;
        internal static Scene activeScene;

        /// <summary>Folder behind Application.persistentDataPath (PlayerPrefs and saves).</summary>
        public static string DataFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>Drops every object, scene, coroutine and input, and sets time back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); toDestroy.Clear(); scenes.Clear(); loads.Clear(); touching.Clear();
            inStep = building = false; pendingScene = null; frame = 0; activeScene = default;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload();
            RenderSettings.fogEndDistance = 300; Application.quitRequested = false;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.Release(key);
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
        public static void SetMouseButton(int button, bool down) => Input.mouse[button] = down;

        /// <summary>Runs frames of dt seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) Step(dt);
        }

        /// <summary>One frame, in Unity's order.</summary>
        public static void Step(float dt = 0.02f)
        {
            frame++;
            inStep = true;
            try
            {
                Time.Advance(dt);
                Flush();
                foreach (Behaviour b in Behaviours().Where(b => !b.started).ToList())
                    if (Runs(b) && !b.started) { b.started = true; if (Call(b, "Start", null) is IEnumerator e) ((MonoBehaviour)b).StartCoroutine(e); }
                if (Time.timeScale > 0)
                {
                    // FixedUpdate and the physics step run exactly once per Step whatever dt is,
                    // whereas Unity runs them zero or more times per frame at its fixed time step.
                    foreach (Behaviour b in Behaviours().ToList()) if (Runs(b) && b.started) Call(b, "FixedUpdate", null);
                    Physics.Step();
                }
                foreach (Behaviour b in Behaviours().ToList()) if (Runs(b) && b.started) { Call(b, "Update", null); b.Tick(); }
                ResumeCoroutines(false);
                foreach (Behaviour b in Behaviours().ToList()) if (Runs(b) && b.started) Call(b, "LateUpdate", null);
                ResumeCoroutines(true);
                EndOfFrame();
            }
            finally { inStep = false; Input.EndFrame(); }
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.awoken;
        static IEnumerable<Behaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<Behaviour>());
        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed);
        internal static IEnumerable<Component> FindAll(Type type) =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();

        // ---- life cycle ----
        static bool IsLive => inStep && !building;

        /// <summary>A component the host adds between frames, or a scene builder adds, wakes once its fields are set: at the next frame or the build's end.</summary>
        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour) FillDefaults(c, 0);
            // Unity's AddComponent calls Awake, and OnEnable if enabled, before it returns on an
            // active object. Here that happens at once only inside a running frame outside a scene
            // build; otherwise the component waits.
            c.bornFrame = IsLive ? -1 : frame;
            if (IsLive && c.gameObject.activeInHierarchy) Awaken(c);
        }

        /// <summary>As Unity's serializer does for a new script: empty strings, arrays and lists, and new serializable class instances.</summary>
        static void FillDefaults(object target, int depth)
        {
            if (depth > 7) return;
            for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    Type ft = f.FieldType;
                    object v = f.GetValue(target);
                    if (v == null)
                    {
                        v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0)
                            : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || SerializedClass(ft) ? Activator.CreateInstance(ft) : null;
                        f.SetValue(target, v);
                    }
                    if (v != null && SerializedClass(ft)) FillDefaults(v, depth + 1);
                }
        }

        static bool SerializedClass(Type t) => t.IsClass && !t.IsGenericType && t.Assembly != typeof(object).Assembly
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;

        static void Flush()
        {
            foreach (GameObject go in Live().ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) if (!c.destroyed && go.activeInHierarchy) Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake", null);
            if (c is Behaviour b && b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy && !b.destroyed) Enable(b);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject g in Tree(go))
            {
                if (!g.activeSelf && g != go) continue;
                foreach (Component c in g.components.ToList())
                {
                    if (nowActive)
                    {
                        if (!c.awoken) { if (IsLive || c.bornFrame != frame) Awaken(c); }
                        else if (c is Behaviour b && b.enabled && !b.enableCalled) Enable(b);
                    }
                    else Disable(c);
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform.children.ToList())
                if (t.gameObject.activeSelf) foreach (GameObject g in Tree(t.gameObject)) yield return g;
        }

        static void Enable(Behaviour b)
        {
            b.enableCalled = true;
            b.OnEnableInternal();
            Call(b, "OnEnable", null);
        }

        static void Disable(Component c)
        {
            if (c is Behaviour b && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable", null); }
            if (c is MonoBehaviour m) StopCoroutines(m, x => true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enableCalled) Enable(b);
            else if (!b.enabled && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable", null); }
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        internal static object Call(Component target, string name, object arg)
        {
            if (!(target is MonoBehaviour) || target.destroyed) return null;
            MethodInfo m = FindMethod(target.GetType(), name, arg == null ? 0 : 1) ?? (arg == null ? null : FindMethod(target.GetType(), name, 0));
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on; outside a frame it is thrown.</summary>
        static void Report(Exception e)
        {
            if (!inStep) ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogException(e);
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToList()) Call(c, name, arg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Finish(c); Report(e); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.frame = frame;
                c.tick = ++yieldTick;
                c.until = y is WaitForSeconds w ? Time.time + w.seconds : 0;
                return;
            }
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static void ResumeCoroutines(bool endOfFrame)
        {
            long start = yieldTick;
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.tick > start) continue;
                object w = c.wait;
                bool ready = endOfFrame ? w is WaitForEndOfFrame
                    : w is WaitForEndOfFrame ? false
                    : w is WaitForSeconds ? c.frame < frame && Time.time >= c.until - 1e-5f
                    : w is WaitUntil u ? u.predicate()
                    : w is Coroutine other ? other.done
                    : w is AsyncOperation op ? op.isDone
                    : c.frame < frame;
                if (ready) Advance(c);
            }
        }

        // ---- destroy, clone, scenes ----
        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !obj.destroyed) toDestroy.Add(obj);
        }

        static void EndOfFrame()
        {
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            foreach (AsyncOperation op in loads.ToList()) op.Tick();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c.gameObject.activeInHierarchy) Disable(c);
                if (c.awoken) Call(c, "OnDestroy", null);
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
        }

        static string Known(string name) => scenes.Any(s => s.name == name) ? name
            : throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        internal static void LoadScene(string name) => pendingScene = Known(name);
        internal static void LoadScene(int index) => LoadScene(SceneName(index));
        internal static string SceneName(int index) => scenes[index].name;
        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation(Known(name));
            loads.Add(op);
            return op;
        }

        static void LoadNow(string name)
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            loads.Clear();
            int index = scenes.FindIndex(s => s.name == name);
            activeScene = new Scene(name);
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            Flush();
        }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.FieldType.IsPrimitive) f.SetValue(c, CopyValue(f.GetValue(c), map));
            // A copy made between frames or during a scene build is not awoken here but at the
            // next Flush, whereas Unity's Instantiate calls Awake on an active copy before it
            // returns.
            if (IsLive && copy.activeInHierarchy)
                foreach (GameObject g in Tree(copy)) foreach (Component c in g.components.ToList()) Awaken(c);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            if (source.transform is RectTransform) copy.AddComponent<RectTransform>();
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                // ShallowCopy and the field loop in Clone copy every field, private and
                // non-serialized ones included. Unity's Instantiate copies only serialized fields
                // and leaves the rest at their declared initial values.
                Component k = c.ShallowCopy();
                k.gameObject = copy;
                k.awoken = k.started = false;
                if (k is Behaviour b) b.enableCalled = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(CopyValue(item, map));
                return n;
            }
            if (v.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.FieldType.IsPrimitive) f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }

        // ---- physics ----
        internal static void TouchStep(HashSet<(Collider, Collider)> now)
        {
            // Only OnTriggerEnter, OnTriggerStay, OnTriggerExit and OnCollisionEnter are sent
            // here. Unity also sends OnCollisionStay and OnCollisionExit for non-trigger colliders
            // that keep touching or part.
            foreach (var pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                bool isNew = !touching.Contains(pair);
                if (trigger) Both(pair, isNew ? "OnTriggerEnter" : "OnTriggerStay", false);
                else if (isNew) Both(pair, "OnCollisionEnter", true);
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && Physics.Usable(pair.Item1) && Physics.Usable(pair.Item2))
                    Both(pair, "OnTriggerExit", false);
            touching = now;
        }

        static void Both((Collider a, Collider b) pair, string message, bool collision)
        {
            Deliver(pair.a, pair.b, message, collision);
            Deliver(pair.b, pair.a, message, collision);
        }

        static void Deliver(Collider to, Collider other, string message, bool collision)
        {
            if (to.destroyed || other.destroyed) return;
            object arg = collision ? new Collision(other) : (object)other;
            Send(to.gameObject, message, arg);
            GameObject body = to.attachedRigidbody?.gameObject;
            if (body != null && body != to.gameObject) Send(body, message, arg);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly string methodName;
        readonly IEnumerator root;
        internal object wait;
        internal int frame;
        internal long tick;
        internal float until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
            string type = routine.GetType().Name;
            methodName = type.StartsWith("<") ? type.Substring(1, type.IndexOf('>') - 1) : type;
        }
        internal bool Holds(IEnumerator e) => root == e;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly string scene;
        int frames;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;
        internal AsyncOperation(string scene) { this.scene = scene; }

        /// <summary>Climbs to 0.9 over three frames, then waits for allowSceneActivation to load.</summary>
        internal void Tick()
        {
            if (progress < 0.9f) { frames++; progress = Mathf.Min(0.9f, 0.3f * frames); if (frames >= 3) progress = 0.9f; return; }
            if (!allowSceneActivation) return;
            progress = 1;
            isDone = true;
            Engine.loads.Remove(this);
            Engine.LoadScene(scene);
        }
    }
}
