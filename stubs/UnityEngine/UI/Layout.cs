// Stand-in for the engine's UI layout: the layout groups, ContentSizeFitter, LayoutRebuilder and CanvasScaler.
// There is no layout pass: they keep the settings the code gives them and move nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class LayoutGroup : UIBehaviour {
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
		public float spacing { get; set; }
		public bool childForceExpandWidth { get; set; } = true;
		public bool childForceExpandHeight { get; set; } = true;
		public bool childControlWidth { get; set; } = true;
		public bool childControlHeight { get; set; } = true;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}

	public class GridLayoutGroup : LayoutGroup {
		public enum Constraint {
			Flexible,
			FixedColumnCount,
			FixedRowCount
		}

		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get; set; } = 2;
	}

	public class ContentSizeFitter : UIBehaviour {
		public enum FitMode {
			Unconstrained,
			MinSize,
			PreferredSize
		}

		public FitMode horizontalFit { get; set; }
		public FitMode verticalFit { get; set; }

		public virtual void SetLayoutHorizontal() {
		}

		public virtual void SetLayoutVertical() {
		}
	}

	public static class LayoutRebuilder {
		/// <summary>
		/// This stub returns without touching layoutRoot; in Unity the call recalculates the layout
		/// of layoutRoot and its children at once, so sizes read right after it are up to date.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) {
		}
	}

	public class CanvasScaler : UIBehaviour {
		public float matchWidthOrHeight { get; set; }
	}
}
