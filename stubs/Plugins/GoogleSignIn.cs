// Stand-in for the Google sign-in plug-in and its profile request: no Google account here, so it
// answers the account named by the settings SIGNIN_EMAIL and SIGNIN_NAME.
using System;
using UnityEngine;

public static class GoogleSignIn
{
	/// <summary>
	/// The shape of the profile JSON that GLogin reads (name and email).
	/// </summary>
	[Serializable]
	private class Profile
	{
		public string name;
		public string email;
	}

	/// <summary>
	/// Hands on the profile JSON, or null (a failed sign-in) when SIGNIN_EMAIL is not set.
	/// </summary>
	public static void SignIn(Action<string> onResultJson)
	{
		string email = Environment.GetEnvironmentVariable("SIGNIN_EMAIL");
		if (string.IsNullOrEmpty(email)) {
			onResultJson(null);
			return;
		}

		Profile profile = new Profile();
		profile.name = Environment.GetEnvironmentVariable("SIGNIN_NAME") ?? "";
		profile.email = email;
		onResultJson(JsonUtility.ToJson(profile));
	}
}
