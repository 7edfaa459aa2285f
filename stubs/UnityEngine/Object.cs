// Stand-in for the Unity engine, not Unity: the objects and components that the game's scripts
// use, with no rendering, colliders, scene loading or hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The copy takes the original's name alone: the host's prefabs hold no components.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // The stand-in loads no other scene, so every object already survives.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            StandInLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            StandInLoop.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Unity's Find skips inactive objects; this stub has no active state and searches every
        /// object.
        /// </summary>
        public static GameObject Find(string name)
        {
            return StandInLoop.objects.Find(found => found.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            StandInLoop.Resume(routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Unity's main is the first enabled camera tagged MainCamera; here any object's Camera
        /// counts, tag or not.
        /// </summary>
        public static Camera main => StandInLoop.objects.Select(found => found.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        // One screen pixel is one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Unity's result also depends on projection, field of view, screen size and the
            // camera's rotation; here only the camera's position is added.
            Vector3 at = transform.position;
            return new Vector3(position.x + at.x, position.y + at.y, position.z + at.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message ?? "Null");
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handle;

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object other) => other is Scene scene && scene == this;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        // The stand-in's one loaded scene; the default Scene is none.
        public static Scene GetActiveScene() => new Scene { handle = 1 };
    }
}
