// Stand-in for the Unity engine, written from this project's calls (not Unity's code): the host's
// side, i.e. the frame loop, lifecycle messages, invokes, coroutines, plain 2D physics and scene
// loading, with the small surface that example/ and tests/ drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The scene builders by build index.</summary>
        public static Action[] Scenes;
        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool Quit;

        internal const double Step = 0.02;
        internal static readonly List<GameObject> roots = new();
        internal static readonly List<(MonoBehaviour b, string method, double at)> invokes = new();
        internal static readonly List<Routine> coroutines = new();
        internal static readonly List<(GameObject g, double at)> destroys = new();
        internal static readonly List<AsyncOperation> loads = new();
        internal static readonly HashSet<KeyCode> held = new(), down = new();
        internal static double now;
        internal static int scene, pending = -1;
        static long frame;
        static bool building;
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double at;
            public long frame;
        }

        /// <summary>Loads the scene at once: the old objects go, the builder runs, then Awake and OnEnable.</summary>
        public static void Load(int index)
        {
            foreach (var r in roots.ToArray()) Remove(r);
            invokes.Clear(); coroutines.Clear(); destroys.Clear(); loads.Clear(); held.Clear(); down.Clear();
            contacts.Clear();
            pending = -1;
            Quit = false;
            scene = index;
            building = true;
            try { Scenes[index](); }
            finally { building = false; }
            foreach (var r in roots.ToArray()) Activate(r);
        }

        /// <summary>
        /// Game time moves a fixed 0.02 s times timeScale per frame, and FixedUpdate runs at most
        /// once per frame. In Unity, FixedUpdate follows its own fixed clock and may run several
        /// times, or not at all, in one frame.
        /// </summary>
        public static void Frame()
        {
            frame++;
            now += Step * Time.timeScale;
            foreach (var b in Behaviours()) if (!b.started && Enabled(b)) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (var b in Behaviours()) if (b.started && Enabled(b)) Send(b, "FixedUpdate");
                Physics(Time.deltaTime);
            }
            foreach (var b in Behaviours()) if (b.started && Enabled(b)) Send(b, "Update");
            foreach (var x in invokes.Where(x => x.at <= now + 1e-9).ToList())
            {
                invokes.Remove(x);
                if (!x.b.gameObject.destroyed) Send(x.b, x.method);
            }
            foreach (var c in coroutines.ToList())
                if (c.frame < frame && c.at <= now + 1e-9 && coroutines.Remove(c)) Resume(c);
            foreach (var d in destroys.Where(d => d.at <= now + 1e-9).ToList())
            {
                destroys.Remove(d);
                Remove(d.g);
            }
            foreach (var op in loads.ToList())
                if (op.progress < 0.85f) op.progress = MathF.Round(op.progress + 0.3f, 1);
                else { Load(op.scene); op.isDone = true; }
            if (pending >= 0) Load(pending);
            down.Clear();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0 && !Quit; n--) Frame();
        }

        public static void Hold(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) => held.Remove(key);
        /// <summary>The key is down for the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);

        /// <summary>Invokes the button's onClick when it is active and every CanvasGroup on it and above blocks raycasts.</summary>
        public static bool Click(string path)
        {
            var g = GameObject.Find(path);
            var button = g?.GetComponent<UI.Button>();
            if (button == null) return false;
            for (var t = g.transform; t != null; t = t.parent)
                if (t.gameObject.components.OfType<CanvasGroup>().Any(c => !c.blocksRaycasts)) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>A GameObject outside the scene: not found, not updated, only copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            roots.Remove(g);
            return g;
        }

        internal static IEnumerable<GameObject> All()
        {
            var list = new List<GameObject>();
            void Walk(GameObject g)
            {
                if (!g.active) return;
                list.Add(g);
                foreach (var c in g.transform.children) Walk(c.gameObject);
            }
            foreach (var r in roots) Walk(r);
            return list;
        }

        static List<MonoBehaviour> Behaviours() => All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        static bool Enabled(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Active in a loaded scene, and no builder running.</summary>
        internal static bool Live(GameObject g)
        {
            var t = g.transform;
            while (t.parent != null) t = t.parent;
            return !building && g.activeInHierarchy && roots.Contains(t.gameObject);
        }

        internal static void Activate(GameObject g)
        {
            if (!Live(g)) return;
            foreach (var b in All().Where(o => Below(o, g)).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                Wake(b);
        }

        static bool Below(GameObject o, GameObject g)
        {
            for (var t = o.transform; t != null; t = t.parent) if (t.gameObject == g) return true;
            return false;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (Enabled(b)) Send(b, "OnEnable");
        }

        internal static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            else roots.Remove(g);
            void Mark(GameObject o)
            {
                o.destroyed = true;
                foreach (var c in o.transform.children) Mark(c.gameObject);
            }
            Mark(g);
        }

        /// <summary>Calls a message or invoked method by name, private ones too; a script's exception is logged.</summary>
        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static void Resume(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return;
            }
            catch (Exception e) { Debug.Log(e); return; }
            r.frame = frame;
            // Only WaitForSeconds waits for time; any other yielded value, a nested IEnumerator
            // included, resumes next frame. Unity instead runs a yielded IEnumerator as a nested
            // coroutine and waits for it.
            r.at = now + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            coroutines.Add(r);
        }

        static Rigidbody2D Body(Component c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody2D>() is { } r) return r;
            return null;
        }

        static (float x, float y) Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            var d = a.transform.position - b.transform.position;
            // Boxes are axis-aligned and use size alone, ignoring the transform's rotation and
            // scale, which Unity's BoxCollider2D follows.
            return ((a.size.x + b.size.x) / 2 - Mathf.Abs(d.x), (a.size.y + b.size.y) / 2 - Mathf.Abs(d.y));
        }

        static List<BoxCollider2D> Colliders() => All().SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

        internal static bool Touching(Collider2D self, LayerMask mask) =>
            self.enabled && Colliders().Any(o => o != self && (mask.value >> o.gameObject.layer & 1) == 1
                && Overlap((BoxCollider2D)self, o) is var (x, y) && x >= -0.01f && y >= -0.01f);

        /// <summary>Moves the bodies, finds the pairs that start to overlap, pushes bodies out of the ground, then sends the enter messages.</summary>
        static void Physics(float dt)
        {
            var cols = Colliders();
            var bodies = All().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList();
            foreach (var rb in bodies)
            {
                rb.velocity = (rb.velocity + new Vector2(0, -9.81f * rb.gravityScale * dt)) * (1 / (1 + rb.drag * dt));
                var p = rb.transform.position;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) == 0) p.x += rb.velocity.x * dt;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) == 0) p.y += rb.velocity.y * dt;
                rb.transform.position = p;
            }
            var owner = cols.Select(Body).ToList();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (owner[i] != owner[j] && Overlap(cols[i], cols[j]) is var (x, y) && x > 0 && y > 0)
                        touching.Add((cols[i], cols[j]));
            var entered = touching.Where(p => !contacts.Contains(p)).ToList();
            contacts = touching;
            // Only colliders without a Rigidbody2D push bodies out, so two bodies pass through
            // each other here. Unity resolves collisions between dynamic bodies too.
            var ground = cols.Where((c, i) => !c.isTrigger && owner[i] == null).ToList();
            foreach (var rb in bodies)
                foreach (var c in rb.gameObject.components.OfType<BoxCollider2D>().Where(c => c.enabled && !c.isTrigger))
                    foreach (var g in ground)
                    {
                        var (x, y) = Overlap(c, g);
                        if (x <= 0 || y <= 0) continue;
                        var d = c.transform.position - g.transform.position;
                        var p = rb.transform.position;
                        if (x < y) { p.x += d.x < 0 ? -x : x; rb.velocity.x = 0; }
                        else { p.y += d.y < 0 ? -y : y; rb.velocity.y = 0; }
                        rb.transform.position = p;
                    }
            // Only enter messages are sent; Unity's Stay and Exit messages never reach scripts
            // here.
            foreach (var (a, b) in entered)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Message(a, trigger ? b : new Collision2D { gameObject = b.gameObject });
                Message(b, trigger ? a : new Collision2D { gameObject = a.gameObject });
            }
        }

        static void Message(Collider2D to, object other)
        {
            if (!to.gameObject.activeInHierarchy) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(b, other is Collision2D ? "OnCollisionEnter2D" : "OnTriggerEnter2D", other);
        }
    }
}
