// Stand-in for the engine's device information: Screen and Display (a 1280x720 full screen), SystemInfo (the
// device id comes from UNITY_DEVICE_ID, else from a file kept under Application.persistentDataPath).
using System;
using System.IO;

namespace UnityEngine {
	public sealed class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		static bool full = true;

		// No window here: a change is printed (FULL SCREEN on / off).
		public static bool fullScreen {
			get { return full; }
			set {
				full = value;
				Console.WriteLine("FULL SCREEN " + (value ? "on" : "off"));
			}
		}
	}

	public class Display {
		public static Display main { get; } = new Display();

		public int renderingWidth { get { return Screen.width; } }
		public int renderingHeight { get { return Screen.height; } }
	}

	public sealed class SystemInfo {
		static string deviceId;

		// Stable per machine: UNITY_DEVICE_ID, else a value made once and kept in the file device_id.
		public static string deviceUniqueIdentifier {
			get {
				if (deviceId == null) {
					deviceId = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
				}
				if (string.IsNullOrEmpty(deviceId)) {
					string file = Path.Combine(Application.persistentDataPath, "device_id");
					if (File.Exists(file)) {
						deviceId = File.ReadAllText(file).Trim();
					} else {
						deviceId = Guid.NewGuid().ToString("N");
						File.WriteAllText(file, deviceId);
					}
				}
				return deviceId;
			}
		}

		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "Stand-in device"; } }
	}
}
