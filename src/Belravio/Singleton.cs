using UnityEngine;

namespace Belravio
{
	/// <summary>
	/// One object of T: found in the scene or made on first use, kept across scene loads. Setup runs
	/// once, when the instance is first asked for.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Singleton<T>, new() {
		private static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					instance = (T)FindObjectOfType (typeof(T));
					if (instance == null) {
						instance = new GameObject (typeof(T).Name).AddComponent<T> ();
					}
					DontDestroyOnLoad (instance.gameObject);
					instance.Setup ();
				}
				return instance;
			}
		}

		protected virtual void Setup () {
		}
	}
}
