/*
 * Lazily creates one shared instance per type T, using a double-checked lock on typeof(T) so that
 * initInstance runs before any caller can see the instance.
 */
using UnityEngine;

namespace dorneRen.Detector.Common
{
    public class mSingleton<T> where T : mObject, new ()
    {
        private static T _instance;

        public static T getInstance()
        {
            if (_instance != null)
                return _instance;

            lock (typeof(T))
            {
                if (_instance == null)
                {
                    T instance = System.Activator.CreateInstance<T>();
                    instance.initInstance();
                    // The field is assigned only after initInstance returns, so the unlocked check
                    // at the top never hands out an object that is still initializing.
                    _instance = instance;
                }
            }

            return _instance;
        }
    }
}
