/*
 * Keeps the signed-in identity in static fields shared by every login route: restoring from
 * PlayerPrefs in onStart, the Google coroutine in signIn, Naver profiles, Apple auth and device
 * login. Each route sets googleName and googleEmail, derives the display values, records the login
 * type in PlayerPrefs and tells ScreenMain. The instance routes also call the listener given to
 * init, so init must run before them. signOut clears the names and both preference keys.
 */
using System;
using UnityEngine;

public class GLogin {
    /// <summary>
    /// Serialized by JsonUtility into the LOGGED_IN_PREF_KEY preference, and onStart reads it back.
    /// </summary>
    public class UserInfo {
        public string google_name;
        public string google_email;
    }
    /// <summary>
    /// Field names match the JSON returned to signIn so JsonUtility can fill them; only name and
    /// email are read.
    /// </summary>
    private class UserInfoCall {
        public string sub;
        public string name;
        public string given_name;
        public string family_name;
        public string picture;
        public string email;
        public string email_verified;
        public string locale;
        public string hd;
    }
    
	public const string TAG = "Pcore.GLogin";

	public const string clientID = "YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com";

	public const string LOGINTYPE_PREF_KEY = "logintype";
	public const string LOGGED_IN_PREF_KEY = "LogInfoPref";
	public static bool deviceLogin;

    public static string googleName;
	public static string googleEmail;
	public static string googleNameFirst;
	public static string googleEmailFirst;
	public static string googleNameEmail;

    public string age = "";

    private GloginListener gloginListener;
	
	public const string MSG_LOGIN_FIRST = "먼저, 구글 아이디로 로그인을 해주세요.";
    /// <summary>
    /// Guards signIn and signOut against being entered again while a sign-in request is still
    /// pending.
    /// </summary>
    private bool isCalling;
    private static bool appleLogin;

    public static string icon;

    /// <summary>
    /// Only the email decides; a name without an email still counts as logged out.
    /// </summary>
    public static bool isLogined() {
	    return googleEmail != null;
	}

	public static string getName() {
	    return googleNameFirst;
	}
	
	public static string getEmail() {
	    return googleEmailFirst;
	}
	
	public static string getNameEmail() {
	    return googleNameEmail;
	}
	
	public void init(GloginListener gloginListener) {
		Log.e(TAG, "GLogin.onStop()");
		
        if (gloginListener == null) {
			throw new ArgumentException("gloginListener is null");
		}

		this.gloginListener = gloginListener;
	}

    public void onStart() {
        Log.e(TAG, "GLogin.onStart()");

        string loginInfo = PlayerPrefs.GetString(LOGGED_IN_PREF_KEY, "");
        // A stored Dorlebex login type with a complete saved profile logs in to the server as a
        // group with the current nick and icon, and returns before the normal restore below.
        if(PlayerPrefs.GetString(LOGINTYPE_PREF_KEY, "none") == ScreenMain.LoginType.Dorlebex.ToString().ToLower() && !string.IsNullOrEmpty(loginInfo))
        {
            var info = JsonUtility.FromJson<UserInfo>(loginInfo);
            if(!string.IsNullOrEmpty(info.google_name) && !string.IsNullOrEmpty(info.google_email))
            {
                GameMain.Instance.groupLoginToServer(info.google_email, info.google_name, ProfileDialog.Instance.MyNick, ProfileDialog.Instance.MyIcon);
                return;
            }
        }

        // Any other saved profile is restored only when both name and email are non-empty;
        // otherwise nothing happens and the user stays logged out.
        if (!string.IsNullOrEmpty(loginInfo))
        {
            var info = JsonUtility.FromJson<UserInfo>(loginInfo);
            if(!string.IsNullOrEmpty(info.google_name) && !string.IsNullOrEmpty(info.google_email))
            {
                googleName = info.google_name;
                googleEmail = info.google_email;
                resetGoogle();
                ScreenMain.Instance.SetLogin();
                gloginListener.gloginRefresh(true, googleEmail, googleName, "로그인정보 저장중...");
            }
        }
    }

    public static void SetDeviceLogin(string email, string name, string icon, string sitename)
    {
        deviceLogin = true;

        googleEmail = email;
        googleName = name;
        GLogin.icon = icon;
        // Same derivation as resetGoogle, written out here because this method is static and
        // resetGoogle is an instance method.
        googleNameFirst = ((googleName != null) && (!googleName.Equals(""))) ? googleName : googleEmail;
		googleEmailFirst = ((googleEmail != null) && (!googleEmail.Equals(""))) ? googleEmail : googleName;
		if(googleName != null && googleEmail != null && googleName.Equals(googleEmail))
		{
			googleNameEmail = googleName;
		} else {
            googleNameEmail = (googleName != null ? googleName : "") + "(" + googleEmail + ")";
        }

        // An empty or null sitename is recorded as the device login type.
        PlayerPrefs.SetString(LOGINTYPE_PREF_KEY, (string.IsNullOrEmpty(sitename)) ? "device" : sitename);
        ScreenMain.Instance.SetLogin();
        GameMain.Instance.SetBilling();
    }

