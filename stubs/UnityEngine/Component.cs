// Stands in for the Unity engine: components, the transform tree and behaviours run by the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if ((object)_parent != null) _parent.children.Remove(this);
                _parent = value;
                if ((object)_parent != null) _parent.children.Add(this);
            }
        }

        public Transform root { get { return (object)_parent == null ? this : _parent.root; } }
    }

    public class MonoBehaviour : Component
    {
        // The host's frame loop: one call is one frame, running Update on every live behaviour.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in GameObject.live.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.destroyed) behaviour.call("Update");
            }
        }

        // Unity calls its messages by name, private ones too.
        internal void call(string message)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null) continue;
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
    }
}
