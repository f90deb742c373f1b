// Stand-in for UnityEngine.Object: names, instance ids, the engine's "destroyed equals null" comparison,
// Destroy/DestroyImmediate, Instantiate, FindObjectOfType, DontDestroyOnLoad.
using System;

namespace UnityEngine {
	public class Object {
		static int lastInstanceID;

		int instanceID = --lastInstanceID;
		string m_Name = "";
		internal bool destroyed;

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public int GetInstanceID() {
			return instanceID;
		}

		public static bool operator ==(Object x, Object y) {
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if ((object)x == null && (object)y == null) {
				return true;
			}
			if ((object)y == null) {
				return xNull;
			}
			if ((object)x == null) {
				return yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool(Object exists) {
			return exists != null;
		}

		public override bool Equals(object other) {
			Object o = other as Object;
			if (other != null && (object)o == null) {
				return false;
			}
			return this == o;
		}

		public override int GetHashCode() {
			return instanceID;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		// Takes effect at the end of the frame, as in the engine.
		public static void Destroy(Object obj) {
			if ((object)obj != null) {
				Scene.Destroy(obj, false);
			}
		}

		public static void DestroyImmediate(Object obj) {
			if ((object)obj != null) {
				Scene.Destroy(obj, true);
			}
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the object alive when a new scene
		/// is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)Scene.FindObjectOfType(typeof(T));
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Scene.Instantiate(original, null, false, false);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			return (T)Scene.Instantiate(original, parent, true, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
			return (T)Scene.Instantiate(original, parent, true, worldPositionStays);
		}

		// A copy of a plain asset (Texture, Sprite...): its fields, a new id.
		internal Object CloneAsset() {
			Object copy = (Object)MemberwiseClone();
			copy.instanceID = --lastInstanceID;
			return copy;
		}
	}
}
