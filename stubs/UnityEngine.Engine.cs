// Stand-in for the Unity player loop: the frame loop (physics, Start, Update, Invoke, coroutines,
// animation events), messages found by name, copying of object trees, and the host's handles
// (EngineHost) with which a start program or a test runs frames, feeds input and reports contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Timer> timers = new List<Timer>();

        internal class Timer { public MonoBehaviour owner; public Component component; public float at; public Action action; public string invoke; }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Send(MonoBehaviour m, string method, object[] args)
        {
            for (var t = m.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var mi = t.GetMethods(Any | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (args?.Length ?? 0));
                if (mi == null) continue;
                try
                {
                    if (mi.Invoke(m, args) is IEnumerator e) m.StartCoroutine(e);
                }
                catch (TargetInvocationException x) { Report(x.InnerException); }
                return;
            }
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        internal static void Report(Exception x) => EngineHost.Print("exception: " + x.GetType().Name + ": " + x.Message + " " + x.StackTrace?.Split('\n')[0].Trim());

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            if (!m.awoken) { m.awoken = true; Send(m, "Awake", null); }
            if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Send(m, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var t in go.transform.Tree().ToList())
            {
                if (t.gameObject != go && !t.gameObject.active) continue;
                foreach (var m in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) Wake(m);
                    else
                    {
                        coroutines.RemoveAll(c => c.owner == m);
                        if (m.enabled && m.awoken) Send(m, "OnDisable", null);
                    }
                }
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.parent = null;
            // The tree is marked destroyed and dropped without this method sending OnDisable or
            // OnDestroy, which Unity sends to the scripts of a destroyed object.
            foreach (var t in go.transform.Tree().ToList())
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
                objects.Remove(t.gameObject);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            timers.RemoveAll(x => (x.owner ?? x.component).destroyed);
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action, string invoke = null, Component component = null) =>
            timers.Add(new Timer { owner = owner, component = component, at = Time.time + delay, action = action, invoke = invoke });

        internal static void Step(Coroutine co)
        {
            coroutines.Remove(co);
            try
            {
                if (!co.routine.MoveNext()) return;
            }
            catch (Exception x) { Report(x); return; }
            // Only WaitForSeconds delays; any other yielded value, a nested coroutine included,
            // resumes on the next frame, whereas Unity waits for a yielded coroutine to finish.
            co.wakeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : -1;
            co.frame = Time.frameCount;
            coroutines.Add(co);
        }

        internal static void Frame()
        {
            // Each frame is 1/30 s of game time and realtimeSinceStartup is derived from the frame
            // count, unlike Unity, where frame length and real time come from the clock; at
            // timeScale 0, deltaTime is 0 while real time still advances.
            float dt = 1f / 30f;
            Time.frameCount++;
            Time.realtimeSinceStartup = Time.frameCount / 30f;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            var live = objects.Where(o => o.activeInHierarchy).ToList();
            // Bodies move once per frame by the scaled frame time and never collide; Unity steps
            // 2D physics on its fixed timestep.
            foreach (var body in live.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
                body.Simulate(Time.deltaTime);
            var behaviours = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var m in behaviours)
                if (!m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) { m.started = true; Send(m, "Start", null); }
            // Only Start and Update are sent from the loop; FixedUpdate and LateUpdate, which
            // Unity also calls each frame, are never sent here.
            foreach (var m in behaviours)
                if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Send(m, "Update", null);
            foreach (var t in timers.Where(t => t.at <= Time.time).OrderBy(t => t.at).ToList())
            {
                if (!timers.Remove(t) || (t.owner ?? t.component).destroyed) continue;
                t.action();
            }
            foreach (var co in coroutines.ToList())
                if (coroutines.Contains(co) && co.frame < Time.frameCount && co.wakeAt <= Time.time) Step(co);
        }

        // ---- copying trees (Instantiate) ----

        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            var root = CopyNode(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            if (root.activeInHierarchy) ActivationChanged(root, true);
            return root;
        }

        static GameObject CopyNode(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, active = source.active, animationEvents = source.animationEvents };
            map[source] = go;
            map[source.transform] = go.transform;
            var st = (RectTransform)source.transform;
            var dt = (RectTransform)go.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            dt.sizeDelta = st.sizeDelta; dt.anchoredPosition = st.anchoredPosition;
            if (parent != null) { dt._parent = parent; parent.children.Add(dt); }
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in st.children) CopyNode(child.gameObject, dt, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && f.GetCustomAttribute<NonSerializedAttribute>() == null)
                        yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(CopyValue(x, map));
                    return list;
                // Other values, instances of plain serializable classes included, are shared with
                // the source; Unity's Instantiate gives the copy its own instance.
                default: return v;
            }
        }
    }

    /// <summary>The host's handles on the engine: what the Unity player itself does around the scripts.</summary>
    public static class EngineHost
    {
        /// <summary>Every line the device would show or play (sounds, logs, ads, analytics) goes here.</summary>
        public static TextWriter Out = Console.Out;
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested { get; internal set; }

        /// <summary>Forgets every object, timer and input state, and reads the saved prefs from the named file.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (var go in Engine.objects.ToList()) Engine.DestroyTree(go);
            Engine.objects.Clear(); Engine.timers.Clear(); Engine.coroutines.Clear();
            Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Time.realtimeSinceStartup = 0;
            Input.Reset();
            QuitRequested = false;
            PlayerPrefs.Open(prefsFile);
        }

        public static void Frame() => Engine.Frame();

        public static IEnumerable<GameObject> Roots => Engine.objects.Where(o => o.transform.parent == null).ToList();

        public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        public static void SetMouse(bool pressed, Vector3 position) { Input.mouseHeld = pressed; Input.mousePosition = position; }

        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        public static void SetKey(KeyCode key, bool held) { if (held) Input.keysHeld.Add(key); else Input.keysHeld.Remove(key); }

        /// <summary>A UI click: the node's Button, else its pointer handlers (down, up, click).</summary>
        public static void Click(GameObject go)
        {
            var button = go.GetComponent<UI.Button>();
            if (button != null && button.isActiveAndEnabled) { button.onClick.Invoke(); return; }
            var data = new EventSystems.PointerEventData();
            foreach (var h in go.components.OfType<EventSystems.IPointerDownHandler>().ToList()) h.OnPointerDown(data);
            foreach (var h in go.components.OfType<EventSystems.IPointerUpHandler>().ToList()) h.OnPointerUp(data);
            foreach (var h in go.components.OfType<EventSystems.IPointerClickHandler>().ToList()) h.OnPointerClick(data);
        }

        /// <summary>The physics reports that a touched b: a trigger on either side sends OnTriggerEnter2D, else OnCollisionEnter2D, to both.</summary>
        public static void Hit(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
            if (trigger)
            {
                a.SendMessage("OnTriggerEnter2D", cb);
                b.SendMessage("OnTriggerEnter2D", ca);
            }
            else
            {
                a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
                b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
            }
        }

        /// <summary>Sends a message to every live script, as the player does with OnApplicationPause and OnApplicationQuit.</summary>
        public static void Broadcast(string message, object value = null)
        {
            foreach (var go in Engine.objects.ToList()) go.SendMessage(message, value);
        }

        /// <summary>Reads a scene in the plain prefab form: each child of its root becomes a root object.</summary>
        public static void LoadScene(string file)
        {
            var holder = Prefab.Read(file, false);
            foreach (var t in holder.transform.children.ToList()) t.parent = null;
            Engine.objects.Remove(holder);
            foreach (var t in Roots.ToList())
                if (t.activeInHierarchy) Engine.ActivationChanged(t, true);
        }

        internal static void Print(string line) => Out.WriteLine(line);
    }
}
