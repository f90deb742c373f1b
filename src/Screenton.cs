/*
 * A singleton base for screens. Instance finds or creates the T component. Init stores the
 * container, hides the object and returns the static instance, and OnDestroy clears that instance.
 */
using UnityEngine;

//스크린
public abstract class Screenton<T> : Screen where T : Screen {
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

	public T Init(ScreenContainer screenContainer) {
		this.screenContainer = screenContainer;
		gameObject.SetActive(false);
		return instance;
	}
		
	protected virtual void OnDestroy() {
		instance = null;
	}
}
