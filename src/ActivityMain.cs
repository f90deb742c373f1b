/*
 * Runs the main activity's lifecycle. onCreate sets up screen metrics, canvas scaling, GameMain
 * with its GLView renderer, and the local database, and later callbacks forward to GameMain or its
 * current screen. onStart first asks the server for the main-menu result, stores it in GameData
 * and applies any login it returns; only then does it start GameMain and initialize database data.
 * A back press goes first to a playing video, then to GameMain, but only while no web view is
 * open. The shared top bar keeps its close handler in OnClose, which each SetTopBar call replaces.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.IO;

using Sdk;


public class ActivityMain : Sdk.Activity
{
    private static readonly string TAG = AppConfig.APPNAME + ".ActivitiyMain";

    public Canvas canvas;
    public UnityEngine.UI.Image intro;
    public GameObject Topbar;
    public Text TopbarTitle;
    public GameObject BtnBack;
    public GameObject BtnClose;

    private GLView play;

    private GameMain gameMain;
    public Libs.GameInfo gameInfo;
    private AppConfig config;
    /// <summary>
    /// Static so other code can read the message after onCreate; it stays null unless configuration
    /// loading threw.
    /// </summary>
    public static string config_error = null;

    public DbOpenHelper mDbOpenHelper;

    /// <summary>
    /// Tells the first onResume after launch apart from later ones.
    /// </summary>
    bool resumeCalled = false;
    Action OnClose;

    public override void onCreate()
    {
        Log.i(TAG, "---------------------------------------------------------------------------------");

        Log.i(TAG, this.GetType().Name + ".onCreate()");
        base.onCreate();

        try
        {
            this.config = AppConfig.Instance;

            int width = AppConfig.getScreenWidth();
            int height = AppConfig.getScreenHeight();

            this.gameInfo = Libs.GameInfo.Instance;
            this.gameInfo.SetInfo(width, height);
        }
        catch (Exception e)
        {
            print(e.Message);
            // Even when configuration fails, GameInfo is still set from the screen size so the
            // rest of onCreate can run; only the error text is kept.
            ActivityMain.config_error = "Config Error: " + e.Message;
            this.gameInfo = Libs.GameInfo.Instance;
            this.gameInfo.SetInfo(AppConfig.getScreenWidth(), AppConfig.getScreenHeight());
        }

        gameInfo.RealScreenX = Display.main.renderingWidth;
        gameInfo.RealScreenY = Display.main.renderingHeight;

        gameInfo.ScreenXsize = 1280.0f;
        gameInfo.ScreenYsize = 720.0f;

        // SetScale runs only after both the real rendering size and the 1280x720 design size have
        // been set.
        gameInfo.SetScale();

        var cs = canvas.GetComponent<CanvasScaler>();

        if (cs != null)
        {
            // CanvasScaler treats 0 as matching width and 1 as matching height, so the canvas
            // follows width when RatioX is not larger than RatioY, and height otherwise.
            cs.matchWidthOrHeight = (gameInfo.RatioX <= gameInfo.RatioY) ? 0.0f : 1.0f;
        }

        this.gameMain = new GameMain(this, canvas, intro);

        this.play = Util.MakeComponent<GLView>("GLView", transform);
        this.play.Init(this.gameMain);
        this.play.setRenderer(new SurfaceClass(this.gameMain));

        // The database is opened before countLaunch runs, and onStart's callback later calls
        // initData on this same helper.
        mDbOpenHelper = new DbOpenHelper();
        mDbOpenHelper.open();
        DbOpenHelper.countLaunch();
    }

    public override void onBackPressed()
    {
        Log.i(TAG, "onBackKeyPressed()");

        // Stop current movie on tap
        if (Scenegleton<VideoManager>.Instance.VideoPlayer.isPlaying)
        {
            Scenegleton<VideoManager>.Instance.OnTouch();
            // Returning here means a back press during video playback goes only to the video
            // manager's OnTouch and never reaches GameMain.
            return;
        }

        // While the web view is ON or WAIT_OFF, the back press is not passed to GameMain.
        if (ActivityWebview.IsOn == ActivityWebview.State.OFF)
        {
            this.gameMain.onBackPressed();
        }
    }

    public void OnHomeButton()
    {
        Log.i(TAG, "onHomeButton()");

        Scenegleton<ResManager>.Instance.PlaySound(1);

        this.gameMain.OnHomeButton();
    }

    public override void onWindowFocusChanged(bool hasFocus)
    {
        Log.v(TAG, this.GetType().Name + ".onWindowFocusChanged: " + hasFocus);
        base.onWindowFocusChanged(hasFocus);
    }

    public override void onStop()
    {
        Log.i(TAG, "onStop()");
        base.onStop();
        if (this.gameMain != null)
        {
            Screen currentScreen = this.gameMain.getCurrentScreen();
            if (currentScreen != null)
            {
                currentScreen.onStop();
            }
        }
    }

    public override void onStart()
    {
        Log.v(TAG, this.GetType().Name + ".onStart()");
        base.onStart();
        CheckVersion(() => { gameMain.onStart(); mDbOpenHelper.initData(); });
    }

    public override void onDestroy()
    {
        Log.i(TAG, "onDestroy()");
        base.onDestroy();
        this.gameMain.onDestory();
    }

    public override void onResume()
    {
        Log.i(TAG, "------------------------------" + this.GetType().Name + ".onResume()");
        base.onResume();       
        // The first resume always reaches the current screen; later resumes reach it only when
        // that screen is the ScreenMain singleton and its menu history reports isBatang(), and
        // otherwise they are only logged.
        if (!this.resumeCalled || (Screenton<ScreenMain>.Instance != null && this.gameMain.getCurrentScreen() == Screenton<ScreenMain>.Instance
            && Screenton<ScreenMain>.Instance.appMenuHistory != null && Screenton<ScreenMain>.Instance.appMenuHistory.isBatang()))
        {
            Log.i(TAG, "call UpdateTask()");
            if (this.gameMain != null)
            {
                if (this.gameMain.getCurrentScreen() != null)
                {
                    this.gameMain.getCurrentScreen().onResume();
                }
            }
        }
        else
        {
            Log.i(TAG, "NOT call UpdateTask()");
        }

        // Set after the check so that the very first call takes the unconditional branch.
        this.resumeCalled = true;
    }

    private void CheckVersion(Action callback)
    {
        try
        {
            // The delegate runs when the server answers, and GameMain.onStart and initData run
            // only through it; if the request throws one of the caught exceptions, the stack trace
            // is printed and they do not run.
            AppComm.getResultMainMenu(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), null, null, null, delegate (ResultMainmenu resultMainMenu, M01Header loginHeader)
            {
                GameData.resultMainmenu = resultMainMenu;

                if (GameData.resultMainmenu != null)
                {
                    Log.d("easytracker", "showExtras.eventCategory=" + EasyTrackerUtils.getEventCategory());

                    AppFunc.showCheck(GameData.resultMainmenu.isUpgrade(), GameData.resultMainmenu.getTitle(), GameData.resultMainmenu.getMsg());
                }

                // 유저 정보 확인되면, 로그인 여부 처리 시작
                if (loginHeader.LoginNode != null && loginHeader.UserNode != null)
                {
                    // The device login is set, and the parsed login stored, only when the header
                    // carries both the login node and the user node.
                    GLogin.SetDeviceLogin(loginHeader.GetStringValue(loginHeader.LoginNode, "email"), loginHeader.GetStringValue(loginHeader.LoginNode, "name"), loginHeader.GetStringValue(loginHeader.LoginNode, "icon"), loginHeader.GetStringValue(loginHeader.LoginNode, "sitename"));
                    GameMain.resultSaveLogin = AppCommGoogle.parseLogin(loginHeader);
                }

                if (callback != null)
                {
                    callback();
                }
            });
        }
        catch (IOException e)
        {
            print(e.StackTrace);
        }
        catch (TagParseException e)
        {
            print(e.StackTrace);
        }
    }

    public void OnTopClose()
    {
        if (OnClose != null)
        {
            OnClose();
        }
    }

    public void SetTopBar(Transform parent, string title, bool onBack, Action onClose = null)
    {
        if (parent != null)
        {
            Topbar.transform.SetParent(parent);
            parent.gameObject.SetActive(true);
        }

        Topbar.SetActive(true);
        TopbarTitle.text = title;
        BtnBack.SetActive(onBack);
        // The close button is shown only when a handler is given, and passing null also clears any
        // earlier handler.
        BtnClose.SetActive(onClose != null);

        OnClose = onClose;
    }
    /// <summary>
    /// Replaces only the close handler and leaves the bar's visibility, title and buttons as they
    /// are.
    /// </summary>
    public void SetTopBar(Action onClose)
    {
        OnClose = onClose;
    }

    public void OffTopBar()
    {
        Topbar.SetActive(false);
    }

    private void OnApplicationQuit()
    {
        // Tells the server the app is exiting; the empty delegate ignores the response.
        AppComm.getResponse(new NewRequest(new M00Header(M00Header.CMD.EXIT)), delegate (NewHeader result) { });
    }
}
