// Stand-in for Unity's player loop (Unity is not available here). Not Unity API: the host's hooks.
//
//   Engine.RegisterScene(string name, Action build)  scene index = registration order; build creates its objects
//   Engine.Start(int sceneIndex = 0)                 loads that scene now (as Application.LoadLevel)
//   Engine.Step()                                    runs one frame of Engine.frameTime seconds
//   Engine.Run(float seconds)                        Step() until that many unscaled seconds have passed (>= 1 frame)
//   Engine.Roots / Engine.AllObjects                 live root objects / all live objects, in creation order
//   Engine.QueueEvent(Event e)                       Event.current for OnGUI, one queued event per frame
//   Engine.Prefab(GameObject template)               makes template an inactive prefab; Instantiate gives active copies
//   Engine.Reset()                                   destroys everything and forgets scenes, time and input (tests)
//   Engine.frameTime, Engine.quitRequested           frame length (1/30 s); set by Application.Quit
//
// One frame: time advances (deltaTime = frameTime * timeScale), pending scene switch, Start of new
// scripts, fixed steps of Time.fixedDeltaTime (FixedUpdate, then physics) as scaled time allows, Update,
// due invokes and coroutines, LateUpdate, OnGUI when Event.current is set, end-of-frame destroys.
// Scripts are called in their creation order; a message's exception is printed and the loop goes on.
// While a scene's build runs, Awake/OnEnable wait and then run for the new objects in creation order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame lasts exactly this many seconds of unscaled time, and scaled time grows by
        /// this times Time.timeScale; unlike Unity, where deltaTime follows the real time the frame
        /// took, frames here never stretch or shrink.
        /// </summary>
        public static float frameTime = 1f / 30f;
        public static bool quitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Queue<Event> events = new Queue<Event>();
        static readonly Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
        static readonly List<Component> deferred = new List<Component>();
        static readonly HashSet<Component> deferredSet = new HashSet<Component>();
        static int deferDepth;
        static int pendingScene = -1;

        class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; public bool cancelled; }
        class Contact { public Collider a, b; public bool trigger; }

        // ---------------- host hooks ----------------

        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void Start(int sceneIndex = 0) { LoadScene(sceneIndex); }

        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => g.transform.p == null).ToArray(); } }

        public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }

        public static void QueueEvent(Event e) { events.Enqueue(e); }

        public static GameObject Prefab(GameObject template)
        {
            template.isPrefab = true;
            template.SetActive(false);
            return template;
        }

        public static void Run(float seconds)
        {
            double end = Time.unscaledNow + seconds - 1e-6;
            do Step(); while (Time.unscaledNow < end);
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.udt = frameTime;
            Time.dt = frameTime * Time.timeScale;
            Time.unscaledNow += frameTime;
            Time.now += Time.dt;
            Input.NewFrame();
            behaviours.RemoveAll(b => b.destroyed);

            UpdateLoads();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.live || mb.started) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
            }

            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixed = true;
                try
                {
                    CallAll("FixedUpdate");
                    PhysicsStep();
                    ResumeWaiting(typeof(WaitForFixedUpdate));
                }
                finally { Time.inFixed = false; }
            }

            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            CallAll("LateUpdate");

            // At most one queued event becomes Event.current per frame, and OnGUI runs only in
            // frames that have one, once per live script; Unity calls OnGUI every frame and
            // several times per frame (for layout and for repaint among others).
            if (Event.current == null && events.Count > 0) Event.current = events.Dequeue();
            if (Event.current != null)
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.destroyed && mb.live) TryCall(mb, "OnGUI", null, false, out _);
                Event.current = null;
            }

            ResumeWaiting(typeof(WaitForEndOfFrame));
            RunDestroys();
        }

        public static void Reset()
        {
            foreach (GameObject go in Roots) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); colliders.Clear(); bodies.Clear(); scenes.Clear();
            coroutines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear(); events.Clear();
            contacts.Clear(); deferred.Clear(); deferredSet.Clear();
            deferDepth = 0;
            pendingScene = -1;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            Event.current = null;
            Application.loadedLevel = 0;
        }

        // ---------------- objects and lifecycle ----------------

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (c is Collider col) colliders.Add(col);
            else if (c is Rigidbody rb) bodies.Add(rb);
        }

        internal static void BeginDefer() { deferDepth++; }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            Component[] list = deferred.ToArray();
            deferred.Clear();
            deferredSet.Clear();
            foreach (Component c in list) Refresh(c);
        }

        /// <summary>Brings a component's messages in line with its object's state: Awake on first activation, OnEnable/OnDisable.</summary>
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go == null) return;
            if (deferDepth > 0)
            {
                if (deferredSet.Add(c)) deferred.Add(c);
                return;
            }
            bool active = c.go.activeInHierarchy;
            if (c is MonoBehaviour mb)
            {
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    if (mb.destroyed) return;
                    active = mb.go.activeInHierarchy;
                }
                bool want = active && mb.enabledValue;
                if (want != mb.live)
                {
                    mb.live = want;
                    Call(mb, want ? "OnEnable" : "OnDisable");
                }
                // Deactivating an object stops its coroutines, as in Unity.
                if (!mb.go.activeInHierarchy) StopCoroutines(mb);
            }
            else
            {
                bool on = active && (!(c is Behaviour b) || b.enabledValue);
                if (on != c.engineActive)
                {
                    c.engineActive = on;
                    c.ActiveChanged(on);
                }
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.go);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
        }

        static void RunDestroys()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                var due = destroys.Where(d => d.Value <= Time.now + 1e-6).ToList();
                if (due.Count == 0) break;
                destroys.RemoveAll(d => due.Contains(d));
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        /// <summary>Destroys now: OnDisable, then OnDestroy (for scripts that had Awake), then it counts as null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                CollectTree(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray()) Disable(c);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                if (go.destroyed) return;
                go.transform.Detach();
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (Component c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                Disable(comp);
                if (comp is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                comp.destroyed = true;
                comp.go.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children) CollectTree(child.go, list);
        }

        static void Disable(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.live) return;
                mb.live = false;
                Call(mb, "OnDisable");
            }
            else if (c.engineActive)
            {
                c.engineActive = false;
                c.ActiveChanged(false);
            }
        }

        // ---------------- scenes ----------------

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        internal static int SceneCount { get { return scenes.Count; } }

        internal static void RequestScene(int index) { pendingScene = index; }

        internal static AsyncOperation RequestSceneAsync(int index)
        {
            var op = new AsyncOperation { scene = index };
            loads.Add(op);
            return op;
        }

        static void UpdateLoads()
        {
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                LoadScene(s);
            }
            if (loads.Count == 0) return;
            // Only the first load in the list advances, by a fixed tenth per frame up to 0.9 after
            // 9 frames whatever the scene holds, unlike Unity, where progress follows the real
            // loading work; the switch then waits for allowSceneActivation.
            AsyncOperation op = loads[0];
            if (op.steps < 9)
            {
                op.steps++;
                op.progress = op.steps / 10f;
            }
            else if (op.allowSceneActivation)
            {
                loads.RemoveAt(0);
                op.progress = 1f;
                op.isDone = true;
                LoadScene(op.scene);
            }
        }

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad, then builds the scene.</summary>
        static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject root in Roots)
                if (!root.keepOnLoad) DestroyNow(root);
            destroys.RemoveAll(d => d.Key.destroyed);
            Application.loadedLevel = index;
            BeginDefer();
            try { scenes[index].Value(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EndDefer(); }
        }

        // ---------------- messages ----------------

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1);
                found = candidates.FirstOrDefault();
            }
            return methods[key] = found;
        }

        /// <summary>Calls the named method (any access, 0 or 1 parameter); false when the script has none.</summary>
        internal static bool TryCall(MonoBehaviour mb, string name, object arg, bool withArg, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(mb.GetType(), name, withArg);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        internal static bool Message(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            return TryCall(mb, name, arg, withArg, out _);
        }

        static object Call(MonoBehaviour mb, string name)
        {
            TryCall(mb, name, null, false, out object result);
            return result;
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.live && mb.started) Call(mb, name);
        }

        // ---------------- invokes ----------------

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.now + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in invokes)
                if (e.owner == (object)mb && (method == null || e.method == method)) e.cancelled = true;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.destroyed) { e.cancelled = true; continue; }
                // Runs on an inactive object too (as Unity's Invoke; only coroutines stop).
                if (e.due > Time.now + 1e-6) continue;
                if (e.rate > 0f) e.due += e.rate;
                else if (e.rate == 0f) e.due = Time.now + 1e-5;
                else e.cancelled = true;
                if (!TryCall(e.owner, e.method, null, false, out _))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---------------- coroutines ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)mb)
                    co.done = true;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.done) { co.done = true; return; }
            object y = co.routine.Current;
            co.wait = y;
            co.resumeFrame = Time.frameCount + 1;
            if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
            else if (y is IEnumerator nested) co.wait = StartCoroutine(co.owner, nested);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.frameCount >= co.resumeFrame && Time.now + 1e-6 >= co.resumeAt;
                case WaitForFixedUpdate _:
                case WaitForEndOfFrame _: return false;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return Time.frameCount >= co.resumeFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) { co.done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void ResumeWaiting(Type kind)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && !co.owner.destroyed && co.wait != null && co.wait.GetType() == kind) Advance(co);
        }

        // ---------------- physics ----------------

        /// <summary>Moves rigidbodies by their velocity, then raises trigger/collision messages for overlapping boxes.</summary>
        static void PhysicsStep()
        {
            float step = Time.fixedDeltaTime;
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            // A non-kinematic body on an active object moves only by velocity times the fixed
            // step; unlike Unity's physics there is no gravity, drag or collision response here,
            // so overlapping bodies pass through each other and only receive messages.
            foreach (Rigidbody rb in bodies.ToArray())
                if (!rb.destroyed && !rb.isKinematic && rb.go.activeInHierarchy)
                    rb.transform.position += rb.velocity * step;

            var live = new List<(Collider col, Rigidbody rb, Vector3 c, Vector3 h)>();
            foreach (Collider col in colliders)
            {
                if (col.destroyed || !col.enabled || !col.go.activeInHierarchy) continue;
                col.GetBox(out Vector3 center, out Vector3 half);
                live.Add((col, col.attachedRigidbody, center, half));
            }

            var seen = new HashSet<long>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var a = live[i];
                    var b = live[j];
                    if (a.rb == null && b.rb == null) continue;
                    if (a.rb != null && a.rb == b.rb) continue;
                    // Every collider is treated as an axis-aligned box from GetBox rather than its
                    // exact shape as in Unity; a gap of exactly zero on any axis counts as apart.
                    // Example: centers 0 and 2 on x with half sizes 1 and 1 give 2 >= 1 + 1, so no
                    // contact.
                    if (Math.Abs(a.c.x - b.c.x) >= a.h.x + b.h.x || Math.Abs(a.c.y - b.c.y) >= a.h.y + b.h.y || Math.Abs(a.c.z - b.c.z) >= a.h.z + b.h.z)
                        continue;
                    if (a.col.destroyed || b.col.destroyed) continue;
                    int ia = a.col.GetInstanceID(), ib = b.col.GetInstanceID();
                    long key = ((long)Math.Min(ia, ib) << 32) | (uint)Math.Max(ia, ib);
                    seen.Add(key);
                    bool trigger = a.col.isTrigger || b.col.isTrigger;
                    if (contacts.TryGetValue(key, out Contact old))
                    {
                        if (old.trigger != trigger)
                        {
                            Pair(old.a, old.b, old.trigger, "Exit");
                            Pair(a.col, b.col, trigger, "Enter");
                        }
                        else Pair(a.col, b.col, trigger, "Stay");
                    }
                    else Pair(a.col, b.col, trigger, "Enter");
                    contacts[key] = new Contact { a = a.col, b = b.col, trigger = trigger };
                }

            foreach (long key in contacts.Keys.ToArray())
            {
                if (seen.Contains(key)) continue;
                Contact c = contacts[key];
                contacts.Remove(key);
                // A collider that was switched off or destroyed leaves without a message, as in Unity.
                if (Alive(c.a) && Alive(c.b)) Pair(c.a, c.b, c.trigger, "Exit");
            }
        }

        static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.go.activeInHierarchy; }

        static void Pair(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                Deliver(a, "OnTrigger" + phase, b);
                Deliver(b, "OnTrigger" + phase, a);
            }
            else
            {
                Deliver(a, "OnCollision" + phase, new Collision(b));
                Deliver(b, "OnCollision" + phase, new Collision(a));
            }
        }

        // To the collider's object and, when different, the object of its rigidbody; to every script there.
        static void Deliver(Collider self, string message, object arg)
        {
            if (self.destroyed) return;
            GameObject first = self.go;
            Rigidbody rb = self.attachedRigidbody;
            GameObject second = rb != null && rb.go != first ? rb.go : null;
            foreach (GameObject target in new[] { first, second })
            {
                if (target == null || !target.activeInHierarchy) continue;
                foreach (Component c in target.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) TryCall(mb, message, arg, true, out _);
            }
        }
    }
}
