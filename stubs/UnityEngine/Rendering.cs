// Stand-in for the engine's rendering side: Canvas, CanvasRenderer, Renderer, SpriteRenderer (they keep
// their values; nothing is drawn), RectTransformUtility (bounds worked out from the rects) and GUIUtility
// (the clipboard, kept and printed as `CLIPBOARD <text>`).
using System;

namespace UnityEngine {
	public class Canvas : Behaviour {
	}

	public class CanvasRenderer : Component {
		internal Color color = Color.white;

		public void SetAlpha(float alpha) {
			color.a = alpha;
		}
	}

	public class Renderer : Component {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
	}

	public static class RectTransformUtility {
		// The bounds of trans and the active rects under it, in trans's own space.
		public static Bounds CalculateRelativeRectTransformBounds(Transform trans) {
			return CalculateRelativeRectTransformBounds(trans, trans);
		}

		// The bounds of child and the active rects under it, in root's space. Rotation is not taken into account.
		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child) {
			RectTransform[] rects = child.GetComponentsInChildren<RectTransform>();
			if (rects.Length == 0) {
				return new Bounds(Vector3.zero, Vector3.zero);
			}
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			foreach (RectTransform rt in rects) {
				Rect r = rt.rect;
				foreach (Vector3 corner in new Vector3[] {
					new Vector3(r.xMin, r.yMin), new Vector3(r.xMin, r.yMax), new Vector3(r.xMax, r.yMax), new Vector3(r.xMax, r.yMin) }) {
					Vector3 p = root.InverseTransformPoint(rt.TransformPoint(corner));
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
			}
			Bounds bounds = new Bounds(min, Vector3.zero);
			bounds.Encapsulate(max);
			return bounds;
		}
	}

	public class GUIUtility {
		static string copyBuffer = "";

		public static string systemCopyBuffer {
			get { return copyBuffer; }
			set {
				copyBuffer = value;
				Console.WriteLine("CLIPBOARD " + value);
			}
		}
	}
}
