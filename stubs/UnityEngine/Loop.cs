// Stand-in for the Unity engine, not Unity: time, input and, in StandInLoop, the stand-in's own
// player loop, which is not Unity's and which a host calls once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        W, A, S, D, Space, I, Alpha1, Alpha2, Alpha3
    }

    /// <summary>
    /// Unity's deltaTime in Update is the measured length of the last frame; here every frame lasts
    /// exactly 0.02 seconds.
    /// </summary>
    public static class Time
    {
        // One frame is Unity's fixed step.
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        internal static bool leftButton;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => previous.Contains(key) && !held.Contains(key);
        /// <summary>
        /// Only the left button is reported; Unity's GetMouseButton also answers for buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && leftButton;
    }

    public static class StandInLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(IEnumerator routine, float wake)> waiting = new List<(IEnumerator, float)>();
        static int frame;

        static float time => frame * Time.deltaTime;

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Reset()
        {
            objects.Clear();
            waiting.Clear();
            frame = 0;
            Input.held = new HashSet<KeyCode>();
            Input.previous = new HashSet<KeyCode>();
            Input.leftButton = false;
            Input.mousePosition = new Vector3();
        }

        public static void Frame(IEnumerable<KeyCode> keys, bool leftButton, Vector3 mousePosition)
        {
            Input.previous = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Input.leftButton = leftButton;
            Input.mousePosition = mousePosition;
            frame++;

            List<MonoBehaviour> behaviours = objects.SelectMany(found => found.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            behaviours.ForEach(behaviour => Send(behaviour, "FixedUpdate"));
            foreach (GameObject found in objects)
            {
                Rigidbody2D body = found.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    Vector3 at = found.transform.position;
                    // Only velocity moves a body here, once a frame; Unity's physics also applies
                    // gravity, drag and collisions to a Rigidbody2D.
                    found.transform.position = new Vector3(at.x + body.velocity.x * Time.deltaTime, at.y + body.velocity.y * Time.deltaTime, at.z);
                }
            }
            behaviours.ForEach(behaviour => Send(behaviour, "Update"));
            foreach ((IEnumerator routine, float wake) in waiting.ToList().Where(entry => entry.wake <= time))
            {
                waiting.Remove((routine, wake));
                Resume(routine);
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
            }
        }

        internal static void Send(Component target, string message)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, null);
        }
    }
}
