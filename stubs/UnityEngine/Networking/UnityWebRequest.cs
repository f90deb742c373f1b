// Stand-in for the engine's UnityWebRequest: real HTTP (HttpWebRequest on a background thread; isDone flips
// when the answer is in) and file:// URLs read from disk. When the environment variable UNITY_HTTP_BASE is set
// (e.g. http://127.0.0.1:8787), every http/https request goes to that base with its path and query kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking {
	public class UnityWebRequest : IDisposable {
		public enum Result {
			InProgress,
			Success,
			ConnectionError,
			ProtocolError,
			DataProcessingError
		}

		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		// Requests sent and not yet answered; the end of the player waits a moment for them.
		internal static int inFlight;

		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		UnityWebRequestAsyncOperation operation;
		volatile bool done;
		volatile bool aborted;
		long received;
		long expected;

		public UnityWebRequest() : this(null, kHttpVerbGET) {
		}

		public UnityWebRequest(string url) : this(url, kHttpVerbGET) {
		}

		public UnityWebRequest(string url, string method) : this(url, method, null, null) {
		}

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) {
			this.url = url;
			this.method = method;
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		public long responseCode { get; private set; }
		public string error { get; private set; }
		public Result result { get; private set; }
		public bool isDone { get { return done; } }
		public bool isHttpError { get { return result == Result.ProtocolError; } }
		public bool isNetworkError { get { return result == Result.ConnectionError; } }

		public float downloadProgress {
			get {
				if (done) {
					return 1;
				}
				long total = Interlocked.Read(ref expected);
				return total > 0 ? (float)Interlocked.Read(ref received) / total : 0;
			}
		}

		public void SetRequestHeader(string name, string value) {
			headers[name] = value;
		}

		public static UnityWebRequest Get(string uri) {
			return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
		}

		public static UnityWebRequest Get(Uri uri) {
			return Get(uri.AbsoluteUri);
		}

		// The fields as key=value pairs joined by '&', each part URL-encoded, sent as a form body.
		public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) {
			StringBuilder form = new StringBuilder();
			foreach (KeyValuePair<string, string> field in formFields) {
				if (form.Length > 0) {
					form.Append('&');
				}
				form.Append(DataEncode(field.Key)).Append('=').Append(DataEncode(field.Value));
			}
			return Post(uri, form.Length == 0 ? null : Encoding.UTF8.GetBytes(form.ToString()));
		}

		static UnityWebRequest Post(string uri, byte[] payload) {
			UploadHandlerRaw upload = new UploadHandlerRaw(payload);
			upload.contentType = "application/x-www-form-urlencoded";
			return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
		}

		// The engine's data encoding: space as %20; control, non-ASCII and reserved bytes as %XX.
		static string DataEncode(string text) {
			const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
			StringBuilder encoded = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(text ?? "")) {
				if (b == ' ') {
					encoded.Append("%20");
				} else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) {
					encoded.Append('%').Append(b.ToString("X2"));
				} else {
					encoded.Append((char)b);
				}
			}
			return encoded.ToString();
		}

		/// <summary>
		/// Unlike Unity, which throws InvalidOperationException when a request is sent a second
		/// time, each call here starts another request on a new thread.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest() {
			operation = new UnityWebRequestAsyncOperation(this);
			result = Result.InProgress;
			if (downloadHandler != null) {
				downloadHandler.source = url;
			}
			string target = Target(url);
			byte[] body = uploadHandler == null ? null : uploadHandler.data;
			string contentType = uploadHandler == null ? null : uploadHandler.contentType;
			Interlocked.Increment(ref inFlight);
			// A thread of its own: many blocking requests at once on pool threads starve the pool that
			// HttpWebRequest itself needs, and they stall until the end.
			new Thread(() => Run(target, body, contentType)) { IsBackground = true }.Start();
			return operation;
		}

		// Where the request really goes: UNITY_HTTP_BASE in place of the scheme, host and port.
		static string Target(string url) {
			string httpBase = Environment.GetEnvironmentVariable("UNITY_HTTP_BASE");
			Uri uri;
			if (string.IsNullOrEmpty(httpBase) || !Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) {
				return url;
			}
			return httpBase.TrimEnd('/') + uri.PathAndQuery;
		}

		void Run(string target, byte[] body, string contentType) {
			Result outcome;
			string message = null;
			try {
				if (target.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
					outcome = ReadFile(target);
				} else {
					outcome = Send(target, body, contentType, out message);
				}
			} catch (Exception e) {
				outcome = Result.ConnectionError;
				message = aborted ? "Request aborted" : e is WebException ? "Cannot connect to destination host" : e.Message;
			}
			if (downloadHandler != null) {
				downloadHandler.Complete(outcome == Result.Success);
			}
			if (outcome == Result.ConnectionError && message == null) {
				message = "Cannot connect to destination host";
			}
			error = message;
			result = outcome;
			done = true;
			operation.m_IsDone = true;
			Interlocked.Decrement(ref inFlight);
		}

		// file:///abs/path and file:////abs/path both name /abs/path.
		Result ReadFile(string target) {
			string path = target.Substring("file://".Length);
			while (path.StartsWith("//")) {
				path = path.Substring(1);
			}
			if (!File.Exists(path)) {
				return Result.ConnectionError;
			}
			using (FileStream file = File.OpenRead(path)) {
				Receive(file, file.Length);
			}
			responseCode = 0;
			return Result.Success;
		}

		Result Send(string target, byte[] body, string contentType, out string message) {
			message = null;
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(target);
			request.Method = method;
			foreach (KeyValuePair<string, string> header in headers) {
				if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) {
					contentType = header.Value;
				} else if (string.Equals(header.Key, "User-Agent", StringComparison.OrdinalIgnoreCase)) {
					request.UserAgent = header.Value;
				} else if (string.Equals(header.Key, "Accept", StringComparison.OrdinalIgnoreCase)) {
					request.Accept = header.Value;
				} else {
					request.Headers[header.Key] = header.Value;
				}
			}
			if (body != null) {
				request.ContentType = contentType ?? "application/octet-stream";
				request.ContentLength = body.Length;
				using (Stream stream = request.GetRequestStream()) {
					stream.Write(body, 0, body.Length);
				}
			}
			HttpWebResponse response;
			try {
				response = (HttpWebResponse)request.GetResponse();
			} catch (WebException e) {
				if (e.Response == null) {
					throw;
				}
				response = (HttpWebResponse)e.Response;
			}
			using (response) {
				responseCode = (long)response.StatusCode;
				using (Stream stream = response.GetResponseStream()) {
					Receive(stream, response.ContentLength);
				}
				if (responseCode >= 400) {
					message = "HTTP/1.1 " + responseCode + " " + response.StatusDescription;
					return Result.ProtocolError;
				}
			}
			return Result.Success;
		}

		void Receive(Stream stream, long length) {
			Interlocked.Exchange(ref expected, length);
			byte[] buffer = new byte[65536];
			int n;
			while ((n = stream.Read(buffer, 0, buffer.Length)) > 0) {
				if (aborted) {
					throw new IOException("Request aborted");
				}
				if (downloadHandler != null) {
					downloadHandler.Receive(buffer, n);
				}
				Interlocked.Add(ref received, n);
			}
		}

		// A request still running is aborted; its download handler drops what it got.
		public void Dispose() {
			if (!done) {
				aborted = true;
			}
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation {
		internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest) {
			this.webRequest = webRequest;
		}

		public UnityWebRequest webRequest { get; private set; }

		public override float progress { get { return webRequest.downloadProgress; } }
	}

	public abstract class UploadHandler {
		public byte[] data { get; protected set; }
		public string contentType { get; set; } = "application/octet-stream";
	}

	public sealed class UploadHandlerRaw : UploadHandler {
		public UploadHandlerRaw(byte[] data) {
			this.data = data;
		}
	}
}
