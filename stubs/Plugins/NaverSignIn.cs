// Stand-in for the Naver sign-in plug-in and its profile request: no Naver account here, so it
// answers the account named by the settings SIGNIN_EMAIL and SIGNIN_NAME.
using System;
using UnityEngine;

public static class NaverSignIn
{
	/// <summary>
	/// The shape of the profile JSON that NaverLogin.ProfileCallback reads.
	/// </summary>
	[Serializable]
	private class Result
	{
		public string resultcode;
		public string message;
		public Profile response;
	}

	[Serializable]
	private class Profile
	{
		public string nickname;
		public string name;
		public string email;
	}

	/// <summary>
	/// Hands on the profile JSON: resultcode "00" with the account, or a failed answer when
	/// SIGNIN_EMAIL is not set.
	/// </summary>
	public static void GetProfile(Action<string> profileCallback)
	{
		string email = Environment.GetEnvironmentVariable("SIGNIN_EMAIL");
		Result result = new Result();
		result.response = new Profile();
		if (string.IsNullOrEmpty(email)) {
			result.resultcode = "024";
			result.message = "Authentication failed";
		} else {
			string name = Environment.GetEnvironmentVariable("SIGNIN_NAME") ?? "";
			result.resultcode = "00";
			result.message = "success";
			result.response.nickname = name;
			result.response.name = name;
			result.response.email = email;
		}
		profileCallback(JsonUtility.ToJson(result));
	}
}
