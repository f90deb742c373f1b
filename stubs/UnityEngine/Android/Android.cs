// Stand-in for the engine's Android bridge: AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable,
// UnityEngine.Android.Permission and its PermissionCallbacks. There is no Java VM: each call prints what was
// called and returns the default value of its type; every permission counts as granted.
using System;
using System.Linq;

namespace UnityEngine {
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject {
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			Print("new " + GetType().Name + " " + className, args);
		}

		public void Call(string methodName, params object[] args) {
			Print(className + "." + methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			Print(className + "." + methodName, args);
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args) {
			Print(className + "." + methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			Print(className + "." + methodName, args);
			return default(ReturnType);
		}

		public FieldType Get<FieldType>(string fieldName) {
			Print(className + "." + fieldName, null);
			return default(FieldType);
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			Print(className + "." + fieldName, null);
			return default(FieldType);
		}

		static void Print(string what, object[] args) {
			Console.WriteLine("ANDROID " + what + (args == null ? "" : "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")"));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}

namespace UnityEngine.Android {
	public struct Permission {
		public const string Microphone = "android.permission.RECORD_AUDIO";
		public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";

		public static bool HasUserAuthorizedPermission(string permission) {
			return true;
		}

		// No dialog is shown: the permission is granted at once, as HasUserAuthorizedPermission says.
		public static void RequestUserPermission(string permission, PermissionCallbacks callbacks) {
			callbacks.Grant(permission);
		}
	}

	public class PermissionCallbacks {
		public event Action<string> PermissionGranted;
		public event Action<string> PermissionDenied;

		internal void Grant(string permission) {
			PermissionGranted?.Invoke(permission);
		}
	}
}