	public static bool supportLogin(bool showAlert) {
        bool supp = supportLoginInternal();
        if (!supp) {
            if (showAlert) {
                GameData.setFullNotice("[리도보카 알림]", "구글 로그인에 필요한 라이브러리가 없습니다.", null, true);
            }
        }
        return supp;
	}

    private static bool supportLoginInternal() {
        return true;
    }

    public void SetAuthLogin(string email, string name)
    {
        googleName = name;
        googleEmail = email;
        resetGoogle();

        PlayerPrefs.SetString(LOGINTYPE_PREF_KEY, ScreenMain.LoginType.Apple.ToString().ToLower());
        ScreenMain.Instance.SetLogin();
        gloginListener.gloginRefresh(true, googleEmail, googleName, "로그인정보 저장중...");
    }

    public void SetNaverLogin(NaverLogin.Result.Profile profile)
    {
        UserInfo info = new UserInfo();
        info.google_name = googleName = profile.nickname;
        info.google_email = googleEmail = profile.email;
        age = profile.age;

        // Persisted like a Google login so onStart can restore it; age stays only on this
        // instance.
        PlayerPrefs.SetString(LOGGED_IN_PREF_KEY, JsonUtility.ToJson(info));
        resetGoogle();

        PlayerPrefs.SetString(LOGINTYPE_PREF_KEY, ScreenMain.LoginType.Naver.ToString().ToLower());
        ScreenMain.Instance.SetLogin();
        gloginListener.gloginRefresh(true, googleEmail, googleName, "로그인정보 저장중...");
    }

    /// <summary>
    /// Derives display values: an empty or null name falls back to the email and vice versa. Equal
    /// name and email give just the name; otherwise name N and email E give N(E), and a null name
    /// gives (E).
    /// </summary>
    void resetGoogle()
    {
        googleNameFirst = ((googleName != null) && (!googleName.Equals(""))) ? googleName : googleEmail;
        googleEmailFirst = ((googleEmail != null) && (!googleEmail.Equals(""))) ? googleEmail : googleName;
        if (googleName != null && googleEmail != null && googleName.Equals(googleEmail)) {
            googleNameEmail = googleName;
        } else {
            googleNameEmail = (googleName != null ? googleName : "") + "(" + googleEmail + ")";
        }
    }

	public void onStop() {
		Log.e(TAG, "GLogin.onStop()");
    }


    public void signIn() {
		Log.e(TAG, "GLogin.signIn()");

        if (isCalling) {
        	return;
        }
        isCalling = true;
        
        Log.e(TAG, "processing signin...");
        
        CoroutineManager.Instance.GoogleLogin((result) =>
        {
            // Cleared before any check, so both the failure and the success path allow a new
            // sign-in.
            isCalling = false;
            if (string.IsNullOrEmpty(result))
            {
                NativePlugin.Instance.Accept("로그인 실패", "확인");
                return;
            }

            UserInfoCall info = JsonUtility.FromJson<UserInfoCall>(result);
            Debug.Log(string.Format("Name: {0} Email: {1}", info.name, info.email));

            UserInfo googleInfo = new UserInfo();
            googleInfo.google_name = googleName = info.name;
            googleInfo.google_email = googleEmail = info.email;
            // Saving the profile here is what lets onStart restore this login on the next launch.
            PlayerPrefs.SetString(LOGGED_IN_PREF_KEY, JsonUtility.ToJson(googleInfo));
            resetGoogle();

            PlayerPrefs.SetString(LOGINTYPE_PREF_KEY, "google");
            ScreenMain.Instance.SetLogin();
            gloginListener.gloginRefresh(true, googleEmail, googleName, "로그인정보 저장중...");
            return;
        });
		
    }
    
    
	public void signOut() {
		Log.e(TAG, "GLogin.signOut()");
        if (isCalling) {
            return;
        }

        isCalling = true;
        googleName = null;
        googleEmail = null;
        
        Log.e(TAG, "processing signout...");
        isCalling = false;

        // Removing both keys means onStart finds no saved profile next time; the listener then
        // gets a null email and name because they were just cleared.
        PlayerPrefs.DeleteKey(LOGINTYPE_PREF_KEY);
        PlayerPrefs.DeleteKey(LOGGED_IN_PREF_KEY);
        gloginListener.gloginRefresh(false, googleEmail, googleName, "로그아웃중...");
    }
}
