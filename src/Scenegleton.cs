/*
 * A scene-scoped singleton base for components. Instance returns the cached T, or else finds one
 * in the scene or creates one. OnDestroy clears the cache.
 */
using UnityEngine;

public abstract class Scenegleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;
	public static T Instance {
		get {
			if( instance == null) {
				instance = FindObjectOfType<T>();
				if(instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}

	protected virtual void OnDestroy() {
		instance = null;
	}
}
