// Stand-in for UnityEngine.GameObject: a name, a RectTransform as its transform, components, activation.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal RectTransform m_Transform;
		internal bool m_Active = true;
		// Stand-in flags: scene content (see SceneStandIn) and a prefab asset that is not in the scene.
		internal bool sceneContent;
		internal bool isAsset;
		internal bool pendingDestroy;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, true) {
		}

		public GameObject(string name, params Type[] components) : this(name, true) {
			foreach (Type t in components) {
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			m_Transform = new RectTransform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			if (inScene) {
				Scene.roots.Add(this);
			} else {
				isAsset = true;
			}
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy {
			get {
				if (!m_Active || destroyed) {
					return false;
				}
				Transform p = m_Transform.m_Parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		public string tag {
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public void SetActive(bool value) {
			if (m_Active == value) {
				return;
			}
			bool was = activeInHierarchy;
			m_Active = value;
			bool now = activeInHierarchy;
			if (!was && now) {
				Scene.Activate(this);
			} else if (was && !now) {
				Scene.Deactivate(this);
			}
		}

		// An active object with this name; a name with '/' is a path from a root object.
		public static GameObject Find(string name) {
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject root in Scene.roots.ToArray()) {
				if (!root.activeInHierarchy) {
					continue;
				}
				if (parts.Length > 1) {
					if (root.name != parts[0]) {
						continue;
					}
					Transform t = root.transform.FindChild(name.TrimStart('/').Substring(parts[0].Length + 1), false);
					if (t != null && t.gameObject.activeInHierarchy) {
						return t.gameObject;
					}
					continue;
				}
				GameObject found = FindActive(root, name);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		static GameObject FindActive(GameObject go, string name) {
			if (!go.m_Active) {
				return null;
			}
			if (go.name == name) {
				return go;
			}
			foreach (Transform child in go.m_Transform.children) {
				GameObject found = FindActive(child.gameObject, name);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			return Scene.AddComponent(this, componentType);
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		// On scene content a missing concrete component is added, as the missing scene would have had it.
		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			if (sceneContent && SceneStandIn.CanAdd(type)) {
				return AddComponent(type);
			}
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		// As the engine documents it: the object it is called on is always searched, and includeInactive decides
		// which children are; a child set inactive is left out with what is under it. The app relies on it to
		// fill pages and slides while their menu is hidden.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> list = new List<T>();
			Collect(this, includeInactive, list, true);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list, bool root = false) {
			if (!includeInactive && !root && !go.m_Active) {
				return;
			}
			foreach (Component c in go.components) {
				if (c is T && !c.destroyed) {
					list.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) {
				Collect(child.gameObject, includeInactive, list);
			}
		}

		public T GetComponentInParent<T>() {
			T[] all = GetComponentsInParent<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false) {
			List<T> list = new List<T>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent) {
				if (includeInactive || t.gameObject.ActiveUpwards()) {
					list.AddRange(t.gameObject.GetComponents<T>());
				}
			}
			return list.ToArray();
		}

		// Active itself and all its parents (a prefab asset counts as active here).
		bool ActiveUpwards() {
			for (Transform t = m_Transform; t != null; t = t.m_Parent) {
				if (!t.gameObject.m_Active) {
					return false;
				}
			}
			return true;
		}
	}
}
