/*
 * Intro screen that fades in the intro image, silently logs in with saved credentials on
 * appearing, and moves on to ScreenMain. DoGame is polled each frame and measures time since
 * onAppearInternal. A next button can also move on, and so can the end of an effect. A failed
 * login call offers a network reconnect tied to the captured request id.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScreenIntro : Screenton<ScreenIntro>, NetworkReconnector, JEffectListener
{
    public static int SHOW_START_TIME = 500;
    public UnityEngine.UI.Image intro;

    private JButtonObject buttonNext;

    /// <summary>
    /// Set on each appearance; every timing check in DoGame is measured from it.
    /// </summary>
    private System.DateTime timeAppear;

    private int gsec = 0;

    private bool fadingOut = false;
    protected override void LoadScreenDataInternal()
    {
        // The fade-in length is fixed at 5 seconds here, so the image always goes from alpha 0 to
        // 1 over 5 seconds.
        AppConfig.SHOW_INTRO_FADEIN_TIME = 5;
        if (AppConfig.SHOW_INTRO_FADEIN_TIME > 0)
        {
            intro.color = new Color(1, 1, 1, 1);
            intro.canvasRenderer.SetAlpha(0.0F);
            intro.CrossFadeAlpha(1.0F, AppConfig.SHOW_INTRO_FADEIN_TIME, false);
        }

        Libs.Sprite buttonnext = Util.MakeComponent<Libs.Sprite>("nextbutton",null);
        buttonnext.LoadSprite("images/nextbutton.spr");

        buttonNext = Util.MakeComponent<JButtonObject>("buttonNext", transform);

        // The button sits at width - 110 and height - 40 of the context, and clicks are routed
        // through PushButton.
        buttonNext.setButton(buttonnext,2,0,Singleton<JContext>.Instance.width() - 110, Singleton<JContext>.Instance.height() - 40,0,new UnityAction(
                () => { PushButton(buttonNext.gameObject); }
            )
        );
    }

    public void loginFromSaved(bool showLoginSucc, bool showLoginError, Action<bool> callback)
    {
        Log.i("main", "loginFromSaved()...");

        String id = GameData.getUserid();
        String password = GameData.getPassword();

        // Login is attempted only with both saved id and password and when the stored learn
        // information is absent or not a demo; every other case reports false.
        if (!String.IsNullOrEmpty(id) && (!String.IsNullOrEmpty(password)))
        {
            if (GameData.getLearnInformation() == null || (!GameData.getLearnInformation().isDemo()))
            {
                login(id, password, showLoginSucc, showLoginError, (result) =>
                {
                    callback.Invoke(result);
                });
                return;
            }
        }
        callback.Invoke(false);
    }

    private void login(string id, string password, bool showLoginSucc, bool showLoginError, Action<bool> callback)
    {
        Log.i("main", "login(id=" + id + ")");
        if (String.IsNullOrEmpty(id) || String.IsNullOrEmpty(password))
        {
            callback.Invoke(false);
            return;
        }
        // Captured before the call so a failure can hand the same id to the reconnect flow.
        UInt32 requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
        try
        {
            AppComm.getResultLogin(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(),
                AppComm.Site.PELNOTEC,
                id, password, (resultLoginDorlebex) =>
                {
                    Debug.Log(resultLoginDorlebex == null);
                    GameData.setResultLogin(resultLoginDorlebex);
                    Log.i("main", GameData.getResultLogin().getMessage());
                    // A toast appears for a success when showLoginSucc is set, or for a failure
                    // when showLoginError is set.
                    if ((GameData.isLoginSucc() & showLoginSucc) || ((!GameData.isLoginSucc()) & showLoginError))
                    {
                        showToast(GameData.getResultLogin().getMessage(), false);
                    }
                    callback.Invoke(GameData.isLoginSucc());
                });
        }
        catch (Exception e)
        {
            Log.e("main", e.Message);
            // Shows the reconnect prompt with this screen as the reconnector, so a retry goes
            // through onNetworkReconnect.
            AppFunc.showNetworkReconnect(this, requestID);
            callback.Invoke(false);
            return;
        }
    }

    protected override void onAppearInternal()
    {
        timeAppear = DateTime.Now;
        fadingOut = false;

        loginFromSaved(true, true, (result) =>
        {
        });
    }

    public override void PushButton(GameObject pushObject)
    {
        if ((buttonNext!=null) && (buttonNext.gameObject.Equals(pushObject)))
        {
            Log.i("screen", "buttonNext clicked");
            Scenegleton<ResManager>.Instance.PlaySound(ResManager.SOUND_CLICK);

            gotoNextScreen();
        }
    }

    public void gotoNextScreen()
    {
        screenContainer.changeScreen(ScreenMain.Instance, "DoGame()");
    }

    public override void DoGame()
    {
        gsec++;
        // Logs state every 100th call.
        if (gsec % 100 == 0)
        {
            Log.d("event", GetType().Name + ".gsec=" + gsec);
            Log.d("event", "isLoginSucc=" + GameData.isLoginSucc());
        }

            if (!intro.gameObject.activeSelf) {
                       intro.gameObject.SetActive(true);
            }

        // SHOW_INTRO_TIME is in milliseconds and the fade-out time is in seconds. With 3000 and 2,
        // the fade begins on the first frame after 3000 ms and the next screen loads after 5000
        // ms. A fade-out time of 0 switches screens at 3000 ms.
        if (AppConfig.SHOW_INTRO_TIME > 0)
        {
            if ((DateTime.Now - timeAppear).TotalMilliseconds > AppConfig.SHOW_INTRO_TIME)
            {
                if (AppConfig.SHOW_INTRO_FADEOUT_TIME == 0)
                {
                    gotoNextScreen();
                    return;
                }
                if (!fadingOut)
                {
                    fadingOut = true;
                    intro.CrossFadeAlpha(0F, AppConfig.SHOW_INTRO_FADEOUT_TIME, false);
                }
                else if ((DateTime.Now - timeAppear).TotalMilliseconds > AppConfig.SHOW_INTRO_TIME + AppConfig.SHOW_INTRO_FADEOUT_TIME * 1000.0)
                {
                    gotoNextScreen();
                    return;
                }
            }
        }
        else if ((DateTime.Now - timeAppear).TotalMilliseconds > SHOW_START_TIME)
        {
            buttonNext.setVisible(true);
            buttonNext.drawSprite();
        }
    }

    public override void onBackPressed()
    {
        Log.i("main", GetType().Name + ".onBackPressed().. ");
        Application.Quit();
    }

    public bool onEffectStop(JEffect effect, String command)
    {
        gotoNextScreen();

        return true;
    }
}
