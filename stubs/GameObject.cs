// Stand-in for the Unity engine's GameObject (plain, written from the game's calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A scene object: a Transform, components, an active flag and a tag.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>Every live game object, in creation order.</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Host.HierarchyChanged(this, was);
        }

        /// <summary>Required components come first; Awake and OnEnable run now when the object is active (not while a scene is built).</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type required in require.types)
                    if (GetComponent(required) == null) AddComponent(required);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script && !Host.building) Host.Wake(script);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        internal Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        /// <summary>Calls the method on every script of the object that declares it; not on an inactive object, as in Unity.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour script && !script.destroyed) Host.Call(script, methodName, value);
        }

        public static GameObject Find(string name) => all.Find(go => go.name == name && go.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => all.Find(go => go.tag == tag && go.activeInHierarchy);
    }
}
