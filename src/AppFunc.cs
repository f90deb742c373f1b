/*
 * Provides static app helpers. Network checks read Unity's Application.internetReachability.
 * showCheck and showNetworkReconnect open native-plugin dialogs whose button callbacks carry out
 * the user's choice. getVersionName and getVersionCode derive values from Application.version,
 * compute them on first call and keep them in static fields for the rest of the run.
 */
using System;
using UnityEngine;

public class AppFunc
{
    static bool USE_AUDIO_RETRY;
    static bool USE_VIDEO_RETRY;
    public static void setUseAudioRetry(bool b) { USE_AUDIO_RETRY = b; }
    public static void setUseVideoRetry(bool b) { USE_VIDEO_RETRY = b; }

    /// <summary>
    /// Treats the literal text "null" like a missing value, so a title or message that arrives as
    /// that string falls back to the default wording.
    /// </summary>
    private static bool isNull(string str)
    {
        return string.IsNullOrEmpty(str) || str.Equals("null");
    }

    /// <summary>
    /// True when the device reports a local-area or carrier-data route; NotReachable gives false.
    /// </summary>
    public static bool isNetworkAvailable()
    {
        return AppFunc.IsWifiAvailable() || AppFunc.Is3GAvailable();
    }

    public static bool IsWifiAvailable()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static bool Is3GAvailable()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }

    public static void showCheck(bool mustUpgrade, string title, string msg)
    {
        // A non-forced notice with no message is dropped silently, while a forced upgrade always
        // shows, using default wording for a missing title or message.
        if (!mustUpgrade && AppFunc.isNull(msg)) return;

        if (mustUpgrade)
        {
            // In the forced-upgrade dialog, the first button opens AppLink in a browser and the
            // second quits the app.
            Scenegleton<NativePlugin>.Instance.YesNo(isNull(title) ? "업그레이드 안내" : title,
                isNull(msg) ? "최신버전의 앱으로 다시 설치해 주시기 바랍니다. \r\n감사합니다." : msg,
                false,
                "홈페이지로 이동",
                "앱종료",
                () =>
                {
                    Application.OpenURL(AppLink());
                },
                () =>
                {
                    Application.Quit();
                });
        }
        else
        {
            // A plain notice shows a single confirm button and passes no callbacks.
            Scenegleton<NativePlugin>.Instance.YesNo(isNull(title) ? "" : title, isNull(msg) ? "(내용 없슴)" : msg, true, null, "확인", null, null);
        }
    }

    public static string AppLink()
    {
        return "http://www.vocaapp.example/download/setup_latest.zip";
    }
    
    public static string ReviewLink()
    {
        return "";
    }

    /// <summary>
    /// The prompt text is fixed at construction from the reachability at that moment, so it tells
    /// "no network" apart from "server unreachable".
    /// </summary>
    class NetworkReconnectThread
    {
        private NetworkReconnector networkReconnector;
        private string msg;
        private string buttonTitle;
        private uint requestID = 0;
        public NetworkReconnectThread(NetworkReconnector networkReconnector, uint requestID)
        {
            if (networkReconnector == null)
            {
                throw new ArgumentException("NetworkReconnector is null.");
            }
            this.networkReconnector = networkReconnector;
            msg = !AppFunc.isNetworkAvailable() ? "네트웍에 연결되어 있지 않습니다. 네트웍을 확인하여 주십시요" : "서버와 연결할 수 없습니다. 네트웍을 확인하여 주십시요";
            buttonTitle = "재시도";
            this.requestID = requestID;
        }

        public void run()
        {
            // Shows a single-button prompt; pressing it passes the original requestID to
            // onNetworkReconnect.
            Scenegleton<NativePlugin>.Instance.Accept(msg, buttonTitle, () =>
            {
                networkReconnector.onNetworkReconnect(requestID);
            });
        }
    }
    /// <summary>
    /// run is called right here on the caller's thread; it only shows the prompt and returns.
    /// </summary>
    public static void showNetworkReconnect(NetworkReconnector networkReconnector, uint requestID)
    {
        new AppFunc.NetworkReconnectThread(networkReconnector, requestID).run();
    }

    //ex:1.0.0.0a
    private static String versionName = null;
    public static String getVersionName()
    {
        if (versionName == null)
        {
            // Appends the lower-cased first letter of the platform enum name, so version "2.1.3"
            // on IPhonePlayer gives "2.1.3i".
            versionName = Application.version + Application.platform.ToString().Substring(0, 1).ToLower();
        }
        return versionName;
    }

    private static int? versionCode = null;
    public static int getVersionCode()
    {
        if (versionCode == null)
        {
            int vc = 0;
            try
            {
                // Strips the dots and parses the rest, so "1.2.3" becomes 123. A version that does
                // not parse (letters, overflow) leaves 0, and that 0 is cached as well.
                vc = Int32.Parse(Application.version.Replace(".", ""));
            }
            catch { }
            versionCode = vc;
        }
        return versionCode.Value;
    }
}
