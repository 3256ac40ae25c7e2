/*
 * Gives each MonoBehaviour subclass T one static instance. On first access the instance is found
 * in the scene or created on a new GameObject, and Init runs on it once. Whichever of the getter
 * and Awake runs first claims the instance, and OnApplicationQuit clears it.
 */
using UnityEngine;

namespace dorneRen
{
	public abstract class esMonoSingleton<T> : MonoBehaviour where T : esMonoSingleton<T>
	{
		private static T _instance = null;
		public static T instance
		{
			get{
				if (_instance == null) {
					_instance = GameObject.FindObjectOfType(typeof(T)) as T;
					if (_instance == null) {
						Debug.Log("No instance of " + typeof(T) + ", a temporary one is created.");
						// Adding the component runs its Awake at once, which claims _instance and
						// calls Init, so this path does not call Init again.
						_instance = new GameObject("[Singleton]" + typeof(T).ToString(), typeof(T)).GetComponent<T>();

						if (_instance == null){
							Debug.LogError("Problem during the creation of " + typeof(T));
						}
					}
					else _instance.Init();

					// DontDestroyOnLoad is applied only here, so an instance claimed solely
					// through Awake is not kept across scene loads.
					DontDestroyOnLoad(_instance.gameObject);
				}

				return _instance;
			}
		}

		private void Awake()
		{
			// A later instance's Awake leaves the first instance in place and does not call Init.
			if (_instance == null) {
				_instance = this as T;
				_instance.Init();
			}
		}
		
		public virtual void Init()
		{
			
		}

		private void OnApplicationQuit(){
			_instance = null;
		}
	}
}
