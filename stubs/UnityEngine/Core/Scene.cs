// Stand-in for the engine's scene bookkeeping: root objects, the messages sent on adding, activation and
// destruction, Instantiate's copy and the end-of-frame destroys. Used by the other Core files only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine {
	internal static class Scene {
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		static List<Object> pendingDestroys = new List<Object>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// The most derived method of that name taking no parameters or the given ones, at any access level.
		static MethodInfo FindMessage(Type type, string name, Type[] args) {
			Dictionary<string, MethodInfo> cache;
			if (!messages.TryGetValue(type, out cache)) {
				cache = new Dictionary<string, MethodInfo>();
				messages[type] = cache;
			}
			MethodInfo m;
			if (cache.TryGetValue(name, out m)) {
				return m;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType) {
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				if (m != null) {
					break;
				}
			}
			cache[name] = m;
			return m;
		}

		internal static bool Send(Behaviour b, string message) {
			return Send(b, message, Type.EmptyTypes, null);
		}

		internal static bool Send(Behaviour b, string message, Type[] argTypes, object[] args) {
			MethodInfo m = FindMessage(b.GetType(), message, argTypes);
			if (m == null) {
				return false;
			}
			try {
				object result = m.Invoke(b, args);
				if (result is IEnumerator && b is MonoBehaviour) {
					((MonoBehaviour)b).StartCoroutine((IEnumerator)result);
				}
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void SendEnable(Behaviour b) {
			if (!b.enableSent) {
				b.enableSent = true;
				Send(b, "OnEnable");
			}
		}

		internal static void SendDisable(Behaviour b) {
			if (b.enableSent) {
				b.enableSent = false;
				Send(b, "OnDisable");
			}
		}

		static void Wake(Component c) {
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) {
				return;
			}
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.m_Enabled && !b.destroyed && b.gameObject.activeInHierarchy) {
				SendEnable(b);
			}
		}

		internal static Component AddComponent(GameObject go, Type type) {
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type)) {
				Debug.LogError("AddComponent: cannot add a component of type " + type);
				return null;
			}
			// Only the first type each RequireComponent names is added here, while Unity adds
			// every one of the up to three types the attribute can name.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (r.m_Type0 != null && go.GetComponent(r.m_Type0) == null) {
					AddComponent(go, r.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.components.Add(c);
			if (c is Behaviour) {
				behaviours.Add((Behaviour)c);
			}
			// Filling a new component's null serialized fields with blank assets and new child
			// objects happens only in this stub; Unity's AddComponent leaves such fields as the
			// constructor and field initializers set them.
			SceneStandIn.Fill(c);
			if (go.activeInHierarchy) {
				Wake(c);
			}
			return c;
		}

		// Awake (once) and OnEnable for everything that has just become active, parents first.
		internal static void Activate(GameObject go) {
			if (!go.m_Active || go.destroyed) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (go.activeInHierarchy) {
					Wake(c);
				}
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) {
				Activate(child.gameObject);
			}
		}

		// OnDisable for everything that has just become inactive; its coroutines stop, as in the engine.
		internal static void Deactivate(GameObject go) {
			Deactivate(go, true);
		}

		static void Deactivate(GameObject go, bool top) {
			if (!top && !go.m_Active) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b != null) {
					SendDisable(b);
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) {
				Deactivate(child.gameObject, false);
			}
		}

		internal static void Destroy(Object obj, bool immediate) {
			if (obj.destroyed) {
				return;
			}
			if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if (!immediate) {
				if (!pendingDestroys.Contains(obj)) {
					pendingDestroys.Add(obj);
				}
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				DestroyGameObject(go);
			} else if (obj is Component) {
				DestroyComponent((Component)obj, true);
			} else {
				obj.destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject go) {
			if (go.activeInHierarchy) {
				Deactivate(go);
			}
			DestroyTree(go);
			Transform t = go.m_Transform;
			if (t.m_Parent != null) {
				t.m_Parent.children.Remove(t);
				t.m_Parent = null;
			}
			roots.Remove(go);
		}

		static void DestroyTree(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				DestroyComponent(c, false);
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) {
				DestroyTree(child.gameObject);
			}
			go.destroyed = true;
		}

		static void DestroyComponent(Component c, bool detach) {
			if (c.destroyed) {
				return;
			}
			Behaviour b = c as Behaviour;
			if (b != null) {
				SendDisable(b);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					mb.StopAllCoroutines();
				}
				if (b.awoken) {
					Send(b, "OnDestroy");
				}
				behaviours.Remove(b);
			}
			c.destroyed = true;
			if (detach && c.m_GameObject != null) {
				c.m_GameObject.components.Remove(c);
			}
		}

		internal static void ProcessPendingDestroys() {
			while (pendingDestroys.Count > 0) {
				Object[] list = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object obj in list) {
					Destroy(obj, true);
				}
			}
		}

		// Everything in the scene is destroyed (OnDisable, OnDestroy), as when the player ends.
		internal static void DestroyAll() {
			foreach (GameObject go in roots.ToArray()) {
				DestroyGameObject(go);
			}
		}

		internal static Object FindObjectOfType(Type type) {
			foreach (GameObject root in roots.ToArray()) {
				Object found = FindIn(root, type);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		static Object FindIn(GameObject go, Type type) {
			if (!go.m_Active || go.destroyed) {
				return null;
			}
			if (type.IsInstanceOfType(go)) {
				return go;
			}
			foreach (Component c in go.components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			foreach (Transform child in go.m_Transform.children) {
				Object found = FindIn(child.gameObject, type);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		internal static void Reset() {
			foreach (GameObject go in roots) {
				MarkDestroyed(go);
			}
			roots.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
		}

		static void MarkDestroyed(GameObject go) {
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			foreach (Transform child in go.m_Transform.children) {
				MarkDestroyed(child.gameObject);
			}
			go.destroyed = true;
		}

		// Instantiate: a GameObject or a component's object is copied with its children and components,
		// references into the copied tree pointing at the copies; a plain asset gets a field copy.
		internal static Object Instantiate(Object original, Transform parent, bool hasParent, bool worldPositionStays) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (source == null) {
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			if (!hasParent || parent == null) {
				copy.m_Transform.m_LocalPosition = source.transform.position;
				roots.Add(copy);
			} else if (worldPositionStays) {
				roots.Add(copy);
				copy.m_Transform.m_LocalPosition = source.transform.position;
				copy.m_Transform.SetParent(parent, true);
			} else {
				copy.m_Transform.m_Parent = parent;
				parent.children.Add(copy.m_Transform);
			}
			if (copy.activeInHierarchy) {
				Activate(copy);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name, false);
			go.isAsset = false;
			go.m_Active = source.m_Active;
			go.sceneContent = source.sceneContent;
			go.tag = source.tag;
			go.m_Transform.CopyFrom(source.m_Transform);
			map[source] = go;
			map[source.m_Transform] = go.m_Transform;
			if (parent != null) {
				go.m_Transform.m_Parent = parent;
				parent.children.Add(go.m_Transform);
			}
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component nc;
				try {
					nc = (Component)Activator.CreateInstance(c.GetType(), true);
				} catch (Exception e) {
					Debug.LogException(e);
					continue;
				}
				nc.m_GameObject = go;
				go.components.Add(nc);
				if (nc is Behaviour) {
					behaviours.Add((Behaviour)nc);
				}
				map[c] = nc;
			}
			foreach (Transform child in source.m_Transform.children) {
				CopyTree(child.gameObject, go.m_Transform, map);
			}
			return go;
		}

		// Engine types copy all their fields but events, delegates and [NonSerialized] ones; project types
		// copy the fields the engine serializes (public or [SerializeField], of a serializable type).
		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object) && t != null; t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						continue;
					}
					if (engine ? IsEvent(f.FieldType) : !IsSerialized(f)) {
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static bool IsEvent(Type t) {
			for (; t != null; t = t.BaseType) {
				if (t.FullName == "UnityEngine.Events.UnityEventBase") {
					return true;
				}
			}
			return false;
		}

		static bool IsSerialized(FieldInfo f) {
			if (f.IsDefined(typeof(SerializeReference), false)) {
				return true;
			}
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType, true);
		}

		static bool IsSerializableType(Type t, bool allowContainer) {
			if (allowContainer && t.IsArray && t.GetArrayRank() == 1) {
				return IsSerializableType(t.GetElementType(), false);
			}
			if (allowContainer && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				return IsSerializableType(t.GetGenericArguments()[0], false);
			}
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) {
				return true;
			}
			if (t.Assembly == typeof(Object).Assembly) {
				return t.IsValueType || t.IsSerializable;
			}
			return t.IsSerializable && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !t.IsArray && !t.IsGenericType;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth) {
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			Object o = value as Object;
			if ((object)o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			Type t = value.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) {
					list.Add(CopyValue(item, map, depth + 1));
				}
				return list;
			}
			// Nested serializable objects are copied field by field only while depth is below 7,
			// and the original object is shared beyond that. Unity's serializer copies nested
			// plain classes by value down to a depth of 10.
			if (t.IsSerializable && !t.IsGenericType && t.Assembly != typeof(object).Assembly && !IsEvent(t) && depth < 7) {
				object copy = FormatterServices.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType) {
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) {
							f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
						}
					}
				}
				return copy;
			}
			return value;
		}
	}
}
