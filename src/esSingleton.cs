/*
 * Holds one instance of T, created eagerly, in a static readonly field.
 */
using UnityEngine;

namespace dorneRen
{
    public class esSingleton<T> where T : class, new()
    {
        public static readonly T instance = new T();
    }
}
