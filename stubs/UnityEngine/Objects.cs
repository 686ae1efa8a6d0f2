// Stand-in for the Unity engine (not Unity): scene objects, components and the engine's frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        /// <summary>The scene's objects, in the order they were made.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public GameObject gameObject => this;

        /// <summary>
        /// Unity calls Awake, and OnEnable on an active object, as a script is added; this stub
        /// sends no message here.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Unity also sends OnDisable when an object is deactivated; this stub sends only
            // OnEnable, on activation.
            if (value) foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, "OnEnable");
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other) =>
            gameObject.activeSelf && other.gameObject.activeSelf &&
            Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2 &&
            Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2;
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class Animator : Component
    {
        /// <summary>The flags as last set, so the host can print them.</summary>
        public readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>The engine's frame, which the host runs once a frame.</summary>
    public static class Engine
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Frame()
        {
            var field = UI.InputField.focused;
            if (field != null && field.gameObject.activeSelf)
            {
                if (Input.GetKeyDown(KeyCode.Backspace) && field.text != "")
                    field.text = field.text.Substring(0, field.text.Length - 1);
                if (Input.inputString != "")
                {
                    field.text += Input.inputString;
                    if (field.characterLimit > 0 && field.text.Length > field.characterLimit)
                        field.text = field.text.Substring(0, field.characterLimit);
                }
            }
            foreach (var script in Scripts())
                if (script.gameObject.activeSelf && !script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            Run("FixedUpdate");
            Physics();
            Run("Update");
            Run("LateUpdate");
            Input.EndFrame();
            if (SceneManagement.SceneManager.requested is int scene)
            {
                SceneManagement.SceneManager.requested = null;
                GameObject.all.Clear();
                touching.Clear();
                UI.InputField.focused = null;
                SceneManagement.SceneManager.loader(scene);
            }
        }

        static List<MonoBehaviour> Scripts() => GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Run(string message)
        {
            foreach (var script in Scripts())
                if (script.gameObject.activeSelf && script.started) Send(script, message);
        }

        static void Physics()
        {
            var colliders = GameObject.all.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            foreach (var body in GameObject.all.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.gameObject.activeSelf).ToList())
            {
                var p = body.transform.position;
                var v = body.linearVelocity;
                body.transform.position = new Vector3(p.x + v.x * Time.deltaTime, p.y + v.y * Time.deltaTime, p.z);
                var own = body.GetComponent<Collider2D>();
                if (own == null) continue;
                foreach (var other in colliders.Where(c => c != own))
                {
                    // Unity sends trigger messages only when one of the two colliders is a
                    // trigger; this stub has no trigger flag and sends them for any overlap.
                    bool overlaps = own.Overlaps(other);
                    if (overlaps == touching.Contains((own, other))) continue;
                    string message = overlaps ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                    if (overlaps) touching.Add((own, other)); else touching.Remove((own, other));
                    foreach (var script in own.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, message, other);
                    foreach (var script in other.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, message, own);
                }
            }
        }

        /// <summary>Calls a script's message method, private or not, found by name as the engine does.</summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.GetTypeArray(args), null);
            try { method?.Invoke(script, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
