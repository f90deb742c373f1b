// Stand-in only (not engine API): what the missing scene and prefabs would have set. When a component is
// added, each serialized field (public or [SerializeField]/[SerializeReference], declared on a project type)
// of an engine Object type that is still null gets a blank object named after the field: a GameObject or
// Transform is a new child, a component type is a new child with that component, an asset type is a blank
// asset; a null RectOffset gets a new one. Objects made so, blank prefabs from Resources and copies of them
// are "scene content": there Transform.Find makes a missing child and GetComponent adds a missing concrete
// component.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class SceneStandIn {
		const int MaxDepth = 4;
		static List<Type> filling = new List<Type>();

		// Marks the object and everything under it as scene content and fills its components' fields.
		public static void MarkSceneContent(GameObject go) {
			go.sceneContent = true;
			foreach (Component c in go.components.ToArray()) {
				Fill(c);
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) {
				MarkSceneContent(child.gameObject);
			}
		}

		internal static bool CanAdd(Type t) {
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
				&& !typeof(Transform).IsAssignableFrom(t) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
		}

		internal static GameObject MakeChild(Transform parent, string name) {
			GameObject go = new GameObject(name, false);
			go.isAsset = false;
			go.sceneContent = true;
			go.m_Transform.m_Parent = parent;
			parent.children.Add(go.m_Transform);
			return go;
		}

		internal static void Fill(Component c) {
			if (filling.Count >= MaxDepth) {
				return;
			}
			filling.Add(c.GetType());
			try {
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null) {
							continue;
						}
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && !f.IsDefined(typeof(SerializeReference), false)) {
							continue;
						}
						// The engine never leaves a serialized RectOffset null.
						if (f.FieldType == typeof(RectOffset)) {
							f.SetValue(c, new RectOffset());
						}
						if (!typeof(Object).IsAssignableFrom(f.FieldType)) {
							continue;
						}
						Object blank = Make(c, f.Name, f.FieldType);
						if ((object)blank != null) {
							f.SetValue(c, blank);
						}
					}
				}
			} finally {
				filling.RemoveAt(filling.Count - 1);
			}
		}

		static Object Make(Component owner, string name, Type type) {
			if (type == typeof(GameObject)) {
				return MakeChild(owner.transform, name);
			}
			if (typeof(Transform).IsAssignableFrom(type)) {
				return MakeChild(owner.transform, name).transform;
			}
			if (typeof(Component).IsAssignableFrom(type)) {
				if (!CanAdd(type) || filling.Contains(type)) {
					return null;
				}
				return MakeChild(owner.transform, name).AddComponent(type);
			}
			if (type.IsAbstract || type == typeof(Object)) {
				return null;
			}
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor == null) {
				return null;
			}
			Object asset = (Object)ctor.Invoke(null);
			asset.name = name;
			return asset;
		}
	}
}
