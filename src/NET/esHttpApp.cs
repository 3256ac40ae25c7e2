/*
 * Provides a MonoBehaviour that keeps a shared timeout setting and finds esHttpSvrBase components
 * beneath a GameObject by their uniqueName. It also provides a generic singleton base built on
 * that class. The singleton never creates an object: it adopts either the first instance whose
 * Awake runs or one found among loaded objects, and calls Init on whichever it adopts.
 */
using System;
using UnityEngine;

namespace dorneRen.NET
{
    public class esHttpApp : MonoBehaviour
    {
        [SerializeField]
        protected float _timeOut = 30.0f;
        public float timeOut { get { return _timeOut; } set { _timeOut = value; } }
        
        public esHttpSvrBase getInstance(string name)
        {
            return getInstance<esHttpSvrBase>(name);
        }

        public T getInstance<T>(string name) where T : esHttpSvrBase
        {
            return getInstance<T>(this.gameObject, name);
        }

        public T getInstance<T>(GameObject obj, string name) where T:esHttpSvrBase
        {
            if (obj == null || string.IsNullOrEmpty(name))
                return null;

            // Searches the object and its descendants; with Unity's default arguments, inactive
            // ones are skipped.
            T[] arr = obj.GetComponentsInChildren<T>();

            if (arr == null || arr.Length <= 0)
                return null;

            if (string.IsNullOrEmpty(name))
                return null;

            for (int i = 0; i < arr.Length; ++i)
            {
                // The first component whose uniqueName equals name exactly is returned, so later
                // components with the same name are never found.
                if (name.Equals(arr[i].uniqueName))
                    return arr[i];
            }

            return null;
        }
    }

    public abstract class esHttpAppSingleton<T> : esHttpApp where T : esHttpAppSingleton<T>
    {
        private static T _instance = null;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    // Only searches loaded objects; when none exists it logs an error and returns
                    // null instead of creating one.
                    _instance = FindObjectOfType(typeof(T)) as T;

                    if (_instance == null)
                    {
                        Debug.LogError("Problem during the creation of " + typeof(T));

                        return default(T);
                    }
                    else
                    {
                        DontDestroyOnLoad(_instance.gameObject);

                        _instance.Init();
                    }
                }

                return _instance;
            }
        }

        void Awake()
        {
            // Whichever of Awake or the getter adopts the instance first calls Init, and the other
            // then sees _instance already set, so Init runs once per adoption. Only the getter
            // path calls DontDestroyOnLoad.
            if (_instance == null)
            {
                _instance = this as T;
                _instance.Init();
            }
        }

        public virtual void Init()
        {
        }

        void OnApplicationQuit()
        {
            // Clearing the static field lets a later access search the scene again.
            _instance = null;
        }
    }
}
