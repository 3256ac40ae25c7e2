// Stands in for the Unity engine: a named object holding components, placed in a tree by its transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        /// <summary>
        /// The transform is not in this list, so GetComponent&lt;Transform&gt;() gives null here,
        /// unlike Unity, which returns the transform.
        /// </summary>
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live.Add(this);
            foreach (Type type in components) AddComponent(type);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) behaviour.call("Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        internal void destroy()
        {
            // No OnDestroy is sent, unlike Unity, which calls it on each behaviour of a destroyed
            // object.
            foreach (Component component in components) component.destroyed = true;
            foreach (Transform child in transform.children.ToArray()) DestroyImmediate(child.gameObject);
            transform.parent = null;
            transform.destroyed = true;
            live.Remove(this);
        }
    }
}
