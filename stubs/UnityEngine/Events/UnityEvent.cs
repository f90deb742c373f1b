// Stand-in for the engine's UnityEngine.Events: UnityAction delegates and UnityEvent, which keeps its
// listeners in a list and calls them in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase {
		readonly List<Delegate> calls = new List<Delegate>();

		protected void AddCall(Delegate call) {
			calls.Add(call);
		}

		protected void RemoveCall(Delegate call) {
			calls.RemoveAll(c => c.Equals(call));
		}

		// A copy, so a listener may add or remove listeners while the event runs.
		protected Delegate[] Calls() {
			return calls.ToArray();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) {
			AddCall(call);
		}

		public void RemoveListener(UnityAction call) {
			RemoveCall(call);
		}

		public void Invoke() {
			foreach (Delegate call in Calls()) {
				((UnityAction)call)();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) {
			AddCall(call);
		}

		public void RemoveListener(UnityAction<T0> call) {
			RemoveCall(call);
		}

		public void Invoke(T0 arg0) {
			foreach (Delegate call in Calls()) {
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}
