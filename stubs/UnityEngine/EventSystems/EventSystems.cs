// Stand-in for the engine's UnityEngine.EventSystems: UIBehaviour (the base of the UI components, with the
// messages they override) and PointerEventData (what the ScrollRect drag and scroll handlers receive).
namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {
		protected virtual void Awake() {
		}

		protected virtual void OnEnable() {
		}

		protected virtual void Start() {
		}

		protected virtual void OnDisable() {
		}

		protected virtual void OnDestroy() {
		}

		public virtual bool IsActive() {
			return isActiveAndEnabled;
		}

		// True once the component is destroyed (a destroyed object compares equal to null).
		public bool IsDestroyed() {
			return this == null;
		}
	}

	public class PointerEventData {
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 scrollDelta { get; set; }
	}
}
