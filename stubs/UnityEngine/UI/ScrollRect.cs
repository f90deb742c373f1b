// Stand-in for the engine's ScrollRect. There is no pointer input and no inertia: the drag and scroll
// handlers are there to be overridden, and onValueChanged fires after a frame in which the content moved. On
// scene content it finds its parts as the engine's default scroll view is built: "Viewport/Content".
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ScrollRect : UIBehaviour {
		public enum MovementType {
			Unrestricted,
			Elastic,
			Clamped
		}

		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> {
		}

		Vector3 prevPosition;
		RectTransform m_Content;

		// The scene has it set before any Awake runs, so on scene content it is found at its first use.
		public RectTransform content {
			get {
				if (m_Content == null && viewport == null) {
					viewport = transform.Find("Viewport") as RectTransform;
					m_Content = viewport == null ? null : viewport.Find("Content") as RectTransform;
				}
				return m_Content;
			}
			set { m_Content = value; }
		}
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public Vector2 velocity { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		// The viewport, or the scroll rect itself when it has none.
		protected RectTransform viewRect { get { return viewport != null ? viewport : (RectTransform)transform; } }

		protected override void OnEnable() {
			base.OnEnable();
			if (content != null) {
				prevPosition = content.localPosition;
			}
		}

		public virtual void OnBeginDrag(PointerEventData eventData) {
		}

		public virtual void OnEndDrag(PointerEventData eventData) {
		}

		public virtual void OnScroll(PointerEventData data) {
		}

		public virtual void StopMovement() {
			velocity = Vector2.zero;
		}

		// Where the content stands in its scroll range, 0..1 on each axis (0,0 is the bottom left).
		Vector2 NormalizedPosition() {
			Rect view = viewRect.rect;
			Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(viewRect, content);
			float x = bounds.size.x - view.width;
			float y = bounds.size.y - view.height;
			return new Vector2(x > 0 ? (view.xMin - bounds.min.x) / x : 0, y > 0 ? (view.yMin - bounds.min.y) / y : 0);
		}

		protected virtual void LateUpdate() {
			if (content == null) {
				return;
			}
			Vector3 position = content.localPosition;
			if (position != prevPosition) {
				prevPosition = position;
				onValueChanged.Invoke(NormalizedPosition());
			}
		}
	}
}
