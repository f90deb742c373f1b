// Stand-in for UnityEngine.Resources. Assets are files under a root folder: the environment variable
// UNITY_RESOURCES, else the first folder named Resources found in the executable's folder or one of its
// parents, else in the current folder or one of its parents. A path names a file without its extension
// (a file named exactly so also counts), case ignored: .txt/.xml/.bytes/.json/.csv/.html/.htm/.yaml/.fnt
// give a TextAsset, .png/.jpg/.jpeg a Sprite or Texture2D, .mp3/.wav/.ogg an AudioClip (1 second), and
// .prefab a blank prefab: a GameObject named after the file (scene content, not in the scene), or the
// component of the asked type on it. Missing gives null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		static readonly string[] textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };
		static readonly string[] audioExtensions = { ".mp3", ".wav", ".ogg" };
		static string root;
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance) {
			string dir = FindFolder(Path.GetDirectoryName(path.Replace('\\', '/')));
			if (dir == null) {
				return null;
			}
			string last = Path.GetFileName(path);
			foreach (string file in Files(dir)) {
				string fileName = Path.GetFileName(file);
				if (string.Equals(Path.GetFileNameWithoutExtension(file), last, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(fileName, last, StringComparison.OrdinalIgnoreCase)) {
					Object asset = Asset(file, systemTypeInstance);
					if ((object)asset != null) {
						return asset;
					}
				}
			}
			return null;
		}

		// One asset of the type per file directly in the folder, sorted by file name; a path naming a
		// file gives that file's asset.
		public static T[] LoadAll<T>(string path) where T : Object {
			List<T> list = new List<T>();
			string dir = FindFolder(path);
			if (dir != null) {
				foreach (string file in Files(dir)) {
					T asset = Asset(file, typeof(T)) as T;
					if ((object)asset != null) {
						list.Add(asset);
					}
				}
			} else {
				T asset = Load<T>(path);
				if ((object)asset != null) {
					list.Add(asset);
				}
			}
			return list.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() {
			AsyncOperation op = new AsyncOperation();
			op.m_IsDone = true;
			return op;
		}

		internal static string Root {
			get {
				if (root == null) {
					root = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
					if (string.IsNullOrEmpty(root)) {
						root = FindUp(Application.ExeDir) ?? FindUp(Directory.GetCurrentDirectory());
					}
				}
				return root;
			}
		}

		static string FindUp(string dir) {
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent) {
				string candidate = Path.Combine(d.FullName, "Resources");
				if (Directory.Exists(candidate)) {
					return candidate;
				}
			}
			return null;
		}

		static string FindFolder(string path) {
			string dir = Root;
			if (dir == null || !Directory.Exists(dir)) {
				return null;
			}
			foreach (string part in (path ?? "").Replace('\\', '/').Split('/')) {
				if (part.Length == 0) {
					continue;
				}
				string next = null;
				foreach (string sub in Directory.GetDirectories(dir)) {
					if (string.Equals(Path.GetFileName(sub), part, StringComparison.OrdinalIgnoreCase)) {
						next = sub;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				dir = next;
			}
			return dir;
		}

		static string[] Files(string dir) {
			List<string> files = new List<string>();
			foreach (string file in Directory.GetFiles(dir)) {
				if (!file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) {
					files.Add(file);
				}
			}
			files.Sort(StringComparer.Ordinal);
			return files.ToArray();
		}

		// The asset of the type that the file gives, made once and kept, as the engine keeps loaded assets.
		static Object Asset(string file, Type type) {
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(file);
			if (ext == ".prefab") {
				GameObject prefab = (GameObject)Cached(file, "prefab", () => {
					GameObject go = new GameObject(name, false);
					go.sceneContent = true;
					return go;
				});
				if (type.IsAssignableFrom(typeof(GameObject))) {
					return prefab;
				}
				return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
			}
			if (Array.IndexOf(textExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset))) {
				return Cached(file, "text", () => new TextAsset(File.ReadAllText(file)) { name = name });
			}
			if (Array.IndexOf(imageExtensions, ext) >= 0) {
				if (type.IsAssignableFrom(typeof(Texture2D))) {
					return Cached(file, "texture", () => new Texture2D(1, 1) { name = name });
				}
				if (type.IsAssignableFrom(typeof(Sprite))) {
					return Cached(file, "sprite", () => new Sprite(name));
				}
			}
			if (Array.IndexOf(audioExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(AudioClip))) {
				return Cached(file, "audio", () => new AudioClip(name, 1));
			}
			return null;
		}

		static Object Cached(string file, string kind, Func<Object> make) {
			string key = kind + "|" + file;
			Object asset;
			if (!loaded.TryGetValue(key, out asset) || asset == null) {
				asset = make();
				loaded[key] = asset;
			}
			return asset;
		}

		internal static void Reset() {
			root = null;
			loaded.Clear();
		}
	}
}
