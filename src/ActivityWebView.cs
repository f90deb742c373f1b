/*
 * Shows a web page, or a YouTube video in an embedded player, in a WebViewObject drawn over the
 * app with margins computed from the screen shape. The static IsOn state is shared with other
 * code. StartWebView sets it to ON, a back press only marks it WAIT_OFF, and LateUpdate then
 * closes the view, so the close happens in the frame's late update rather than inside the back
 * handler. OnClose closes at once, but only while ON. Closing destroys the web view object, hides
 * both modals and resets IsOn to OFF.
 */
using System.Text;
using UnityEngine;

using Sdk;

public class ActivityWebview : Sdk.Activity
{
    // WebView is opened in every activity - even alone
    public static State IsOn = State.OFF;

    public GameObject Modal;

    private WebViewObject webViewObject;
    /// <summary>
    /// Side and top/bottom margins for plain web pages, each 5% of the screen size in that
    /// direction; onCreate sets them and StartWebView applies them.
    /// </summary>
    int inteRvaL;
    int inTerBal;

    public override void onCreate()
    {
        // room to put close button for movie
        int width = UnityEngine.Screen.width;
        int height = UnityEngine.Screen.height;

        float ratio = 1.0f * width / height;
        float aspect = 16.0f / 9.0f;

        // vertical - room for movie closing button
        if (aspect < ratio) 
        {
            // Only one pair is set when the screen is not exactly 16:9. For 2400x1080 the ratio of
            // 2.22 exceeds 16/9, so inteRvaL becomes 120 and inTerBal stays 0.
            inteRvaL = Mathf.RoundToInt(width * 0.05f);
        }
        else if (aspect > ratio)// vertical - room for movie closing button
        {
            inTerBal = Mathf.RoundToInt(height * 0.05f);
        }
        else
        {
            inteRvaL = Mathf.RoundToInt(width * 0.05f);
            inTerBal = Mathf.RoundToInt(height * 0.05f);
        }
    }



    public void StartWebView()
    {
        webViewObject =
            (new GameObject("WebViewObject")).AddComponent<WebViewObject>();

        webViewObject.gameObject.name = "WebView";

        webViewObject.Init(
            cb: (msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            },
            err: (msg) =>
            {
                Debug.Log(string.Format("CallOnError[{0}]", msg));
            },
            ld: (msg) =>
            {
                Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
            },
            enableWKWebView: true,
            wkContentMode: 0,
            wkAllowsLinkPreview: true);

        string youtube_video_id = URLStorage.getYoutubeVideoID();
        // The stored video ID is read once and cleared, so a later open without a new ID takes the
        // plain-page branch.
        URLStorage.setYoutubeVideoID(null);

        if (string.IsNullOrEmpty(youtube_video_id))
        {
            // Without a video ID, the ScreenMain modal is shown and the fixed margins from
            // onCreate apply.
            Screenton<ScreenMain>.Instance.Modal.SetActive(true);

            webViewObject.SetMargins(inteRvaL, inTerBal, inteRvaL, inTerBal);
        }
        else
        {
            int width = UnityEngine.Screen.width;
            int height = UnityEngine.Screen.height;

            float ratio = 1.0f * width / height;
            float aspect = 16.0f / 9.0f;

            int nLeft = 0;
            int nRight = 0;
            int nTop = 0;
            int bottom = 0;


            // vertical - room for movie closing button
            if (aspect <= ratio)
            {
                // This boxes the player to 16:9. On a 2560x1080 screen the ratio of 2.37 is at
                // least 16/9, so each side gets (2560 - 1920) * 0.5 = 320 and top and bottom get
                // 5; on a narrower screen the spare height is split instead.
                nLeft = nRight = Mathf.RoundToInt((width - height * aspect) * 0.5f);
                nTop = bottom = 5;
            }
            else // horizontal - room for movie closing button
            {
                nTop  = bottom = Mathf.RoundToInt((height - width / aspect) * 0.5f);
            }

            // room for close button label
            int k = Mathf.RoundToInt(60.0f * (width / 1280.0f));
            // Both side margins then grow by 60 pixels scaled from a 1280 width. At 2560 wide that
            // is 120, giving 440 per side in the example above.
            nLeft += k;
            nRight += k;

            // enable close button in Android environment
            if (Modal != null)
                Modal.SetActive(true);

            webViewObject.SetMargins(nLeft, nTop, nRight, bottom);
        }

        string url_link = URLStorage.getURL();

        if (!string.IsNullOrEmpty(youtube_video_id))
        {
            // The player page is loaded with the YouTube origin as its base URL.
            webViewObject.LoadHTML(getIFrameHTML(youtube_video_id), "https://www.youtube.com");
        }

        webViewObject.LoadURL(url_link);

        webViewObject.SetVisibility(true);
        IsOn = State.ON;
    }

