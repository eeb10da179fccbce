// A plain stand-in for the Unity engine, not the engine: the objects, components and hierarchy
// that the game's scripts use. Positions are world positions; moving a parent leaves its children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Clone(parent);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The copy is always activated, unlike Unity, where a copy keeps the original's active
            // state.
            copy.SetActive(true);
            if (original is GameObject)
            {
                return copy as T;
            }
            return copy.components[source.components.IndexOf(original as Component)] as T;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject can be passed: the cast throws for a component, which Unity would
            // remove on its own.
            Loop.dying[(GameObject)obj] = Time.time + t;
        }

        public static T[] FindObjectsOfType<T>()
        {
            List<T> found = new List<T>();
            foreach (Transform root in GameObject.roots.ToList())
            {
                root.Collect(found);
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<Transform> roots = new List<Transform>();
        internal List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag, unlike Unity, which throws for a tag not defined in its
        /// tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            roots.Add(transform);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Loop.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is Behaviour behaviour)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = false;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.Copy(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform).activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }

        internal virtual Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool awake;
        internal bool started;

        internal override Component Copy(GameObject owner)
        {
            Behaviour copy = (Behaviour)base.Copy(owner);
            copy.awake = copy.started = false;
            return copy;
        }

        // Awake the first time the object is active in the hierarchy, OnEnable every time.
        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        // Calls the script's own method of that name, private or public, when it declares one.
        internal void Send(string method, params object[] args)
        {
            // The method must take exactly the arguments sent. An OnCollisionEnter declared
            // without parameters throws here, while Unity calls it either way.
            GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                ?.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 forward => rotation * Vector3.forward;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void SetParent(Transform newParent)
        {
            (parent == null ? GameObject.roots : parent.children).Remove(this);
            parent = newParent;
            (parent == null ? GameObject.roots : parent.children).Add(this);
        }

        internal void Collect<T>(List<T> found)
        {
            if (gameObject.activeSelf)
            {
                found.AddRange(gameObject.components.OfType<T>());
                foreach (Transform child in children)
                {
                    child.Collect(found);
                }
            }
        }
    }
}
