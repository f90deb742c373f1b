// Stand-in for UnityEngine.Transform and RectTransform: parent and children, Find, siblings, local values.
// No layout engine: RectTransform keeps the values it is given; rect comes from sizeDelta (plus the parent's
// size where the anchors stretch).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform m_Parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Vector3 m_LocalEulerAngles;

		internal Transform() {
		}

		public Transform parent {
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return children.Count; } }

		public Vector3 localPosition {
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale {
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles {
			get { return m_LocalEulerAngles; }
			set { m_LocalEulerAngles = value; }
		}

		/// <summary>
		/// Read-only in this stub; Unity's localRotation can also be set.
		/// </summary>
		public Quaternion localRotation {
			get { return Quaternion.Euler(m_LocalEulerAngles); }
		}

		// World values follow the parents' positions and scales (rotation is left out).
		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale {
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			return position + Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = lossyScale;
			Vector3 d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		/// <summary>
		/// The angles are simply added to the local Euler angles, whereas Unity composes the two
		/// rotations.
		/// </summary>
		public void Rotate(Vector3 eulers) {
			m_LocalEulerAngles += eulers;
		}

		public void SetParent(Transform parent) {
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (parent == m_Parent) {
				return;
			}
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 world = position;
			Vector3 worldScale = lossyScale;
			if (m_Parent != null) {
				m_Parent.children.Remove(this);
			} else {
				Scene.roots.Remove(go);
			}
			m_Parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			} else if (!go.isAsset) {
				Scene.roots.Add(go);
			}
			// Only position and scale are carried over to keep the world values; unlike Unity, the
			// world rotation is not preserved.
			if (worldPositionStays) {
				position = world;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y, ps.z == 0 ? 0 : worldScale.z / ps.z);
			}
			bool now = go.activeInHierarchy;
			if (!was && now) {
				Scene.Activate(go);
			} else if (was && !now) {
				Scene.Deactivate(go);
			}
		}

		public Transform GetChild(int index) {
			if (index < 0 || index >= children.Count) {
				throw new UnityException("Transform child out of bounds");
			}
			return children[index];
		}

		// A child by name, or by a path of names separated by '/'. On scene content a missing child is made.
		public Transform Find(string n) {
			return FindChild(n, gameObject.sceneContent);
		}

		internal Transform FindChild(string path, bool create) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				if (part.Length == 0) {
					continue;
				}
				Transform next = null;
				foreach (Transform c in t.children) {
					if (c.name == part) {
						next = c;
						break;
					}
				}
				if (next == null) {
					if (!create || !t.gameObject.sceneContent) {
						return null;
					}
					next = SceneStandIn.MakeChild(t, part).transform;
				}
				t = next;
			}
			return t;
		}

		/// <summary>
		/// On a transform without a parent nothing happens in this stub, while Unity reorders the
		/// scene's root objects.
		/// </summary>
		public void SetSiblingIndex(int index) {
			List<Transform> list = m_Parent == null ? null : m_Parent.children;
			if (list == null) {
				return;
			}
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public void SetAsFirstSibling() {
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling() {
			SetSiblingIndex(int.MaxValue);
		}

		public IEnumerator GetEnumerator() {
			for (int i = 0; i < children.Count; i++) {
				yield return children[i];
			}
		}

		// The local values that an Instantiate copy takes over.
		internal virtual void CopyFrom(Transform other) {
			m_LocalPosition = other.m_LocalPosition;
			m_LocalScale = other.m_LocalScale;
			m_LocalEulerAngles = other.m_LocalEulerAngles;
		}
	}

	public sealed class RectTransform : Transform {
		Vector2 m_SizeDelta = new Vector2(100, 100);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

		internal RectTransform() {
		}

		public Vector2 sizeDelta {
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Vector2 pivot {
			get { return m_Pivot; }
			set { m_Pivot = value; }
		}

		public Vector2 anchorMin {
			get { return m_AnchorMin; }
			set { m_AnchorMin = value; }
		}

		public Vector2 anchorMax {
			get { return m_AnchorMax; }
			set { m_AnchorMax = value; }
		}

		// Kept as the x and y of localPosition.
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 offsetMin {
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set {
				Vector2 offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax {
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set {
				Vector2 offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, pivot);
			}
		}

		public Rect rect {
			get {
				Vector2 size = m_SizeDelta;
				RectTransform p = m_Parent as RectTransform;
				if (p != null && m_AnchorMin != m_AnchorMax) {
					Rect pr = p.rect;
					size += Vector2.Scale(m_AnchorMax - m_AnchorMin, new Vector2(pr.width, pr.height));
				}
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		internal override void CopyFrom(Transform other) {
			base.CopyFrom(other);
			RectTransform r = other as RectTransform;
			if (r != null) {
				m_SizeDelta = r.m_SizeDelta;
				m_Pivot = r.m_Pivot;
				m_AnchorMin = r.m_AnchorMin;
				m_AnchorMax = r.m_AnchorMax;
			}
		}
	}

	public class UnityException : Exception {
		public UnityException(string message) : base(message) {
		}
	}
}
