/*
 * Relays Google sign-in results to the callback most recently passed to OnStart or Login, and
 * persists a logged-in flag. LoginResult receives the raw JSON: empty input, an error code or an
 * error message each call back with null, the last two after showing feedback. Only a clean
 * profile sets IsLogin and is passed on.
 */
using System;
using System.Json;
using UnityEngine;

public class GoogleLogin : AppSingleton<GoogleLogin>
{
    public const string clientID = "YOUR_GOOGLE_CLIENT_ID";

    private const string loginPrefKey = "GoogleLogin";

    private bool initialized;
    private Action<Profile> callback;

    /// <summary>
    /// Stored as integer 1 or 0; a missing key reads as 0, so Logout deleting it makes this false.
    /// </summary>
    public bool IsLogin
    {
        get { return PlayerPrefs.GetInt(loginPrefKey, 0) == 1; }
        set { PlayerPrefs.SetInt(loginPrefKey, value ? 1 : 0); }
    }

    public class Profile
    {
        public string ErrorCode;
        public string ErrorMessage;
        public string ID;
        public string Email;
        public string DisplayName;
        public string FamilyName;
        public string GivenName;
    }

    public void Init(string clientID)
    {
    }

    public void OnStart(Action<Profile> callback)
    {
        this.callback = callback;
    }

    public void Login(Action<Profile> callback)
    {
        this.callback = callback;
    }

    public void Logout()
    {
        PlayerPrefs.DeleteKey(loginPrefKey);
    }

    public void LoginResult(string result)
    {
        if (string.IsNullOrEmpty(result))
        {
            if (callback != null)
                callback(null);
            return;
        }

        var profile = JsonUtility.FromJson<Profile>(result);
        if (!string.IsNullOrEmpty(profile.ErrorCode))
        {
            // A canceled login only shows a toast; any other error code opens a dialog with the
            // message, or UnknownError when the message is empty.
            if (profile.ErrorCode == "canceled")
                NativePlugin.Instance.Toast("로그인이 취소 되었습니다");
            else
                NativePlugin.Instance.Accept(
                    string.Format("LoginError : {0} {1}", string.IsNullOrEmpty(profile.ErrorMessage) ? "UnknownError" : profile.ErrorMessage, profile.ErrorCode), "OK");

            if (callback != null)
                callback(null);
            return;
        }

        if (!string.IsNullOrEmpty(profile.ErrorMessage))
        {
            NativePlugin.Instance.Accept("LoginError : " + profile.ErrorMessage, "OK");
            if (callback != null)
                callback(null);
            return;
        }


        IsLogin = true;
        if (callback != null)
            callback(profile);
    }

    public void LogoutResult(string result)
    {
        Debug.Log("Google Logout");
    }

}
