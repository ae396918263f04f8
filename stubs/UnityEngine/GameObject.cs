// Stand-in for the Unity engine's GameObject: components by type, activation with OnEnable/OnDisable, Find by name and tag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = AddComponentSilently(type);
            if (activeInHierarchy) c.Wake();
            return c;
        }
        internal Component AddComponentSilently(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            FillSerialized(c, type);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => Alive(c as Object));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
        public T[] GetComponents<T>() => components.OfType<T>().Where(c => Alive(c as Object)).ToArray();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        public void SetActive(bool value)
        {
            if (value == activeSelfValue || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy) Activate();
            else if (was && !activeInHierarchy) Deactivate();
        }

        internal void Activate()
        {
            var children = transform.children.Where(t => t.gameObject.activeSelf).ToArray();
            foreach (var c in components.ToArray()) if (activeInHierarchy && Alive(c)) c.Wake();
            foreach (Transform child in children) if (child.gameObject.activeSelf && activeInHierarchy) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (var c in components.ToArray())
            {
                if (c is Behaviour b && b.awake && b.enabled) b.SendMessage("OnDisable");
                if (c is MonoBehaviour m) m.StopAllCoroutines();
            }
            foreach (Transform child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.Deactivate();
        }

        /// <summary>
        /// Matches the exact name only, unlike Unity, where a name containing '/' is read as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// Any tag string is accepted, and one that no active object carries gives null, unlike
        /// Unity, which throws when the tag is not defined in the project's tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
