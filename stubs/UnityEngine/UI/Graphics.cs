// Stand-in for the engine's UI graphics: Graphic, MaskableGraphic, Image, RawImage and Text. Nothing is drawn:
// each keeps the values the code sets. A cross-fade sets its end value at once on the colour the canvas
// renderer would draw with, which the engine keeps apart from `color`.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class Graphic : UIBehaviour {
		Color m_Color = Color.white;

		public virtual Color color {
			get { return m_Color; }
			set { m_Color = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }

		public Vector4 raycastPadding { get; set; }

		public virtual void SetNativeSize() {
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			canvasRenderer.color = new Color(targetColor.r, targetColor.g, targetColor.b, useAlpha ? targetColor.a : canvasRenderer.color.a);
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			canvasRenderer.SetAlpha(alpha);
		}
	}

	public abstract class MaskableGraphic : Graphic {
	}

	public class Image : MaskableGraphic {
		public enum Type {
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public float fillAmount { get; set; } = 1;

		// The sprite's size, when it has one.
		public override void SetNativeSize() {
			if (sprite == null || sprite.rect.width <= 0 || sprite.rect.height <= 0) {
				return;
			}
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class RawImage : MaskableGraphic {
		public Texture texture { get; set; }

		public override void SetNativeSize() {
			if (texture == null) {
				return;
			}
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
		}
	}

	public class Text : MaskableGraphic {
		string m_Text = "";

		public virtual string text {
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1;
		public bool resizeTextForBestFit { get; set; }

		// No font is measured: half the font size per character, on the widest line.
		public virtual float preferredWidth {
			get {
				int widest = 0;
				foreach (string line in m_Text.Split('\n')) {
					widest = Math.Max(widest, line.Length);
				}
				return widest * fontSize * 0.5f;
			}
		}
	}
}
