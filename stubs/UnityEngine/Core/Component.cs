// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines run in EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		internal override string GetName() { return m_GameObject == null ? base.GetName() : m_GameObject.name; }
		internal override void SetName(string value) {
			if (m_GameObject == null) {
				base.SetName(value);
			} else {
				m_GameObject.name = value;
			}
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObject.GetComponentsInParent<T>(includeInactive); }
	}

	public class Behaviour : Component {
		internal bool m_Enabled = true;
		// Bookkeeping of the player loop: which messages this behaviour has had.
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool enableSent;
		[NonSerialized] internal bool started;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) {
					return;
				}
				m_Enabled = value;
				if (m_GameObject != null && !destroyed && m_GameObject.activeInHierarchy) {
					if (value) {
						Scene.SendEnable(this);
					} else {
						Scene.SendDisable(this);
					}
				}
			}
		}

		public bool isActiveAndEnabled {
			get { return m_Enabled && m_GameObject != null && !destroyed && m_GameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Only the IEnumerator overload exists; the engine can also start a coroutine by method
		/// name, with an optional argument.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) {
				throw new NullReferenceException("routine is null");
			}
			if (m_GameObject == null || destroyed || !m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}

		/// <summary>
		/// The engine can also stop a coroutine by IEnumerator or by method name; only the
		/// Coroutine handle works here.
		/// </summary>
		public void StopCoroutine(Coroutine routine) {
			if (routine != null) {
				Coroutines.Stop(routine);
			}
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				Coroutines.Stop(c);
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}
}
