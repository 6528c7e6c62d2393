// Stand-in for the Unity engine: objects, components and the scene hierarchy, with only the members
// that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int lastInstanceID;
        private readonly int instanceID = ++lastInstanceID;
        private string objectName;

        public Object()
        {
            Engine.instances.Add(instanceID, this);
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceID;
        }

        public static implicit operator bool(Object exists)
        {
            // A destroyed object still converts to true here, because only a null reference gives
            // false; in Unity a destroyed object converts to false.
            return !ReferenceEquals(exists, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, and any other Object fails the cast with an
            // InvalidCastException; Unity's Instantiate copies components and assets as well.
            return (T)(Object)Engine.Clone((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            ((GameObject)(Object)copy).transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here, and any other Object fails the cast;
            // Unity's Destroy also removes single components and assets.
            Engine.Destroy((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).dontDestroyOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool destroyed;
        internal bool dontDestroyOnLoad;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Of the requested component types only RectTransform has any effect, and it picks the
            // transform class; Unity also adds every listed type as a component.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            if (Engine.building)
            {
                Engine.Enter(this);
            }
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.building)
            {
                Engine.Awaken();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inScene)
            {
                Engine.components.Add(component);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                T found = current.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(string methodName)
        {
            // Unity stops only coroutines started by StartCoroutine(string), which nothing here
            // calls, so no coroutine matches.
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T asset = Activator.CreateInstance<T>();
            Engine.Send(asset, "Awake");
            return asset;
        }
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal float resumeTime;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
