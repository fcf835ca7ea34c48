// The host side of the Unity stand-in: what the editor's player does (scenes in build order, frames,
// messages by name, physics steps and triggers, coroutines, destruction). Used by the example and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<(string name, System.Action build)> scenes = new List<(string, System.Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static string sceneName;
        public static float time;
        public static bool quit;
        internal static object pendingScene;
        static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // a scene by name or build index: every object goes, the builder runs, then Awake and Start
        public static void Load(object scene)
        {
            int index = scene is int i ? i : scenes.FindIndex(s => s.name == (string)scene);
            foreach (GameObject o in objects.ToList())
                Destroy(o);
            touching.Clear();
            sceneName = scenes[index].name;
            scenes[index].build();
            Send("Awake");
            Send("Start");
        }

        // keys held for some frames; they are let go afterwards
        public static void Hold(IEnumerable<KeyCode> keys, int frames)
        {
            Input.held = new HashSet<KeyCode>(keys);
            Input.pressed = new HashSet<KeyCode>(keys);
            for (int i = 0; i < frames && !quit; i++)
            {
                Frame();
                Input.pressed.Clear();
            }
            Input.held.Clear();
        }

        // a button press: the public method of the first active behaviour that has it, then a frame
        public static void Click(string method)
        {
            MonoBehaviour button = Live<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
            if (button == null)
                Debug.Log("no button " + method + " here");
            else
                Call(button, method);
            Frame();
        }

        static void Frame()
        {
            time += Time.deltaTime;
            Send("FixedUpdate");
            Step();
            Send("Update");
            foreach (var c in coroutines.Where(c => time >= c.resumeAt).ToList())
            {
                coroutines.Remove(c);
                Run(c.owner, c.routine);
            }
            foreach (GameObject o in objects.Where(o => o.destroyAt <= time).ToList())
                Destroy(o);
            while (pendingScene != null)
            {
                object scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            // A yield of anything but WaitForSeconds resumes after zero seconds, so a routine
            // started during FixedUpdate or Update resumes in the same frame's pass, where Unity
            // waits for the next frame.
            if (routine.MoveNext())
                coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // a copy of the object with its children and components, its references to its own parts pointed at the copy's
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            Object Map(Object o) => o is not null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            GameObject copy = CopyTree(original, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (System.Type type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        if (value is Object part)
                            field.SetValue(c, Map(part));
                        else if (value is Object[] parts)
                        {
                            Object[] copied = (Object[])parts.Clone();
                            for (int i = 0; i < copied.Length; i++)
                                copied[i] = Map(copied[i]);
                            field.SetValue(c, copied);
                        }
                    }
            // The copy is always activated, even from an inactive template; Unity's Instantiate
            // keeps the original's active state.
            copy.SetActive(true);
            foreach (GameObject o in map.Values.OfType<GameObject>())
                SendTo(o, "Awake");
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.components.Clear();
            map[original] = copy;
            foreach (Component c in original.components)
            {
                Component clone = c.Clone();
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                map[c] = clone;
                copy.components.Add(clone);
            }
            copy.transform = (Transform)map[original.transform];
            foreach (GameObject child in objects.Where(o => ReferenceEquals(o.transform.parent, original.transform)).ToList())
                CopyTree(child, map);
            return copy;
        }

        static void Destroy(GameObject o)
        {
            foreach (GameObject child in objects.Where(c => ReferenceEquals(c.transform.parent, o.transform)).ToList())
                Destroy(child);
            // No OnDestroy message is sent here, unlike Unity.
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, o));
        }

        // bodies move, then both objects of each pair of circles that begin to overlap get OnTriggerEnter2D
        static void Step()
        {
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                body.position = body.target ?? body.position + body.velocity * Time.fixedDeltaTime;
                body.target = null;
            }
            List<Collider2D> colliders = Live<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any two overlapping circles trigger, without the Rigidbody2D and trigger
                    // flag Unity requires, and no OnTriggerStay2D or OnTriggerExit2D follows.
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        SendTo(a.gameObject, "OnTriggerEnter2D", b);
                        SendTo(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            touching = now;
        }

        static void Send(string message)
        {
            foreach (GameObject o in objects.ToList())
                SendTo(o, message);
        }

        // a message to the object's enabled behaviours while it is active; Start comes before any other
        static void SendTo(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                if (!o.destroyed && o.activeInHierarchy && b.enabled)
                {
                    if (message != "Awake" && !b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    if (message != "Start")
                        Call(b, message, args);
                }
        }

        // an exception in a script is printed and the frame goes on, as Unity logs it
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            try
            {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }
    }
}
