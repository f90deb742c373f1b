using System;
using UnityEngine;

/// <summary>
/// Runs the coroutines of plain classes (network requests, delayed moves), numbers the network
/// requests so a failed one can be sent again, and starts the Google and Naver sign-ins.
/// </summary>
public class CoroutineManager : Scenegleton<CoroutineManager>, NetworkReconnector
{
	private uint requestID = 1;

	/// <summary>
	/// The id the next network request gets. Read it just before a call to name that call's request.
	/// </summary>
	public uint RequestID {
		get { return requestID; }
	}

	/// <summary>
	/// Set while a request that holds the game loop is under way; GameMain.DoGame waits meanwhile.
	/// </summary>
	public bool SingleNetworking { get; set; }

	/// <summary>
	/// HttpComm takes the id of each new request here.
	/// </summary>
	public uint NextRequestID() {
		return requestID++;
	}

	/// <summary>
	/// Sends the request with this id again, with its own callback.
	/// </summary>
	public void SendREquest(uint requestID) {
		HttpComm.resend(requestID);
	}

	/// <summary>
	/// HttpComm's retry prompt for a failed request comes back here.
	/// </summary>
	public void onNetworkReconnect(uint requestID) {
		SendREquest(requestID);
	}

	/// <summary>
	/// The callback gets the profile JSON (name, email), or null when the sign-in fails.
	/// </summary>
	public void GoogleLogin(Action<string> onResultJson) {
		GoogleSignIn.SignIn(onResultJson);
	}

	/// <summary>
	/// The callback gets the profile JSON (resultcode, message, response).
	/// </summary>
	public void NaverLogin(Action<string> profileCallback) {
		NaverSignIn.GetProfile(profileCallback);
	}
}
