// A plain stand-in for the Unity engine's player loop, not the engine: it holds the scene, runs
// frames, calls the scripts' callbacks by name, steps the 2D physics and dispatches pointer events.
// The host program builds each scene through Build and feeds input through the methods below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending { public MonoBehaviour target; public string method; public float due, rate; }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static List<Action> events = new List<Action>();
        static GameObject hovered;
        internal static int scene, pendingScene = -1;

        /// <summary>Builds the objects of a scene, by build index; set by the host program.</summary>
        public static Action<int> Build;

        /// <summary>Every object of the scene, inactive ones too, parents before children.</summary>
        public static IEnumerable<GameObject> All => roots.ToList().SelectMany(Tree);

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        public static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

        /// <summary>The objects whose hierarchy path is the path or ends with it, inactive ones too.</summary>
        public static IEnumerable<GameObject> Find(string path) => All.Where(g => PathOf(g) == path || PathOf(g).EndsWith("/" + path));

        /// <summary>Takes an object out of the scene, to be used as a prefab.</summary>
        public static GameObject Prefab(GameObject g)
        {
            roots.Remove(g);
            return g;
        }

        /// <summary>Clears the scene and builds the scene at that index at once.</summary>
        public static void LoadScene(int index)
        {
            roots.Clear(); invokes.Clear(); destroys.Clear(); contacts.Clear(); events.Clear();
            hovered = null;
            pendingScene = -1;
            scene = index;
            Time.timeSinceLevelLoad = 0f;
            Build(index);
            foreach (GameObject g in roots.ToList()) Awake(g);
        }

        /// <summary>The keys and buttons held from the next frame on; each goes down in that frame.</summary>
        public static void Hold(params string[] names)
        {
            Input.held = new HashSet<string>(names);
            Input.before = new HashSet<string>();
        }

        public static void Pointer(float x, float y) => Input.mousePosition = new Vector3(x, y, 0f);

        /// <summary>The pointer moves onto the object in the next frame: the one before gets exit, this one enter.</summary>
        public static void Hover(GameObject target) => events.Add(() =>
        {
            PointerEventData data = new PointerEventData();
            if (hovered != null) Dispatch<IPointerExitHandler>(hovered, h => h.OnPointerExit(data));
            hovered = target;
            Dispatch<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
        });

        /// <summary>A drag of one object onto another in the next frame.</summary>
        public static void Drag(GameObject from, GameObject to) => events.Add(() =>
        {
            if (!from.activeInHierarchy) return;
            PointerEventData data = new PointerEventData { pointerDrag = from };
            Dispatch<IBeginDragHandler>(from, h => h.OnBeginDrag(data));
            Dispatch<IDragHandler>(from, h => h.OnDrag(data));
            Dispatch<IDropHandler>(to, h => h.OnDrop(data));
            Dispatch<IEndDragHandler>(from, h => h.OnEndDrag(data));
        });

        /// <summary>A click on a button in the next frame; an inactive button does nothing.</summary>
        public static void Click(GameObject button) => events.Add(() => Dispatch<Button>(button, b => b.onClick()));

        static void Dispatch<T>(GameObject target, Action<T> handle)
        {
            if (!target.activeInHierarchy) return;
            foreach (T handler in target.components.OfType<T>().ToList()) Catch(() => handle(handler));
        }

        /// <summary>One frame: Starts, pointer events, FixedUpdate and physics, Update, due Invokes, Destroys, a scene load.</summary>
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.down = new HashSet<string>(Input.held.Except(Input.before));
            Input.before = new HashSet<string>(Input.held);

            foreach (MonoBehaviour b in Active<MonoBehaviour>())
            {
                if (b.started || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (Action e in events.ToList()) e();
            events.Clear();
            if (Time.timeScale > 0f)
            {
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            foreach (Pending p in invokes.ToList())
            {
                if (p.due > Time.time || !invokes.Contains(p) || !p.target.gameObject.activeInHierarchy) continue;
                if (p.rate < 0f) invokes.Remove(p);
                else p.due += p.rate;
                Call(p.target, p.method);
            }
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                if (d.target.transform.parent != null) d.target.transform.parent.children.Remove(d.target.transform);
                roots.Remove(d.target);
                invokes.RemoveAll(p => Tree(d.target).Contains(p.target.gameObject));
            }
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (b.started && b.gameObject.activeInHierarchy) Call(b, method);
        }

        /// <summary>Awake for the object's active, not yet awoken scripts, once it is in the scene.</summary>
        internal static void Awake(GameObject g)
        {
            Transform root = g.transform;
            while (root.parent != null) root = root.parent;
            if (!roots.Contains(root.gameObject)) return;
            foreach (MonoBehaviour b in Active<MonoBehaviour>(Tree(g)))
            {
                if (b.awoken) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        /// <summary>Moves the bodies, then tells each pair of circles that touch: enter once, then stay while solid.</summary>
        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                body.velocity = (body.velocity + body.force * (dt / body.mass)) * (1f / (1f + body.drag * dt));
                body.force = Vector2.zero;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }
            List<Collider2D> colliders = Active<Collider2D>();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    touching.Add((a, b));
                    bool before = contacts.Contains((a, b)) || contacts.Contains((b, a));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (before) continue;
                        Send(a, "OnTriggerEnter2D", b);
                        Send(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        string method = before ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                        Send(a, method, new Collision2D { collider = b });
                        Send(b, method, new Collision2D { collider = a });
                    }
                }
            contacts = touching;
        }

        /// <summary>The components of type T on the active ones of the objects, of the whole scene by default.</summary>
        static List<T> Active<T>(IEnumerable<GameObject> objects = null) =>
            (objects ?? All).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static void Send(Collider2D to, string method, object argument)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, method, argument);
        }

        /// <summary>Calls a script's method by name, private ones too; what it throws is printed and the frame goes on.</summary>
        static void Call(MonoBehaviour target, string method, object argument = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Catch(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument }));
        }

        static void Catch(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine((e is TargetInvocationException ? e.InnerException : e).ToString()); }
        }

        /// <summary>A deep copy of the object and its children; references into the copied tree point at the copies.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, copies);
            foreach (Component c in copies.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            copy.transform.parentTransform = null;
            return copy;
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)g.Copy();
            copies[g] = copy;
            copy.components = g.components.Select(c =>
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                return (Component)(copies[c] = k);
            }).ToList();
            copy.transform.children = g.transform.children.Select(c => CopyTree(c.gameObject, copies).transform).ToList();
            return copy;
        }
    }
}
