/*
 * Starts a Naver login through CoroutineManager and handles the profile JSON in ProfileCallback.
 * ProfileCallback passes the profile to GameMain.glogin.SetNaverLogin only for resultcode 00 with
 * message success and a non-empty email. IsLogin is persisted as integer 1 or 0 under its own
 * preference key.
 */
using System;
using UnityEngine;

public class NaverLogin : AppSingleton<NaverLogin>
{
    /// <summary>
    /// Mirrors the profile response JSON so JsonUtility can fill it; response holds the user
    /// fields.
    /// </summary>
    public struct Result
    {
        public string resultcode;
        public string errorcode;
        public string message;
        public Profile response;

        [Serializable]
        public struct Profile
        {
            public string id;
            public string nickname;
            public string name;
            public string email;
            public string gender;
            public string age;
            public string birthday;
            public string profile_image;
            public string birthYear;
            public string mobile;
            public string ci;
            public string encId;
        }
    }

    private const string className = "com.unity.plugin.signin.Naver";
    private const string appUrlScheme = "naverleedo";

    public const string clientID = "YOUR_NAVER_CLIENT_ID";
    public const string clientSecret = "YOUR_NAVER_CLIENT_SECRET";

    private const string versionPrefKey = "NaverLoginVer";
    private const string loginPrefKey = "NaverLogin";

    private bool initialized;

    public bool IsLogin
    {
        get { return PlayerPrefs.GetInt(loginPrefKey, 0) == 1; }
        set { PlayerPrefs.SetInt(loginPrefKey, value ? 1 : 0); }
    }

    public void Login()
    {
        CoroutineManager.Instance.NaverLogin(ProfileCallback);
    }

    public void Logout()
    {
        PlayerPrefs.DeleteKey(loginPrefKey);
    }

    /// <summary>
    /// Only a success sets the flag; a failure leaves any earlier value in place.
    /// </summary>
    public void LoginResult(bool success)
    {
        if (success)
            IsLogin = true;
    }

    public void LoginFail(string error)
    {
        Debug.Log("Naver Login Fail : " + error);
    }

    public void ProfileCallback(string jsonString)
    {
        var result = JsonUtility.FromJson<Result>(jsonString);

        if(result.resultcode == "00" && result.message == "success")
        {
            // A profile without email is rejected with a toast and the stored flag is cleared,
            // since GLogin treats a missing email as logged out.
            if(string.IsNullOrEmpty(result.response.email))
            {
                NativePlugin.Instance.Toast("로그인시 Email을 반드시 선택해 주세요");
                Logout();
                return;
            }
            GameMain.glogin.SetNaverLogin(result.response);
        }
        else
            NativePlugin.Instance.Toast(result.message);
    }
}
