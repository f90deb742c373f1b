// Stand-in for the engine's download handlers and the texture and audio request helpers. A handler gets the
// body from the request's background thread; DownloadHandlerFile really writes its file. No picture or sound
// is decoded: a texture takes its size from a PNG or JPEG header (8x8 otherwise, as the engine gives for data
// it cannot read), an audio clip lasts one second; both are named after the file in the URL.
using System.IO;
using System.Text;

namespace UnityEngine.Networking {
	public abstract class DownloadHandler {
		// The URL the request fetched.
		internal string source;

		internal abstract void Receive(byte[] buffer, int length);

		internal virtual void Complete(bool success) {
		}

		public virtual byte[] data { get { return null; } }

		public virtual string text {
			get {
				byte[] bytes = data;
				return bytes == null ? null : Encoding.UTF8.GetString(bytes);
			}
		}

		// The file name in the URL, without extension, query or fragment.
		internal string SourceName() {
			string path = source ?? "";
			int end = path.IndexOfAny(new char[] { '?', '#' });
			return Path.GetFileNameWithoutExtension(end < 0 ? path : path.Substring(0, end));
		}
	}

	public class DownloadHandlerBuffer : DownloadHandler {
		readonly MemoryStream received = new MemoryStream();

		internal override void Receive(byte[] buffer, int length) {
			received.Write(buffer, 0, length);
		}

		public override byte[] data { get { return received.ToArray(); } }
	}

	public sealed class DownloadHandlerFile : DownloadHandler {
		readonly string path;
		readonly bool append;
		FileStream file;

		public DownloadHandlerFile(string path) : this(path, false) {
		}

		public DownloadHandlerFile(string path, bool append) {
			this.path = path;
			this.append = append;
		}

		// When set, a request that fails or is aborted removes the file.
		public bool removeFileOnAbort { get; set; }

		internal override void Receive(byte[] buffer, int length) {
			if (file == null) {
				Open();
			}
			file.Write(buffer, 0, length);
		}

		internal override void Complete(bool success) {
			if (file == null && success) {
				Open();
			}
			if (file != null) {
				file.Dispose();
			}
			if (!success && removeFileOnAbort && File.Exists(path)) {
				File.Delete(path);
			}
		}

		void Open() {
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir)) {
				Directory.CreateDirectory(dir);
			}
			// Shared as on the phone's file system: two downloads of the same file do not lock each other out.
			file = new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
		}
	}

	public sealed class DownloadHandlerTexture : DownloadHandlerBuffer {
		Texture2D made;

		public Texture2D texture {
			get {
				if (made == null) {
					int width;
					int height;
					ImageSize(data, out width, out height);
					made = new Texture2D(width, height);
					made.name = SourceName();
				}
				return made;
			}
		}

		public static Texture2D GetContent(UnityWebRequest www) {
			return ((DownloadHandlerTexture)www.downloadHandler).texture;
		}

		// The size in a PNG header (IHDR) or a JPEG frame header (SOFn); 8x8 otherwise.
		static void ImageSize(byte[] b, out int width, out int height) {
			width = 8;
			height = 8;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') {
				width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				return;
			}
			if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) {
				return;
			}
			for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + ((b[i + 2] << 8) | b[i + 3])) {
				byte marker = b[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
					height = (b[i + 5] << 8) | b[i + 6];
					width = (b[i + 7] << 8) | b[i + 8];
					return;
				}
			}
		}
	}

	public sealed class DownloadHandlerAudioClip : DownloadHandlerBuffer {
		AudioClip made;

		public DownloadHandlerAudioClip(string url, AudioType audioType) {
		}

		public AudioClip audioClip {
			get {
				if (made == null) {
					made = new AudioClip(SourceName(), 1);
				}
				return made;
			}
		}

		public static AudioClip GetContent(UnityWebRequest www) {
			return ((DownloadHandlerAudioClip)www.downloadHandler).audioClip;
		}
	}

	public static class UnityWebRequestTexture {
		public static UnityWebRequest GetTexture(string uri) {
			return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
		}
	}

	public static class UnityWebRequestMultimedia {
		public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) {
			return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAudioClip(uri, audioType), null);
		}
	}
}
