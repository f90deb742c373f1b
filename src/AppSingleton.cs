/*
 * A persistent singleton base that calls Init on Awake and then survives scene loads.
 */
using UnityEngine;
public abstract class AppSingleton<T> : Scenegleton<T> where T : MonoBehaviour
{
	private void Awake() {
		Init();
		DontDestroyOnLoad(this);
	}

	protected virtual void Init() {
	}
}
