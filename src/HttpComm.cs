using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sends the app's server requests with UnityWebRequest in a CoroutineManager coroutine and hands the
/// reply text to the callback on the main thread. Packet XML goes as the raw request body; a
/// Properties form goes form-encoded. Each request is kept under its id (CoroutineManager.RequestID)
/// so that CoroutineManager.SendREquest can send it again. A failed request (no connection, an HTTP
/// error or an empty reply) does not call its callback: the retry prompt offers to send it again,
/// and the callback runs when an answer comes.
/// </summary>
public class HttpComm
{
	private static readonly string TAG = AppConfig.APPNAME + ".HttpComm";

	private static Dictionary<uint, Func<IEnumerator>> requests = new Dictionary<uint, Func<IEnumerator>>();

	public static void sendGet(string url, Action<string> callback)
	{
		send(() => UnityWebRequest.Get(url), callback, false, false, null);
	}

	/// <summary>
	/// utf8 reads the reply as UTF-8 whatever charset the server names. single holds the game loop
	/// (CoroutineManager.SingleNetworking) until the reply, and a waitMessage shows the Networking
	/// overlay meanwhile.
	/// </summary>
	public static void sendPost(string url, string xml, Action<string> callback, bool utf8 = false, bool single = false, string waitMessage = null)
	{
		send(() => {
			UnityWebRequest www = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
			www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(xml));
			www.downloadHandler = new DownloadHandlerBuffer();
			www.SetRequestHeader("Content-Type", "text/xml; charset=utf-8");
			return www;
		}, callback, utf8, single, waitMessage);
	}

	/// <summary>
	/// Without a callback nothing waits for the reply, and a failure is only logged.
	/// </summary>
	public static void sendPost(string url, Properties form, Action<string> callback = null)
	{
		send(() => UnityWebRequest.Post(url, form), callback, false, false, null);
	}

	/// <summary>
	/// Sends the request kept under this id again; an unknown id does nothing.
	/// </summary>
	public static void resend(uint requestID)
	{
		Func<IEnumerator> request;
		if (requests.TryGetValue(requestID, out request)) {
			Scenegleton<CoroutineManager>.Instance.StartCoroutine(request());
		}
	}

	private static void send(Func<UnityWebRequest> make, Action<string> callback, bool utf8, bool single, string waitMessage)
	{
		uint requestID = Scenegleton<CoroutineManager>.Instance.NextRequestID();
		requests[requestID] = () => request(requestID, make(), callback, utf8, single, waitMessage);
		resend(requestID);
	}

	private static IEnumerator request(uint requestID, UnityWebRequest www, Action<string> callback, bool utf8, bool single, string waitMessage)
	{
		if (single) {
			Scenegleton<CoroutineManager>.Instance.SingleNetworking = true;
		}
		if (waitMessage != null) {
			Scenegleton<Networking>.Instance.On(waitMessage);
		}

		string text = null;
		using (www) {
			yield return www.SendWebRequest();

			if (www.result == UnityWebRequest.Result.Success) {
				text = utf8 ? Encoding.UTF8.GetString(www.downloadHandler.data) : www.downloadHandler.text;
			}
			if (string.IsNullOrEmpty(text)) {
				Log.e(TAG, "request " + requestID + " failed: " + www.url + " " + www.error);
			}
		}

		if (single) {
			Scenegleton<CoroutineManager>.Instance.SingleNetworking = false;
		}
		if (waitMessage != null) {
			Scenegleton<Networking>.Instance.Off();
		}

		if (string.IsNullOrEmpty(text)) {
			if (callback != null) {
				AppFunc.showNetworkReconnect(Scenegleton<CoroutineManager>.Instance, requestID);
			}
		} else if (callback != null) {
			callback(text);
		}
	}
}
