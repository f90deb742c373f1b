/*
 * Runs the app's per-tick loop and screen switching, and handles login, billing and server alarm
 * callbacks for the rest of the app. DoGame moves appProgress from INTRO through LOADING, where
 * every screen is registered and the first is chosen, and MAIN_WAITING, which waits for the
 * current screen to be ready and fades out the intro image, to MAIN. From MAIN_WAITING on,
 * DoGameMain runs the top screen each tick and applies any screen change queued by changeScreen. A
 * login result is kept in the static resultSaveLogin, which purchase reporting requires; each
 * login then starts the billing check. Server alarms are queued and shown one dialog at a time.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Xml;

using System.Runtime;

using Sdk;
using UnityPlugin;

public class GameMain: Singleton<GameMain>
    , ScreenContainer, GloginListener, BillingListener
{
    /// <summary>
    /// Log tag built from the app name and this class name.
    /// </summary>
    public static readonly string TAG = AppConfig.APPNAME + "." + typeof(GameMain).Name;

    public Canvas canvas;

    public Sdk.Activity activity;

    /// <summary>
    /// current_screen receives DoGame whenever no screen is pushed on the stack; next_screen is a
    /// pending change, where null means none is pending.
    /// </summary>
    Screen current_screen;
    Screen next_screen;

    /// <summary>
    /// Shared static login helper; the constructor hands it this instance as its listener.
    /// </summary>
    public static GLogin glogin = new GLogin();

    /// <summary>
    /// intro is the splash image; title is the Image on the splash's first child, or null if the
    /// splash has no children.
    /// </summary>
    public UnityEngine.UI.Image intro = null;
    public UnityEngine.UI.Image title = null;
    /// <summary>
    /// Null means not logged in or the last login failed; savePurchaseToServer does nothing while
    /// it is null.
    /// </summary>
    public static ResultSaveLogin resultSaveLogin = null;

    private uint saveLoginCount = 0; // 에러 발생할 때에는 loop 회수
    public List<Screen> screens = new List<Screen>();
    /// <summary>
    /// Guards current_screen and next_screen in DoGameMain, initScreen and changeScreen.
    /// </summary>
    private object lockObject = new object();
    /// <summary>
    /// Screens pushed over current_screen; the top one receives DoGame, back and home events
    /// instead of current_screen.
    /// </summary>
    private Stack<Screen> stacreen = new Stack<Screen>();

    /// <summary>
    /// Stages of start-up, advanced by DoGame on successive ticks.
    /// </summary>
    private enum AppProgress {
        INTRO,
        LOADING,
        MAIN_WAITING,
        MAIN
    }

    private AppProgress appProgress;

    /// <summary>
    /// Command sent to the server on sign-out; EXIT means sign out locally with no request.
    /// </summary>
    public M00Header.CMD logoutCMD = M00Header.CMD.EXIT;

    /// <summary>
    /// Seconds, used both as the delay before the splash fade and as the fade's length.
    /// </summary>
    const float FADEOUT_TIME = 0.33333334f;

    /// <summary>
    /// Registers this object as the singleton instance, so the other constructor, which chains
    /// here, has it set before glogin.init runs.
    /// </summary>
    public GameMain() : base() {
		Singleton<GameMain>.instance = this;
	}

	public GameMain(Sdk.Activity activity, Canvas canvas, UnityEngine.UI.Image intro) : this() {
        this.canvas = canvas;
		this.activity = activity;
        this.intro = intro;
        // Picks up the title image from the splash's first child, if it has one.
        this.title = intro.transform.childCount > 0 ? intro.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>() : null;
        // GameMain implements GloginListener, so login results come back to gloginRefresh.
        glogin.init(this);
	}

	public void LoadGameData() {
        Log.i(TAG, "------------------------------------------- LoadGameData() is processing...");
    }

	/// <summary>
	/// glogin.onStart is skipped when GLogin.deviceLogin is set.
	/// </summary>
	public void onStart() {
        Log.i(TAG, "onStart()");

        // Kakao 버전은 gLogin.onStart 호출하지 않음
        if (!GLogin.deviceLogin) glogin.onStart();
    }

    /// <summary>
    /// Shows the splash and sets appProgress to LOADING, but only when ActivityMain.config_error is
    /// null; otherwise appProgress is left unchanged.
    /// </summary>
    void drawIntro() {
        if (ActivityMain.config_error == null) {
            if (!intro.gameObject.activeSelf) { 
                intro.gameObject.SetActive(true);
            }
        
            appProgress = AppProgress.LOADING;
        }
    }

    /// <summary>
    /// Called once per tick; returns at once while the CoroutineManager reports SingleNetworking.
    /// </summary>
    public void DoGame() {
        if (Scenegleton<CoroutineManager>.Instance.SingleNetworking) {
            return; // 1회 처리만 하고 빠져나감
        }
    
        switch (appProgress) {
        case AppProgress.MAIN:
            DoGameMain();
            break;
        case AppProgress.MAIN_WAITING:
            if (current_screen == null) {
                Debug.Log("current_screen is null.");
                Application.Quit(1);
            }
            // Until the screen reports ready, the splash stays up; once it is ready the fade
            // coroutine starts and the state becomes MAIN.
            if (!current_screen.isReady()) drawIntro();
            else {
                // The fade runs as a coroutine on the CoroutineManager instance.
                Scenegleton<CoroutineManager>.Instance.StartCoroutine(WaitMainScene());
                appProgress = AppProgress.MAIN;
            }
            // The current screen is ticked on this pass whether or not it is ready yet.
            DoGameMain();
            break;
        case AppProgress.LOADING:
            drawIntro();
            // Screens are built in the same tick the splash is shown, and the next tick checks
            // readiness.
            LoadScreenData();
            appProgress = AppProgress.MAIN_WAITING;
            break;
        case AppProgress.INTRO:
            drawIntro();
            break;
        }
    }

    /// <summary>
    /// Waits FADEOUT_TIME, then fades splash and title to black over FADEOUT_TIME, so the fade ends
    /// about 0.67 s after start; the splash object stays active until ScreenMain becomes the
    /// current screen.
    /// </summary>
    IEnumerator WaitMainScene()
    {
        yield return new WaitForSeconds(FADEOUT_TIME);
        intro.CrossFadeColor(Color.black, FADEOUT_TIME, false, false);
    if (title != null) title.CrossFadeColor(Color.black, FADEOUT_TIME, false, false);
        yield return new WaitUntil(() => current_screen == Screenton<ScreenMain>.Instance);
        intro.gameObject.SetActive(false);
    }

    /// <summary>
    /// Init(this) returns each screen, which is added to screens; ScreenLoginPurchase and
    /// ScreenMain also load their own data here. The first screen is ScreenIntro when
    /// GameData.demoPartIdx is 0 and ScreenLearnLoading otherwise.
    /// </summary>
    public void LoadScreenData(){
        Log.setEnabled(AppConfig.USE_LOG_REAL);

        // JContext gets the activity before any screen is initialised.
        Singleton<JContext>.Instance.activity = activity;

        if (Scenegleton<ResManager>.Instance == null){
            Log.e("screen", "ResManger is null at " + typeof(ScreenLearn).Name);
        } else {
            Log.d("screen", "ResManger is NOT null at " + typeof(ScreenLearn).Name);
        }
        screens.Add(Screenton<ScreenIntro>.Instance.Init(this));

        screens.Add(Screenton<ScreenLoginPurchase>.Instance.Init(this));
        Screenton<ScreenLoginPurchase>.Instance.LoadScreenData();
        screens.Add(Screenton<ScreenManage>.Instance.Init(this));
        screens.Add(Screenton<ScreenMillion>.Instance.Init(this));
        screens.Add(Screenton<ScreenMain>.Instance.Init(this));
        screens.Add(Screenton<ScreenLearn>.Instance.Init(this));
        screens.Add(Screenton<ScreenLearnLoading>.Instance.Init(this));

        // The webview class is set before ScreenMain loads its data.
        Screenton<ScreenMain>.Instance.setWebviewClass(typeof(ActivityWebview));
        Screenton<ScreenMain>.Instance.LoadScreenData();

        ImageComposeUtils.load();

        if (GameData.demoPartIdx == 0) initScreen(Screenton<ScreenIntro>.Instance);
        else initScreen(Screenton<ScreenLearnLoading>.Instance);
    }

    /// <summary>
    /// The tick runs under the lock, then a pending change is applied after it; a changeScreen call
    /// made during this tick's DoGame therefore takes effect at the end of this same call.
    /// </summary>
    public void DoGameMain(){

        lock(lockObject){
            if (stacreen.Count > 0){
                stacreen.Peek().DoGame();
            } else if (current_screen != null){
                current_screen.DoGame();
            }
            // 게임메인에서 화면 effect를 처리하기 때문에 화면 별로 하지 않고 가장 마지막에 불러준다.
            Singleton<EffectManager>.Instance.ProcessEffects();
        }

        // When the pending screen equals the current one, nothing is swapped and next_screen is
        // not cleared.
        if (next_screen != null && current_screen != next_screen) {
            Log.i("screen", "calling... " + current_screen.GetType().Name + ".onDisappear()...");
            current_screen.onDisappear();

            current_screen = next_screen;

            Log.i("screen", "calling... " + next_screen.GetType().Name + ".onAppear()...");
            next_screen.onAppear();

            next_screen=null;
        }
    }

    /// <summary>
    /// Sets the screen directly and drops any pending change; the previous screen gets no
    /// onDisappear call.
    /// </summary>
    private void initScreen(Screen screen){
        lock(lockObject){
            Log.i("screen", "initScreen(" + (screen!=null ? screen.GetType().Name : "null") + ")");

            // 기존 screen 값 변경
            current_screen = screen;

            // 변경될 screen은 목록에서 지우기
            next_screen = null;

            if (screen != null){
                Log.i("screen", "calling... " + screen.GetType().Name + ".onAppear()...");
                screen.onAppear();
            }
        }
    }

    /// <summary>
    /// Only records the request; it is ignored when nextScreen is null or already pending. The
    /// comparison with the current screen happens later, in DoGameMain.
    /// </summary>
    public void changeScreen(Screen nextScreen, string reason) {
        Debug.Log("Change screen : " + reason);
        lock (this.lockObject)
        {
            if (nextScreen != null && next_screen != nextScreen)
            {
                Log.i("screen", "changeScreen(" + (current_screen != null ? current_screen.GetType().Name : "null") + " ==> " + (nextScreen != null ? nextScreen.GetType().Name : "null") + "), reason=" + reason);
                this.next_screen = nextScreen;
            }
            else
            {
                Log.i("screen", "NOT changeScreen(" + (this.current_screen != null ? this.current_screen.GetType().Name : "null") + " ==> " + (nextScreen != null ? nextScreen.GetType().Name : "null") + "), reason=" + reason);
            }
        }
    }

    /// <summary>
    /// Hides the base screen's GameObject and shows the pushed one; current_screen must be non-null
    /// here.
    /// </summary>
    public void pushScreen(Screen nextScreen){
        current_screen.gameObject.SetActive(false);
        nextScreen.onAppear();
        stacreen.Push(nextScreen);
    }

    /// <summary>
    /// Pops the top screen with onDisappear, then calls onAppear on the new top, or reactivates the
    /// base screen when the stack is empty. On an empty stack it only reactivates the base.
    /// </summary>
    public void popScreen(){
        if (stacreen.Count > 0)
            stacreen.Pop().onDisappear();
        if (stacreen.Count > 0)
            stacreen.Peek().onAppear();
        else
            current_screen.gameObject.SetActive(true);
    }

    public void onDestory() {
    }

    /// <summary>
    /// Back goes to the top pushed screen, else to the current screen; with neither, the app quits
    /// with exit code 1.
    /// </summary>
    public void onBackPressed() {
        if (stacreen.Count > 0) {
            stacreen.Peek().onBackPressed();
            return;
        }
        if (current_screen != null ) {
            current_screen.onBackPressed();
        }
        else {
            Application.Quit(1);
        }
    }

    /// <summary>
    /// With a pushed screen only its home handler runs; otherwise the current screen handles it and
    /// then a change to ScreenMain is requested through that screen's container.
    /// </summary>
    public void OnHomeButton() {
        if (stacreen.Count > 0) {
            stacreen.Peek().onHomeButton();
            return;
        }
        if (current_screen != null) {
            current_screen.onHomeButton();
            if ( Screenton<ScreenMain>.Instance != null )
            {
                current_screen.screenContainer.changeScreen(Screenton<ScreenMain>.Instance, "Logo pressed()");
            }
        }
    }

    public Screen getCurrentScreen(){

        return current_screen;
    }

    public Screen getNextScreen(){
        return next_screen;
    }

    /// <summary>
    /// Billing listener hooks that have no action here.
    /// </summary>
    public void billingSetWaitScreen(bool set) {
    }

    /// <summary>
    /// Only logs the message.
    /// </summary>
    public void billingAlert(string message) {
        Log.d(TAG, "Showing billingAlert dialog: " + message);
    }

    /// <summary>
    /// Logs, alerts, then handles the single purchase; a null purchase is still passed to
    /// billingComplainInternal.
    /// </summary>
    public void billingComplain(string message, Purchase purchase) {
        Log.i(TAG, message + (purchase != null ? ", purchase=" + purchase.toSimpleLine() : ""));
        billingAlert(message);
        billingComplainInternal(message, purchase);
    }

    /// <summary>
    /// A null list is logged and alerted with no per-purchase handling.
    /// </summary>
    public void billingComplain(string message, List<Purchase> purchaseList) {
        Log.i(TAG, message + (purchaseList != null ? ", purchaseList.size()=" + purchaseList.Count : ""));
        billingAlert(message);
        if (purchaseList != null) {
            foreach(Purchase purchase in purchaseList) {
                billingComplainInternal(message, purchase);
            }
        }
    }

    private void billingComplainInternal(string message, Purchase purchase) {
    }

    /// <summary>
    /// Reports a consumed purchase to the server with result "succ".
    /// </summary>
    public void billingConsumeFinished(string itemType, string sku, string orderID) {
        savePurchaseToServer("succ", itemType, sku, orderID);
    }

    public void billingUpdateUi() {
    }

    /// <summary>
    /// Refreshes login only when a login email is known, passing the email as both email and name
    /// with a waiting message.
    /// </summary>
    public void gloginRefresh() {
        if (glogin != null && GLogin.googleEmail != null) {
            gloginRefresh(true, GLogin.googleEmail, GLogin.googleEmail, "학습기간 조회중...");
        }
    }

    /// <summary>
    /// isSignedIn is three-way: null clears the login after an error, true saves the login to the
    /// server, false signs out.
    /// </summary>
    public void gloginRefresh(bool? isSignedIn, string googleEmail, string googleName, string waitingMsg) {
        Log.i(TAG, "1) gloginRefresh(" + isSignedIn + ")");
        if ( !isSignedIn.HasValue ) {
            resultSaveLogin = null;
            Log.i(TAG, "3) login error");
        }
        else if (isSignedIn.Value) {
            Log.i(TAG, "2) signin processing...");
            if (googleEmail == null) {
                Log.i(TAG, "3) no google login info...");
                // The toast's login-type label is picked from ScreenMain.GoogleLogin, and any type
                // other than the first two gets the third label.
                Screenton<ScreenMain>.Instance.showToast(
                    (Screenton<ScreenMain>.Instance.GoogleLogin == ScreenMain.LoginType.Google ? "구글" : (Screenton<ScreenMain>.Instance.GoogleLogin == ScreenMain.LoginType.Naver) ? "네이버" : "애플") + " 로그인 정보를 가져올수 없습니다. 로그아웃후에 로그인을 다시 해주세요.", true);
                return;
            }

            // wait message 처리
            GameData.setFullNotice(waitingMsg, null, null, false);
            // The waiting notice is set before the save request is sent.
            saveLoginToServer(googleEmail, googleName);
        }
        else {
            // A sign-out command is sent and local state cleared only when its response arrives;
            // logoutCMD goes back to EXIT as soon as the request is issued, so a later sign-out
            // skips the server unless a command is set again.
            if (logoutCMD != M00Header.CMD.EXIT)
            {
                AppComm.getResponse(new NewRequest(new M00Header(logoutCMD)),
                    (NewHeader result) =>
                    {
                        if (result is M00Header)
                        {
                            resultSaveLogin = null;
                            Log.i(TAG, "2) signout processed");
                            Screenton<ScreenMain>.Instance.refresh(false);
                        }
                    });
                logoutCMD = M00Header.CMD.EXIT;
            }
            else
            {
                resultSaveLogin = null;
                Log.i(TAG, "2) signout processed");
                Screenton<ScreenMain>.Instance.refresh(false);
            }
        }
    }

    /// <summary>
    /// The name falls back to the email when blank or whitespace. The callback stores the result
    /// unless deviceLogin is set, resets the purchase screen's submenu, refreshes ScreenMain or
    /// navigates to it, and then starts the billing check.
    /// </summary>
    public void saveLoginToServer(string googleEmail, string googleName) {
        Log.i(TAG, "saveLoginToServer(googleEmail=" + googleEmail + ", googleName=" + googleName + ")");

        try {
            long startTime = DateTime.Now.Ticks;
            Log.i(TAG, "saveLoginToServer... call start");

            AppCommGoogle.getResultSaveLogin(AppConfig.APPNAME, googleEmail,
                    string.IsNullOrWhiteSpace(googleName) ? googleEmail : googleName,
                    null,
                    result => {
                        if (!GLogin.deviceLogin) {
                            resultSaveLogin = result;
                            Log.i(TAG, "saveLoginToServer... call end");
                            long endTime = DateTime.Now.Ticks;
                            // Ticks are 100 ns, so a difference of 12,500,000 ticks logs as 1250
                            // ms.
                            Log.d(TAG, "resultSaveLogin takes " + ((endTime - startTime) / TimeSpan.TicksPerMillisecond) + "ms");
                            Log.d(TAG, "\tuseridx=" + resultSaveLogin.getUseridx() + ", leftDay="
                                    + resultSaveLogin.getLeftDay() + ")");
                        }

                        if (Screenton<ScreenLoginPurchase>.Instance != null) {
                            Screenton<ScreenLoginPurchase>.Instance.subMenu = ScreenLoginPurchase.SubMenu.DEFAULT;
                        }

                        // ScreenMain refreshes at once if shown; otherwise it is flagged to
                        // refresh and a change to it is requested, except while the intro screen
                        // is current.
                        if (Screenton<ScreenMain>.Instance != null) {
                            if (current_screen == Screenton<ScreenMain>.Instance) {   // 메인화면일 경우 화면 갱신
                                Screenton<ScreenMain>.Instance.refresh( false );
                            } else if (current_screen != null) {   // 그 외 화면은 forceRefresh 한다.
                                Screenton<ScreenMain>.Instance.forceRefresh = true;
                                if (current_screen != Screenton<ScreenIntro>.Instance) // 인트로 화면이 아니면 현재 화면
                                                                                        // 변경 -> 메인화면으로
                                    current_screen.screenContainer.changeScreen(
                                            Screenton<ScreenMain>.Instance, "saveLoginToServer()"); // ScreenMain.refresh()
                                                                                                    // - 로그인 설정
                            }
                        }

                        SetBilling();

                        return;
                    });
        } catch (IOException e) {
        }

        // Runs right after the request is issued, and also after a caught IOException.
        GameData.removeFullNotice();
    }

    /// <summary>
    /// Logs in with a group account. On a result it sets GameData's user id and the GLogin email,
    /// name and icon, and saves the login type plus a JSON UserInfo with id and password to
    /// PlayerPrefs. Screen and billing handling then follow the same steps as saveLoginToServer.
    /// </summary>
    public void groupLoginToServer(string id, string password, string nick, string icon) {
        long startTime = DateTime.Now.Ticks;
        Log.i(TAG, "saveLoginToServer... call start");

        AppCommGoogle.getResultGroupLogin(id, password, nick, icon,
            result => {
                if (!GLogin.deviceLogin) {
                    GameData.setUserId(GLogin.googleEmail = id);
                    GLogin.googleName = nick;
                    GLogin.icon = icon;

                    resultSaveLogin = result;
                    Log.i(TAG, "saveLoginToServer... call end");
                    long endTime = DateTime.Now.Ticks;
                    Log.d(TAG, "resultSaveLogin takes " + ((endTime - startTime) / TimeSpan.TicksPerMillisecond) + "ms");
                    Log.d(TAG, "\tuseridx=" + resultSaveLogin.getUseridx() + ", leftDay="
                            + resultSaveLogin.getLeftDay() + ")");

                    PlayerPrefs.SetString("logintype", ScreenMain.LoginType.Dorlebex.ToString().ToLower());
                    GLogin.UserInfo _uiPref = new GLogin.UserInfo();
                    _uiPref.google_name = password;
                    _uiPref.google_email = id;
                    PlayerPrefs.SetString("LogInfoPref", JsonUtility.ToJson(_uiPref));

                    Screenton<ScreenMain>.Instance.SetLogin();
                }

                if (Screenton<ScreenLoginPurchase>.Instance != null) {
                    Screenton<ScreenLoginPurchase>.Instance.subMenu = ScreenLoginPurchase.SubMenu.DEFAULT;
                }

                if (Screenton<ScreenMain>.Instance != null) {
                    if (current_screen == Screenton<ScreenMain>.Instance) {   // 메인화면일 경우 화면 갱신
                        Screenton<ScreenMain>.Instance.refresh( false );
                    } else if (current_screen != null) {   // 그 외 화면은 forceRefresh 한다.
                        Screenton<ScreenMain>.Instance.forceRefresh = true;
                        if (current_screen != Screenton<ScreenIntro>.Instance) // 인트로 화면이 아니면 현재 화면
                                                                                // 변경 -> 메인화면으로
                            current_screen.screenContainer.changeScreen(
                                    Screenton<ScreenMain>.Instance, "saveLoginToServer()"); // ScreenMain.refresh()
                                                                                            // - 로그인 설정
                    }
                }

                SetBilling();

                // Set after every result, including device logins: the email when non-empty,
                // otherwise the name.
                GLogin.googleEmailFirst = (!string.IsNullOrEmpty(GLogin.googleEmail)) ? GLogin.googleEmail : GLogin.googleName;
            }
        );

        GameData.removeFullNotice();
    }

    /// <summary>
    /// Initialises billing if needed and queries purchases before checking them; if initialisation
    /// leaves billing uninitialised, no check runs.
    /// </summary>
    public void SetBilling() {
        if ( !Scenegleton<BillingManager>.Instance.Initialized )
        {
            Scenegleton<BillingManager>.Instance.Initialize(
                () => {
                    if ( Scenegleton<BillingManager>.Instance.Initialized )
                        Scenegleton<BillingManager>.Instance.QueryPurchases(
                            () => {
                                CheckPurchased();
                            }
                        );
                }, null, false
            );                
        }
        else
        {
            CheckPurchased();
        }
    }

    /// <summary>
    /// Reports only the first non-null purchase, passing its productID as both item type and SKU
    /// and its payload, or "", as the order id. For a count of 3 with entry 0 null, entry 1 is
    /// reported and entry 2 is not. The purchase is finished in the report's callback; with no
    /// purchases it is finished here.
    /// </summary>
    public void CheckPurchased()
    {
        if (Scenegleton<BillingManager>.Instance.PurchasedCount > 0)
        {
            for ( int i = 0; i < Scenegleton<BillingManager>.Instance.PurchasedCount; i++ )
            {
                BillingManager.Purchased purchased = Scenegleton<BillingManager>.Instance.GetPurchased(i);
                if (purchased != null)
                {
                    Singleton<GameMain>.Instance.billingConsumeFinished(purchased.productID, purchased.productID, (purchased.payload == null) ? "" : purchased.payload);
                    break;
                }
            }
            return;
        }
        Scenegleton<BillingManager>.Instance.FinishPurchase();
    }

    /// <summary>
    /// Needs a login result. The callback marks the SKU provided and finishes the purchase. For an
    /// SKU that isMC100 rejects, it saves the login again to refresh account data; otherwise it
    /// switches ScreenMillion's state.
    /// </summary>
    private void savePurchaseToServer(string purResult, string itemType, string sku, string orderID) {
        if (resultSaveLogin == null || glogin == null) {
            return;
        }

        Log.i(TAG, "savePurchaseToServer(useridx=" + resultSaveLogin.getUseridx() + ", appname=" + AppConfig.APPNAME + ", purResult=" + purResult + ", itemType=" + itemType + ", sku=" + sku + ", orderID=" + orderID + ", googleEmail=" + GLogin.googleEmail + ", googleName=" + GLogin.googleName + ", device=" + AppConfig.getDevice() + ")");

        try {
            AppCommGoogle.getResultGooglePurchase(resultSaveLogin.getUseridx(), AppConfig.APPNAME,
                    purResult, itemType, sku, orderID, GLogin.googleEmail, GLogin.googleName, AppConfig.getDevice(),
                    result => {
                        Log.d(TAG, "result=>" + result);
        
                        Scenegleton<BillingManager>.Instance.Provided(sku);
                        Scenegleton<BillingManager>.Instance.FinishPurchase();

                        if (!Singleton<BillingControl>.Instance.isMC100(sku)) {
                                saveLoginToServer(GLogin.googleEmail, GLogin.googleName);
                        } else if (Screenton<ScreenMillion>.Instance != null) {
                            Screenton<ScreenMillion>.Instance.ChangeState(ScreenMillion.State.State);
                        }
                    }
            );
        } catch (IOException e) {
            Log.e(TAG, "******************ERROR******************");
            Log.e(TAG, e.Message);
        }
    }

    /////////////////////////////////////////////////////////////////////////
    ///  ALARM
    private class Alarm
    {
        /// <summary>
        /// Alarm id sent back to the server with the chosen button.
        /// </summary>
        public int idx;
        public string title;
        public string text;
        /// <summary>
        /// Keyed by a button's name attribute; each inner map holds that button's other attributes,
        /// such as label, inputtitle and inputlabel.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> buttons = new Dictionary<string, Dictionary<string, string>>();
    }
    /// <summary>
    /// The head is the alarm on screen; it stays queued until AfterDoneAlarm removes it.
    /// </summary>
    private Queue<Alarm> alarms = new Queue<Alarm>();
    /// <summary>
    /// Requests the alarm list; any response that is not an A01Header is ignored.
    /// </summary>
    public void GetAlarm()
    {
        AppComm.getResponse(new NewRequest(new A01Header()),
            (NewHeader header) => {
                if (header is A01Header) {
                    SetAlarm(header as A01Header);
                }
            }
        );
    }

    /// <summary>
    /// A null list leaves the queue untouched and shows nothing. Otherwise the queue is rebuilt,
    /// nodes without an alarmidx are skipped, and each "=n" in the text becomes a line break before
    /// the first alarm is shown.
    /// </summary>
    public void SetAlarm(A01Header alarmHeader)
    {
        if (alarmHeader.AlarmNodeList != null) {
            alarms.Clear();
            for (int i = 0; i < alarmHeader.AlarmNodeList.Count; i++) {
                XmlNode node = alarmHeader.GetChildNode(alarmHeader.AlarmNodeList, i);
                if (node != null) {
                    int? idx = alarmHeader.GetIntegerValue(node, "alarmidx");
                    if ( idx != null ) {
                        Alarm alarm = new Alarm();
                        alarm.idx = idx.Value;
                        alarm.title = alarmHeader.GetStringValue(node, "title");
                        alarm.text = alarmHeader.GetStringValue(node, "text").Replace("=n", "\n");

                        XmlNodeList buttons = alarmHeader.GetNodeListValue(node, "btn");
                        for (int j = 0; j < buttons.Count; j++) {
                            XmlNode child = alarmHeader.GetChildNode(buttons, j);
                            string btnname = "";
                            // Attributes are read in order: "name" opens a button entry and later
                            // attributes go into the entry last opened. So name="ok" label="OK"
                            // yields buttons["ok"]["label"] = "OK".
                            for (int a = 0; a < child.Attributes.Count; a++) {
                                if (child.Attributes[a].Name == "name") {
                                    btnname = child.Attributes[a].Value;
                                    alarm.buttons[btnname] = new Dictionary<string, string>();
                                } else {
                                    alarm.buttons[btnname][child.Attributes[a].Name] = child.Attributes[a].Value;
                                }
                            }
                        }

                        alarms.Enqueue(alarm);
                    }
                }
            }
            DoAlarm();
        }
    }

    /// <summary>
    /// One button shows an OK dialog and two show a yes/no dialog, taking buttons in the
    /// dictionary's enumeration order. Any other count shows nothing and the queue does not
    /// advance.
    /// </summary>
    private void DoAlarm()
    {
        if (alarms.Count > 0) {
            Alarm alarm = alarms.Peek();
            List<KeyValuePair<string, Dictionary<string, string>>> buttons = new List<KeyValuePair<string, Dictionary<string, string>>>(alarm.buttons);
            if (buttons.Count == 1) {
                Scenegleton<Dialog2>.Instance.OK(alarm.title, alarm.text, buttons[0].Value["label"],
                    () => {
                        DoneAlarm(alarm.idx, buttons[0].Key);
                    }
                );
            }
            else if (buttons.Count == 2) {
                // typeString is the title text before the first marker, or "" when it is absent;
                // nick is the text before the last marker, or the whole text when that is absent.
                // A title "X추가를 Y" gives typeString "X".
                int typeIndex = alarm.title.IndexOf("추가를");
                string typeString = typeIndex == -1 ? "" : alarm.title.Substring(0, typeIndex);
                int nameIndex = alarm.text.LastIndexOf("님께서");
                string nick = nameIndex == -1 ? alarm.text : alarm.text.Substring(0, nameIndex);

                Scenegleton<Dialog2>.Instance.YesNo(alarm.title, alarm.text, buttons[0].Value["label"], buttons[1].Value["label"],
                    () => {
                        // The first button acts only when it has both inputtitle and inputlabel;
                        // otherwise nothing is sent and the queue stays where it is.
                        if (buttons[0].Value.ContainsKey("inputtitle")) {
                            if (buttons[0].Value.ContainsKey("inputlabel")) {
                                Scenegleton<Dialog2>.Instance.PopupLearnerNick(buttons[0].Value["inputtitle"], buttons[0].Value["inputlabel"], nick,
                                    (string input) => {
// 수강생 추가가 성공적으로 수행되었음
DoneAlarm(alarm.idx, buttons[0].Key, input, () => {
    // After the server accepts, the add-learner popup opens and a confirmation shows; the queue
    // advances only when the user confirms it.
    Scenegleton<Dialog2>.Instance.PopupAddLearner(User.TYPE.NONE, null);
    Scenegleton<NativePlugin>.Instance.Accept(nick + " " + typeString + "이 추가 되었습니다.", "확인", () => {
        AfterDoneAlarm();
    });
});
                                    }
                                );
                            }
                        }
                    }, 
                    () => {
// The second button is sent with an empty value, then a notice shows, and the queue advances once
// it is dismissed.
DoneAlarm(alarm.idx, buttons[1].Key, "", () => {
    Scenegleton<Dialog2>.Instance.OK("알림", nick + "님의\n" + typeString + "추가 신청을 거절하셨습니다.", "확인", () => {
        AfterDoneAlarm();
    });
});
                    }
                );
            }
        }
    }

    /// <summary>
    /// Removes the alarm just handled and shows the next; it must run exactly once per shown alarm.
    /// </summary>
    void AfterDoneAlarm()
    {
        alarms.Dequeue();
        DoAlarm();
    }

    /// <summary>
    /// Sends the alarm id, button name and value. On an A02Header reply it runs after, or
    /// AfterDoneAlarm when none is given; any other reply leaves the queue unchanged.
    /// </summary>
    void DoneAlarm(int alarmidx, string btnname, string btnvalue = "", System.Action after = null)
    {
        AppComm.getResponse2(new NewRequest(new A02Header(alarmidx, btnname, btnvalue)),
            (NewHeader result) => {
                if (result is A02Header) {
                    if (after is null) {
                        AfterDoneAlarm();
                    } 
                    else {
                        after();
                    }
                }
            }
        );
    }

}
