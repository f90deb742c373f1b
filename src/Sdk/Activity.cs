using UnityEngine;

namespace Sdk
{
	/// <summary>
	/// Android-style activity over Unity's messages: Awake gives onCreate, Start gives onStart then
	/// onResume, OnApplicationPause(true/false) gives onStop/onResume, the Escape key (Android Back)
	/// gives onBackPressed, OnApplicationFocus gives onWindowFocusChanged and OnDestroy gives
	/// onDestroy. Subclasses override the hooks and call them through base.
	/// </summary>
	public class Activity : MonoBehaviour
	{
		private void Awake() {
			onCreate();
		}

		private void Start() {
			onStart();
			onResume();
		}

		private void Update() {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				onBackPressed();
			}
		}

		private void OnApplicationPause(bool pause) {
			if (pause) {
				onStop();
			} else {
				onResume();
			}
		}

		private void OnApplicationFocus(bool hasFocus) {
			onWindowFocusChanged(hasFocus);
		}

		private void OnDestroy() {
			onDestroy();
		}

		public virtual void onCreate() {
		}

		public virtual void onStart() {
		}

		public virtual void onResume() {
		}

		public virtual void onStop() {
		}

		public virtual void onDestroy() {
		}

		public virtual void onBackPressed() {
		}

		public virtual void onWindowFocusChanged(bool hasFocus) {
		}
	}
}
