// Stand-in for the Unity engine: the host's part (player loop, inspector values, keyboard).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public long frame;
        }

        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public long frame = Engine.frame;
        }

        internal static long lastId;
        internal static long frame;
        internal static double time;
        internal static bool inFrame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const double Epsilon = 1e-6;

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                inFrame = true;
                try
                {
                    Frame();
                }
                finally
                {
                    inFrame = false;
                    down.Clear();
                }
            }
        }

        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        public static void Set(object component, string field, object value)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, AnyMember);
                if (info != null)
                {
                    info.SetValue(component, value);
                    return;
                }
            }
            throw new MissingFieldException(component.GetType().Name, field);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            routines.Clear();
            invokes.Clear();
            held.Clear();
            down.Clear();
            touching.Clear();
            frame = 0;
            time = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            PlayerPrefs.values.Clear();
            SceneManager.Reset();
            Application.quitRequested = false;
            Random.generator = new System.Random(0);
        }

        private static void Frame()
        {
            frame++;
            // Every frame advances time by exactly 0.02 s times the time scale and runs
            // FixedUpdate once. Unity uses real frame times and may run FixedUpdate zero or
            // several times per frame.
            float delta = Time.fixedDeltaTime * Time.timeScale;
            time += delta;

            // Awake runs at the start of the frame after an object is added, whereas Unity calls
            // it while the component is added to an active object.
            foreach (GameObject go in objects.ToArray())
            {
                Awaken(go);
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.awake && !behaviour.started && behaviour.enabled)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }

            if (Time.timeScale > 0f)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started && b.enabled))
                {
                    Send(behaviour, "FixedUpdate");
                }
                Physics2D.Simulate();
                Contacts();
            }

            Time.deltaTime = delta;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started && b.enabled))
            {
                Send(behaviour, "Update");
            }

            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && time + Epsilon >= routine.until)
                {
                    routines.Remove(routine);
                    Advance(routine);
                }
            }
            foreach (Call call in invokes.ToArray())
            {
                if (call.owner.gameObject.destroyed)
                {
                    invokes.Remove(call);
                }
                else if (frame > call.frame && time + Epsilon >= call.at)
                {
                    invokes.Remove(call);
                    // The method is sent to every MonoBehaviour on the object, unlike Unity's
                    // Invoke, which calls it only on the script that asked.
                    Send(call.owner.gameObject, call.method);
                }
            }

            Visibility();

            foreach (GameObject go in pendingDestroy.ToArray())
            {
                DestroyNow(go);
            }
            pendingDestroy.Clear();
            SceneManager.LoadPending();
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awake)
                {
                    behaviour.awake = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { owner = owner, body = body });

        private static void Advance(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                routine.frame = frame;
                // Only WaitForSeconds waits for time; any other yielded value, a nested coroutine
                // included, resumes next frame, whereas Unity waits for a yielded coroutine to
                // finish.
                routine.until = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
                routines.Add(routine);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && go.activeInHierarchy)
                    {
                        yield return behaviour;
                    }
                }
            }
        }

        internal static void Send(GameObject go, string message, object argument = null)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, message, argument);
                }
            }
        }

        private static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            if (!messages.TryGetValue((behaviour.GetType(), message), out MethodInfo method))
            {
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(AnyMember).FirstOrDefault(m => m.Name == message);
                }
                messages[(behaviour.GetType(), message)] = method;
            }
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            // The return value is dropped, so a Start or message written as an IEnumerator does
            // not run as a coroutine, unlike in Unity.
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        private static void Contacts()
        {
            List<Collider2D> colliders = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders)
                {
                    if (a.id < b.id && a.gameObject != b.gameObject && (a.Body || b.Body) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                bool before = touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    string message = before ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    Send(a.gameObject, message, b);
                    Send(b.gameObject, message, a);
                }
                else if (!before)
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject, a.NormalFrom(b)));
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject, b.NormalFrom(a)));
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && !a.gameObject.destroyed && !b.gameObject.destroyed)
                {
                    Send(a.gameObject, "OnTriggerExit2D", b);
                    Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            touching = now;
        }

        private static void Visibility()
        {
            Camera main = Camera.main;
            foreach (Renderer renderer in objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Renderer>()).ToArray())
            {
                // Tests only the transform position against the main camera's box and never sends
                // OnBecameInvisible; Unity uses renderer bounds and any camera, and sends both
                // messages.
                bool inside = main != null && main.Sees(renderer.transform.position);
                if (inside && !renderer.visible)
                {
                    Camera.current = main;
                    try
                    {
                        Send(renderer.gameObject, "OnBecameVisible");
                    }
                    finally
                    {
                        Camera.current = null;
                    }
                }
                renderer.visible = inside;
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }
    }
}
