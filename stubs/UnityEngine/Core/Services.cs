// Stand-in for the engine services Debug, Time, Input and Application. Output goes to standard output;
// time comes from the real clock; settings come from environment variables (see README).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(Text(message));
		}

		public static void LogWarning(object message) {
			Console.WriteLine("[Warning] " + Text(message));
		}

		public static void LogError(object message) {
			Console.WriteLine("[Error] " + Text(message));
		}

		public static void LogException(Exception exception) {
			Console.WriteLine("[Exception] " + exception);
		}

		static string Text(object message) {
			return message == null ? "Null" : message.ToString();
		}
	}

	public static class Time {
		static Stopwatch clock = Stopwatch.StartNew();
		static float frameTime;
		static float frameDelta;
		static int frames;

		// Seconds since the start, taken at the beginning of the frame.
		public static float time { get { return frameTime; } }
		// Seconds between the beginning of the previous frame and of this one.
		public static float deltaTime { get { return frameDelta; } }

		internal static int frameCount { get { return frames; } }

		internal static void BeginFrame() {
			float now = (float)clock.Elapsed.TotalSeconds;
			frameDelta = frames == 0 ? 0 : now - frameTime;
			frameTime = now;
			frames++;
		}

		internal static void Reset() {
			clock = Stopwatch.StartNew();
			frameTime = 0;
			frameDelta = 0;
			frames = 0;
		}
	}

	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		// True during the one frame after the start pressed the key.
		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		internal static void Press(KeyCode key) {
			pressed.Add(key);
		}

		internal static void BeginFrame() {
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void Reset() {
			pressed.Clear();
			down.Clear();
		}
	}

	public static class Application {
		static string dataPath;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isMobilePlatform { get { return true; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string identifier { get { return Setting("UNITY_APP_IDENTIFIER", "com.example.app"); } }
		public static string version { get { return Setting("UNITY_APP_VERSION", "1.0"); } }

		// UNITY_PERSISTENT_DATA_PATH, else a folder "persistent" beside the executable; created when missing.
		public static string persistentDataPath {
			get {
				if (dataPath == null) {
					dataPath = Setting("UNITY_PERSISTENT_DATA_PATH", Path.Combine(ExeDir, "persistent"));
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OPEN URL " + url);
		}

		public static void Quit() {
			Quit(0);
		}

		public static void Quit(int exitCode) {
			EngineLoop.ExitCode = exitCode;
			EngineLoop.QuitRequested = true;
		}

		internal static string ExeDir { get { return AppDomain.CurrentDomain.BaseDirectory; } }

		static string Setting(string name, string defaultValue) {
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}

		internal static void Reset() {
			dataPath = null;
		}
	}
}
