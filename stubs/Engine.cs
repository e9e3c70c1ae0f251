// Stand-in for the Unity player loop (UnityEngine): the driver that the host program and the tests play the scenes with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static float step = 0.02f;
        public static readonly List<GameObject> roots = new List<GameObject>();
        public static bool quit { get; internal set; }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(MonoBehaviour owner, float at, string method)> invokes = new List<(MonoBehaviour, float, string)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static string nextScene;
        static int building, frame;
        static GameObject pressed;

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        // Everything not kept by DontDestroyOnLoad goes, then the scene is built and comes alive.
        public static void Load(string scene)
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.kept) DestroyNow(root);
            }
            building++;
            scenes[scene]();
            building--;
            foreach (GameObject root in roots.ToArray()) Awaken(root);
        }

        internal static void LoadAtEndOfFrame(string scene) { nextScene = scene; }

        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            nextScene = null;
            pressed = null;
            quit = false;
            AudioListener.volume = 1;
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / step));
            for (int i = 0; i < frames && !quit; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly step seconds in this stub, unlike Unity, where
            // Time.deltaTime is the measured length of the last frame.
            Time.deltaTime = step;
            Time.time += step;
            foreach (MonoBehaviour b in Components<MonoBehaviour>().Where(b => b.awoken && b.enabled && !b.started))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
            }
            foreach (MonoBehaviour b in Components<MonoBehaviour>().Where(b => b.started && b.enabled)) Send(b, "Update");
            // Trigger messages come after Update in this stub; Unity sends them from its physics
            // step, which runs before Update.
            Triggers();
            foreach (var call in invokes.ToArray())
            {
                if (Due(call.at))
                {
                    invokes.Remove(call);
                    if (call.owner) Send(call.owner, call.method);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                // A coroutine stops here only when its owner is destroyed, unlike Unity, which
                // also stops it when the owner's object is deactivated.
                if (!c.owner) c.stopped = true;
                if (!c.stopped && c.frame < frame && Due(c.at)) Resume(c);
            }
            coroutines.RemoveAll(c => c.stopped);
            foreach (Animator a in Components<Animator>().Where(a => a.enabled)) a.Advance(step);
            Input.down.Clear();
            foreach (var d in doomed.ToArray())
            {
                if (Due(d.at))
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                Load(scene);
            }
        }

        static bool Due(float at) { return Time.time + 1e-4f >= at; }

        // The components of every object active in the hierarchy, parents before children.
        public static List<T> Components<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject root in roots.ToArray())
            {
                if (root.activeInHierarchy) found.AddRange(root.GetComponentsInChildren<T>());
            }
            return found;
        }

        // Breadth first over the active objects, so the shallowest of two namesakes is found.
        public static GameObject Find(string name)
        {
            Queue<Transform> queue = new Queue<Transform>(roots.Where(r => r.activeInHierarchy).Select(r => r.transform));
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (!t.gameObject.activeSelf) continue;
                if (t.name == name) return t.gameObject;
                foreach (Transform child in t) queue.Enqueue(child);
            }
            return null;
        }

        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            GameObject prefab = new GameObject(name);
            roots.Remove(prefab);
            prefab.factory = build;
            return prefab;
        }

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            building++;
            original.factory(copy);
            building--;
            copy.transform.parent = parent;
            Awaken(copy);
            return copy;
        }

        internal static void Awaken(GameObject g)
        {
            if (building > 0 || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in g.transform) Awaken(child.gameObject);
        }

        internal static void Destroy(Object obj, float t) { doomed.Add((obj, Time.time + t)); }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                g.transform.Detach();
                MarkDestroyed(g);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Transform child in g.transform) MarkDestroyed(child.gameObject);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, Time.time + time, method)); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.stopped = true;
                return;
            }
            c.frame = frame;
            c.at = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner)) c.stopped = true;
        }

        // Enabled boxes that overlap get Enter, then Stay each frame, and Exit once apart, disabled or gone.
        static void Triggers()
        {
            // Any two enabled boxes that overlap trigger in this stub, unlike Unity, which also
            // needs a collider set as trigger and a Rigidbody2D on one of the pair.
            List<BoxCollider2D> boxes = Components<BoxCollider2D>().Where(b => b.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p))) Touch(pair, "OnTriggerExit2D");
            foreach (var pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            touching = now;
        }

        static void Touch((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            SendAll(pair.a, message, pair.b);
            SendAll(pair.b, message, pair.a);
        }

        static void SendAll(Component on, string message, object arg)
        {
            if (!on) return;
            foreach (MonoBehaviour b in on.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.awoken) Send(b, message, arg);
            }
        }

        static object Send(Component target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, method)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // Input for the next frame.
        public static void Key(KeyCode key) { Input.down.Add(key); }

        public static void Press(GameObject target)
        {
            pressed = target;
            Input.mousePosition = target.transform.position;
            SendAll(target.transform, "OnMouseDown", null);
        }

        public static void Move(Vector3 position) { Input.mousePosition = position; }

        public static void Release()
        {
            if (pressed) SendAll(pressed.transform, "OnMouseUp", null);
            pressed = null;
        }

        // A tap: an enabled button answers, a toggle flips, anything else gets the mouse down and up.
        public static void Tap(GameObject target)
        {
            UI.Button button = target.GetComponent<UI.Button>();
            UI.Toggle toggle = target.GetComponent<UI.Toggle>();
            if (button)
            {
                if (button.enabled) button.onClick.Invoke();
            }
            else if (toggle)
            {
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                Press(target);
                Release();
            }
        }
    }
}