    private string getIFrameHTML(string youtube_video_id)
    {
        // Builds a page that loads the YouTube IFrame API, creates a player sized to the window
        // once the API is ready, and starts playback as soon as the player reports ready.
        StringBuilder sb = new StringBuilder("<!DOCTYPE html>\n");
        sb.Append("<html>\n");
        sb.Append("	<body>\n");
        sb.Append("		<div id=\"player\"></div>\n");
        sb.Append("		<script>\n");
        sb.Append("			var tag = document.createElement('script');\n");
        sb.Append("			tag.src = \"https://www.youtube.com/iframe_api\";\n");
        sb.Append("			var firstScriptTag = document.getElementsByTagName('script')[0];\n");
        sb.Append("			firstScriptTag.parentNode.insertBefore(tag, firstScriptTag);\n");
        sb.Append("			var player;\n");
        sb.Append("			function onYouTubeIframeAPIReady() {\n");
        sb.Append("				player = new YT.Player('player', {\n");
        sb.Append("					height: window.innerHeight * 0.99,");
        sb.Append("					width: window.innerWidth,");
        sb.Append(string.Format("					videoId: '{0}',\n", youtube_video_id));
        sb.Append("					events: {\n");
        sb.Append("						'onReady': onPlayerReady,\n");
        sb.Append("						'onStateChange': onPlayerStateChange\n");
        sb.Append("					}\n");
        sb.Append("				});\n");
        sb.Append("			}\n");
        sb.Append("			function onPlayerReady(event) {\n");
        sb.Append("				event.target.playVideo();\n");
        sb.Append("			}\n");
        sb.Append("			var done = false;\n");
        sb.Append("			function onPlayerStateChange(event) {\n");
        sb.Append("				if (event.data == YT.PlayerState.PLAYING && !done) {\n");
        sb.Append("					done = true;\n");
        sb.Append("				}\n");
        sb.Append("			}\n");
        sb.Append("			function playVideo() {\n");
        sb.Append("				player.playVideo();\n");
        sb.Append("			}\n");
        sb.Append("			function stopVideo() {\n");
        sb.Append("				player.stopVideo();\n");
        sb.Append("			}\n");
        sb.Append("		</script>\n");
        sb.Append("	</body>\n");
        sb.Append("</html>");
        return sb.ToString();
    }

    public override void onBackPressed()
    {
        // Only an open view moves to WAIT_OFF; the actual close happens in LateUpdate.
        if (IsOn == State.ON)
            IsOn = State.WAIT_OFF;
    }

    void LateUpdate()
    {
        // Checked every frame, so the close runs in the same frame's late update after a back
        // press requests it.
        if (IsOn == State.WAIT_OFF)
            close();
    }

    private void close()
    {
        // close expects a live webViewObject; Modal may be unassigned. Calling it twice would fail on the
        // null object.
        Destroy(webViewObject.gameObject);
        webViewObject = null;
        if (Modal != null)
            Modal.SetActive(false);
        Screenton<ScreenMain>.Instance.Modal.SetActive(false);
        
        IsOn = State.OFF;
    }

    public void OnClose()
    {
        // Unlike the back path, this closes immediately, and it does nothing unless the view is
        // ON.
        if (IsOn == ActivityWebview.State.ON)
        {
            close();
        }
    }

    public enum State
    {
        ON,
        WAIT_OFF,
        OFF
    }
}
