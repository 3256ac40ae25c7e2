// Stands in for the Unity engine: the base of its objects. A destroyed object compares equal to null, as in Unity.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Destroys at once, unlike Unity, which waits until the frame ends.
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            obj.destroyed = true;
            if (obj is GameObject gameObject) gameObject.destroy();
            if (obj is Component component) component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Does nothing, unlike Unity, which keeps the object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.live.SelectMany(gameObject => gameObject.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull == bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
