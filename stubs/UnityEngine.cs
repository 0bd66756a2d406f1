// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that the scripts and the start use.
// The scene is a list of GameObjects; Scene.Frame runs one frame of the player's loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject copy = new GameObject(original.name + "(Clone)");
            // Only the root's components are copied, as shallow clones. Unity's Instantiate copies
            // the whole child hierarchy as well.
            foreach(Component c in ((GameObject)original).components) {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) {
            if(obj is Component c) {
                c.gameObject.components.Remove(c);
                return;
            }
            // The object and its children leave the scene at once. Unity only destroys a
            // GameObject at the end of the current frame.
            foreach(GameObject o in ((GameObject)obj).Hierarchy().ToList())
                Scene.objects.Remove(o);
        }
    }

    public class GameObject : Object {
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Scene.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Hierarchy().SelectMany(o => o.components.OfType<T>()).ToArray();

        // O próprio objeto primeiro, depois os filhos em profundidade
        internal IEnumerable<GameObject> Hierarchy() => Scene.objects.Where(o => o.transform.parent == transform).SelectMany(o => o.Hierarchy()).Prepend(this);

        public static GameObject Find(string name) => Scene.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SendMessage(string methodName, object value = null) {
            // A method that no component has is skipped silently. Unity's default SendMessage logs
            // an error when there is no receiver.
            foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, value);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        internal void Call(string methodName, object value = null) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class MeshRenderer : Behaviour { }
    public class BoxCollider : Component { }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        // Gira no espaço do próprio objeto
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
    }

    // O laço de quadros do player: Awake e Start no primeiro quadro de cada script, depois Update a cada quadro
    public static class Scene {
        public static List<GameObject> objects = new List<GameObject>();

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach(GameObject o in objects.ToList()) {
                if(!o.activeInHierarchy || !objects.Contains(o))
                    continue;
                foreach(MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) {
                    if(!b.enabled)
                        continue;
                    // Awake runs only once a script is enabled and its frame comes. Unity calls
                    // Awake when the object is created, even for a disabled script.
                    if(!b.started) {
                        b.started = true;
                        b.Call("Awake");
                        b.Call("Start");
                    }
                    b.Call("Update");
                }
            }
        }

        public static void Clear() {
            objects.Clear();
            Resources.prefabs.Clear();
            Time.time = 0;
        }
    }

    public static class Resources {
        public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // Registra um prefab: ele deixa a cena
        public static void Add(GameObject prefab) {
            Object.Destroy(prefab);
            prefabs[prefab.name] = prefab;
        }

        public static Object Load(string path) => prefabs.GetValueOrDefault(path);
    }

    public static class Time {
        public static float time, deltaTime;
    }

    public static class Input {
        public static Vector3 mousePosition;
        public static float mouseX, mouseY;

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public static class Screen {
        /// <summary>
        /// The size is fixed here. Unity reports the real screen size.
        /// </summary>
        public static int width = 800, height = 600;
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Mathf {
        public const float Deg2Rad = (float)(Math.PI / 180);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            float n = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float s = (float)Math.Sin(angle * Mathf.Deg2Rad / 2) / n;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(angle * Mathf.Deg2Rad / 2));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public override string ToString() => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }
}

namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour {
        public string text;
    }
}
