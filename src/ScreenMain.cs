/*
 * Runs the app's main screen: the home shelf of goal books (BatangMainMenu), the library grid
 * (PopupMainMenu), folder and part lists (ListMenu), slide and word-list pages (SlideMenu), search
 * input, course selection, and the login, profile and account popups. Navigation lives in
 * appMenuHistory; goMenu, goBack and goTop change it and set refreshStatus. The per-frame DoGame
 * then calls refresh, which picks a loader by the current menu type; the loader asks the server
 * through AppComm and fills reused row objects in its callback. DoGame also picks a DoGame_*
 * handler per menu type, and that handler swaps the currDoGame delegate whenever currState
 * changes. The WaitBatang and WaitChangeMember coroutines reload the home shelf when the user gets
 * back to it or the logged-in member changes.
 */
using UnityEngine;
using Sprite = UnityEngine.Sprite;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;
using Libs;
using Sdk;
using System.IO;
using System;
using UnityEngine.Networking;

public class ScreenMain : Screenton<ScreenMain>
{
    public static readonly string TAG = (AppConfig.APPNAME + ".ScreenMain");
    /// <summary>
    /// Shared by both LoadData instances built in LoadScreenDataInternal, so menu thumbnails and
    /// full-size slide images resolve paths the same way.
    /// </summary>
    private static PathParser pathParser = new PathParser1();
    public static bool firstRefresh = true;
    /// <summary>
    /// Counts finished main-menu loads, capped at 3; SetMainMenu keeps the home shelf hidden until
    /// this is at least 1, so an empty shelf is not shown before the first server answer.
    /// </summary>
    public static int refreshCnt = 0;
    private static bool firstLoaded = false;
    /// <summary>
    /// Lets DoGame_Batang skip the first request to hide the home panel: that call only sets this
    /// flag, and later calls show or hide the panel directly.
    /// </summary>
    private static bool batangFirstDeactived = false;
    private static bool slideFirstDeatived = false;
    /// <summary>
    /// Guards refreshMainMenu and refreshMainMenuInternal. C# locks are re-entrant on one thread,
    /// so a server callback that runs synchronously inside refreshMainMenu can take it again
    /// without blocking.
    /// </summary>
    private System.Object lockObject = new System.Object();
    public Sprite[] MenuSprites;
    public SlideMenuItemObject SlideMenuItem;
    // state
    public AppMenuHistory appMenuHistory = new AppMenuHistory();
    /// <summary>
    /// Brown text colour given to every label on the book detail (sub) screen by DelayDoGame_Sub.
    /// </summary>
    private Color selectedColor = new Color(0.4509804f, 0.32941177f, 0.21568628f);
    /// <summary>
    /// Index of the selected grid item, or -1 for none. goMenu stores it in the history entry, so
    /// goBack can restore the selection through restoreBackMenu.
    /// </summary>
    private int selectedMenuItemIdx = -1;
    /// <summary>
    /// Last handler state chosen by DoGame. Setting it to None (goBack, onAppearInternal) makes the
    /// next frame assign currDoGame again even if the menu type did not change.
    /// </summary>
    private State currState;
    /// <summary>
    /// True while the screen is used for managing books (SetManageBook, SetSearchBook). It changes
    /// what back does, hides the bottom bar and swaps the part-list buttons for a goal button.
    /// </summary>
    private bool isManageBook = false;
    /// <summary>
    /// Set by OnSeries when the user opens the series of the current book. While set, the grid
    /// lists books rather than series, and the breadcrumb gains a book level.
    /// </summary>
    private bool goSeries = false;
    private int courseSelectIndex = 1;
    /// <summary>
    /// Coupon summaries from the last CouponList call, joined with newlines into ChargePeriod on
    /// the account panel.
    /// </summary>
    private List<string> authorities = new List<string>();
    /// <summary>
    /// One value per DoGame_* branch; each branch compares against it so the currDoGame delegate is
    /// swapped only on the first frame of a new state.
    /// </summary>
    private enum State
    {
        None = -1,
        Batang = 0,
        Popup = 1,
        Sub = 2,
        Search = 3,
        Course_Select = 4,
        Slide = 5,
        Nothing = 6
    }

    /// <summary>
    /// NEEDED is set by goMenu and goTop. NEEDED_AFTER_BACK is set by goBack so restoreBackMenu
    /// reopens the previous page. refresh sets DONE, and the next DoGame turns DONE into NONE.
    /// </summary>
    private enum RefreshStatus
    {
        NEEDED = 0,
        NEEDED_AFTER_BACK = 1,
        DONE = 2,
        NONE = 3
    }

    /// <summary>
    /// What the library grid is listing. resetBookMode derives it from the menu type and
    /// searchBySeries; selectMenu and goBack step it through the series-search sequence.
    /// </summary>
    private enum ScreenMode
    {
        CATEGORY = 0,
        STUDY_BOOK = 1,
        STUDY_BOOK_AFTER_SERIES = 2,
        SEARCH_BOOK_RESULT = 3,
        SEARCH_SERIES_RESULT = 4,
        SEARCH_BOOK_AFTER_SERIES = 5
    }

    public GameObject Logo;

    public GameObject MainPageObj;
    public GameObject PopupPageObj;
    public GameObject LoginPopupObj;
    public GameObject SharePopupObj;
    public GameObject ProfilePopupObj;
    public GameObject SettingObj;
    public GameObject AccountObj;
    public GameObject GroupLoginObj;
    public InputField GroupID;
    public InputField GroupPW;
    public Text ProfilePopupLogout;
    public GameObject BtnAppleLogin;
    public GameObject BtnGoogleLogin;
    public GameObject BtnDeviceLogin;
    public UnityEngine.UI.Image AccountIcon;
    public Text AccountNick;
    public Text AccountID;
    public Text ChargePeriod;
    public Text ChargeRemain;
    public UnityEngine.UI.Image AccountSite;
    public Text[] AccountCouponTitles;
    public Text[] DeviceNames;
    public InputField CouponInput;
    public Button Btn_submenu_01;
    public Button Btn_submenu_02;
    public Button Btn_submenu_03;
    /// <summary>
    /// Login provider picked in the login popup. OnCopyAccount compares the lower-cased names with
    /// the stored "logintype" preference.
    /// </summary>
    public enum LoginType
    {
        Google = 0,
        Naver = 1,
        Apple = 2,
        Dorlebex = 3
    }
    /// <summary>
    /// Holds whichever provider was chosen, not only Google; each OnXxxLogin handler sets it before
    /// opening the login screen.
    /// </summary>
    public LoginType GoogleLogin;
    private Type webviewClass;
    public Sprite NormalBG;
    public Sprite GoalBG;

    /// <summary>
    /// Last part-list response, or null while a new one is loading. DelayDoGame_Sub waits on it,
    /// and OnSeries, the buy buttons and gotoCourse read its header.
    /// </summary>
    private ResultPartList resultPartList;
    /// <summary>
    /// Book title cut into one or two display lines by partListResult.
    /// </summary>
    private List<string> resultTitle;
    private LoadData loadDataMenu;
    private LoadData loadDataFull;
    private string userNameTail;
    public MenuType selectedMenuType;
    private MainMenuItemObject selectedMenuItemObj;
    private string lineAnnounceText;
    /// <summary>
    /// Title and item images plus announce lines for the current course mode; rebuilt by
    /// getDynamicSprite, which first hides the images of the previous set.
    /// </summary>
    private DynamicSprites dynamicSprites;
    public ListMenu ListMenu;
    public ListMenuItemObject ListMenuItemObj;
    public SlideMenu SlideMenu;
    private RefreshStatus refreshStatus;
    /// <summary>
    /// History entry removed by the last goBack. restoreBackMenu uses its page and item index to
    /// reopen the grid where the user left it.
    /// </summary>
    private AppMenu backMenu;
    public Text Label1;
    public Text Label2;
    public Text VersionLabel1;
    public Text VersionLabel2;
    /// <summary>
    /// When true, goBack does not ask for the restoring refresh after returning to a main-menu
    /// page.
    /// </summary>
    public bool noRefreshStatus;
    /// <summary>
    /// Makes onAppearInternal refresh even without a successful login. It is cleared after use, and
    /// that refresh keeps the current home page (isFirstLanuch is false).
    /// </summary>
    public bool forceRefresh;
    private ScreenMode screenMode;
    private bool naverInitialized;
    private bool couponFocused;
    private bool searchFocused;
    public Transform ScreenTrans;
    public GameObject ManageBookBG;
    public GameObject ManageBackBtn;
    public GameObject MyVocaCourse;
    public Text ManageTitle;
    public VerticalLayoutGroup CourseLayout;

    /// <summary>
    /// Runs once when the object wakes: hides the Apple login button, shows the coupon section of
    /// the account panel and gives every coupon title label the same caption.
    /// </summary>
    private void Awake()
    {
        GameObject couponObj = AccountObj.transform.Find("Coupon").gameObject;
        BtnAppleLogin.SetActive(false);
        couponObj.SetActive(true);
        for (int i = 0; i < AccountCouponTitles.Length; ++i)
            AccountCouponTitles[i].text = "나의 계정/쿠폰등록";
    }

    /// <summary>
    /// Pushes the menu with the current page and selection. A refresh is requested unless the move
    /// goes from home to a main-menu page; in that case callers such as showPopupMainMenu set
    /// refreshStatus themselves.
    /// </summary>
    public void goMenu(AppMenu appMenu, int curPage)
    {
        Log.i(TAG, "goMenu(" + appMenu + ", curPage=" + curPage);
        bool isBatangBefore = appMenuHistory.isBatang();
        appMenuHistory.go(appMenu, curPage, selectedMenuItemIdx);
        if (!isBatangBefore
            || (!MenuType.MAINMENU_SAVED.Equals(appMenuHistory.getCurrentMenuType())
                && !MenuType.MAINMENU.Equals(appMenuHistory.getCurrentMenuType()))
            )
        {
            refreshStatus = RefreshStatus.NEEDED;
        }
        // Opening a part list checks the local database for the book, so the detail screen can
        // offer either adding or putting away; a key that is not a number is parsed as 0.
        if (MenuType.PARTLIST.Equals(appMenuHistory.getCurrentMenuType()))
        {
            int targetKey = StringUtils.parseInt(appMenuHistory.getCurrentMenuKey(), 0);
            hasThisBook = updateHasThisBook(targetKey);
        }
        // Must follow the history change, since resetBookMode reads the new current menu type to
        // pick screenMode and the dynamic sprites.
        resetBookMode();
    }

    /// <summary>
    /// True only when a locally stored course record has the given key; a null record list counts
    /// as not owned.
    /// </summary>
    private bool updateHasThisBook(int target)
    {
        List<RecordCourse> allRecords = ((ActivityMain)Singleton<JContext>.Instance.activity).mDbOpenHelper.getAllRecords();
        return allRecords != null && allRecords.FindIndex((RecordCourse recordCourse) => recordCourse.key == target) != -1;
    }

    /// <summary>
    /// Clears the grid selection unless a word group is selected, then maps the current menu type
    /// to screenMode. For example, a search result with searchBySeries true becomes
    /// SEARCH_SERIES_RESULT; any other non-main-menu page becomes STUDY_BOOK or
    /// STUDY_BOOK_AFTER_SERIES.
    /// </summary>
    private void resetBookMode()
    {
        if (!MenuType.WORDGROUP.Equals(selectedMenuType))
        {
            unSelectMenu();
        }
        if (MenuType.SEARCH_RESULT.Equals(appMenuHistory.getCurrentMenuType()))
        {
            screenMode = searchBySeries ? ScreenMode.SEARCH_SERIES_RESULT : ScreenMode.SEARCH_BOOK_RESULT;
        }
        else if (MenuType.MAINMENU.Equals(appMenuHistory.getCurrentMenuType()) || MenuType.MAINMENU_SAVED.Equals(appMenuHistory.getCurrentMenuType()))
        {
            screenMode = ScreenMode.CATEGORY;
        }
        else
        {
            screenMode = searchBySeries ? ScreenMode.STUDY_BOOK_AFTER_SERIES : ScreenMode.STUDY_BOOK;
        }
        // getDynamicSprite hides the images of the old set before building the new one, so it must
        // run after screenMode is settled.
        dynamicSprites = getDynamicSprite();
    }
    public RectTransform Btn_buybook;
    public RectTransform Btn_buy;
    public RectTransform Btn_dochi;

    // item list
    public RectTransform Btn_search;
    public GameObject Btn_magnify;
    public InputField searchKwd;

    public GameObject Bg_search;
    public GameObject Btn_okgreen;
    public GameObject Btn_viewgreen;

    public RectTransform Item_bookno;
    public RectTransform Item_ar;
    public UnityEngine.UI.Image Item_level;
    public UnityEngine.UI.Image Item_series;
    public UnityEngine.UI.Image Item_title;
    public RectTransform Item_wordcnt;
    public UnityEngine.UI.Image Title_title;
    public UnityEngine.UI.Image Title_series;
    public UnityEngine.UI.Image Title_schresult;
    public Text SearchKeyword;
    public UnityEngine.UI.Image Title_level;
    /// <summary>
    /// Bundles the two title images, two item images and two announce lines for a course mode.
    /// location is taken from announce1 and becomes the middle part of the bottom-bar breadcrumb;
    /// an unknown announce gives an empty location, which DoGame_popup leaves out.
    /// </summary>
    public class DynamicSprites
    {
        public UnityEngine.UI.Image title1;
        public UnityEngine.UI.Image title2;
        public UnityEngine.UI.Image item1;
        public UnityEngine.UI.Image item2;
        public string announce1;
        public string announce2;
        public string location;

        public DynamicSprites(UnityEngine.UI.Image title1, UnityEngine.UI.Image title2, UnityEngine.UI.Image item1, UnityEngine.UI.Image item2, string announce1, string announce2)
        {
            this.title1 = title1;
            this.title2 = title2;
            this.item1 = item1;
            this.item2 = item2;
            this.announce1 = announce1;
            this.announce2 = announce2;
            // Comparisons are by text, because LineAnnounce.ToString returns the announce sentence
            // itself.
            if (announce1 == LineAnnounce.SERIES_SELECT.ToString())
                this.location = "시리즈";
            else if (announce1 == LineAnnounce.ARLEVEL_SELECT.ToString())
                this.location = "레벨선택";
            else if (announce1 == LineAnnounce.MY_VOCA.ToString())
                this.location = "나만의 스크랩";
            else
                this.location = "";
        }
    }

    /// <summary>
    /// Remembers the tapped grid item and its object, then hands over to OnAddGoal, which adds the
    /// book or passes it to the manage screen; the word-list overlay flag stays off.
    /// </summary>
    public void showPopupWordList(MainMenuItemObject menuItemObj)
    {
        showPopupWordlist = false;
        showingMenuItemObj = menuItemObj;
        showingMenuItem = menuItemObj != null ? menuItemObj.getMenuItem() : null;
        OnAddGoal();
    }

    /// <summary>
    /// Requests the word list for a numeric key and writes it into WordList: an optional summary
    /// line, then the words wrapped to width 40 with ", " separators.
    /// </summary>
    private void WordListTask(string keyString)
    {
        try
        {
            AppComm.getResultWordList(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), GameData.getUserid(), StringUtils.parseInt(keyString, 0), delegate (ResultWordList resultWordList)
            {
                if (resultWordList != null && resultWordList.isSucc())
                {
                    string summary = resultWordList.getSummary();
                    var list = new List<string>();
                    var words = resultWordList.getWordList();
                    if (summary != null)
                    {
                        list.Add(summary);
                    }
                    var linedWords = new StringLines(40, ", ").addAll(words).getLines();
                    // A WORDLIST_MAX_LINE of zero or less means no cap. With a cap of 5 and 7
                    // wrapped lines, five lines are added; with a summary the list then holds 6
                    // entries, and 7 > 6 adds "...".
                    for (int i = 0; i < linedWords.Count && (AppConfig.WORDLIST_MAX_LINE > 0 ? i < AppConfig.WORDLIST_MAX_LINE : true); i++)
                    {
                        list.Add(linedWords[i]);
                    }
                    if (linedWords.Count > list.Count)
                    {
                        list.Add("...");
                    }
                    this.WordList.text = string.Join("\n", list);
                }
            });
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Only clears the flag; DoGame hides the overlay on the next frame.
    /// </summary>
    public void closePopupWordList()
    {
        showPopupWordlist = false;
    }
    /// <summary>
    /// Opens the saved library menu at the home shelf's current page. Coming from home, goMenu does
    /// not flag a refresh for this type, so it is requested here.
    /// </summary>
    public void showPopupMainMenu()
    {
        Screenton<ScreenMain>.Instance.goMenu(new AppMenu(MenuType.MAINMENU_SAVED), BatangMainMenu.getCurPage());
        refreshStatus = RefreshStatus.NEEDED;
    }

    /// <summary>
    /// Records the selection. It acts only when the index lies inside the grid and the object's key
    /// equals the key of the grid item at that index, so a stale object from an earlier list does
    /// nothing. unSelectMenu passes -1 to clear without acting.
    /// </summary>
    public void selectMenu(int idx, MenuType menuType, MainMenuItemObject obj)
    {
        Log.i(TAG, "select Menu(idx=" + idx + ", menuType=" + menuType + ", obj=" + obj + ")...");
        selectedMenuItemIdx = idx;
        this.selectedMenuType = menuType;
        selectedMenuItemObj = obj;

        if (PopupMainMenu.size() > 0 && selectedMenuItemIdx >= 0 && selectedMenuItemIdx < PopupMainMenu.size())
        {
            MainMenuItemObject menuItemObj = selectedMenuItemObj;
            if (menuItemObj != null
                    && menuItemObj.getMenuItem().getMenuKey().getValue().Equals(PopupMainMenu.MenuList[selectedMenuItemIdx].getMenuKey().getValue()))
            {
                // Category listing: the TOEIC mode shows the item's word list, other modes open
                // the category. Series search results open the series and switch to
                // books-after-series. Any other mode shows the word list.
                if (ScreenMode.CATEGORY.Equals(screenMode) && !goSeries)
                {
                    if (ScreenSubMode.TOEIC.Equals(screenSubMode))
                    {
                        PopupMainMenu.showPopupWordList(menuItemObj);
                    }
                    else
                        PopupMainMenu.goMenu(menuItemObj);
                }
                else if (ScreenMode.SEARCH_SERIES_RESULT.Equals(screenMode))
                {
                    PopupMainMenu.goMenu(menuItemObj);
                    screenMode = ScreenMode.SEARCH_BOOK_AFTER_SERIES;
                }
                else
                {
                    PopupMainMenu.showPopupWordList(menuItemObj);
                }
            }
        }
    }

    public void unSelectMenu()
    {
        this.selectMenu(-1, null, null);
    }

    /// <summary>
    /// Default back: not after a close, and at the home screen it asks whether to quit the app.
    /// </summary>
    public void goBack()
    {
        goBack(false, true);
    }

    /// <summary>
    /// Closes one layer per call, in a fixed order: manage mode at shallow depth, then the full
    /// notice, settings, account, profile and login popups, then the word-list overlay. Only when
    /// none is open does it leave the app (at home) or pop the history.
    /// </summary>
    public void goBack(bool afterClose, bool goBack = true)
    {
        Log.i(TAG, GetType().Name + "goBack()..  menuHistory=" + appMenuHistory);

        // In manage mode with fewer than two history entries, back leaves manage mode entirely
        // instead of popping.
        if (isManageBook && appMenuHistory.depth() < 2)
        {
            UnSetManagerBook();
            return;
        }

        if (GameData.fullNoticeTitle != null)
        {
            GameData.removeFullNotice();
            return;
        }

        if (SettingObj.activeSelf)
        {
            SettingObj.SetActive(false);
            return;
        }
        if (AccountObj.activeSelf)
        {
            AccountObj.SetActive(false);
            return;
        }
        if (ProfilePopupObj.activeSelf)
        {
            ProfilePopupObj.SetActive(false);
            return;
        }
        if (LoginPopupObj.activeSelf)
        {
            LoginPopupObj.SetActive(false);
            return;
        }

        // Leaving a word-group list forgets the shown item, so refreshPopupMainMenu does not jump
        // back to its page.
        if (MenuType.WORDGROUPS.Equals(appMenuHistory.getCurrentMenuType()))
        {
            showingMenuItem = null;
        }
        else if (MenuType.SLIDESET.Equals(appMenuHistory.getCurrentMenuType()) || MenuType.WORDLIST.Equals(appMenuHistory.getCurrentMenuType()))
        {
            SlideMenu.stopAll();
        }

        if (showPopupWordlist)
        {
            closePopupWordList();
            return;
        }

        if (appMenuHistory.isBatang())
        {
            // goBack false (used after a slide set closes itself) keeps the home screen without
            // offering to quit.
            if (goBack)
            {
                Scenegleton<NativePlugin>.Instance.YesNo("앱 종료하기", "앱을 종료하시겠습니까?", Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                {
                    Application.Quit();
                }, null);
            }
        }
        else
        {
            // Back on home or on a main-menu page, NEEDED_AFTER_BACK lets the next refresh restore
            // the page and selection from backMenu. Back on a search result steps screenMode one
            // level up and reloads the grid at once.
            backMenu = appMenuHistory.goBack();
            if (appMenuHistory.isBatang()
                || MenuType.MAINMENU_SAVED.Equals(appMenuHistory.getFirstMenuType())
                || MenuType.MAINMENU_SAVED.Equals(appMenuHistory.getCurrentMenuType())
                || MenuType.MAINMENU.Equals(appMenuHistory.getCurrentMenuType())
                || MenuType.WORDGROUPS.Equals(appMenuHistory.getCurrentMenuType())
                )
            {
                if (!noRefreshStatus)
                {
                    refreshStatus = RefreshStatus.NEEDED_AFTER_BACK;
                }
            }
            else if (MenuType.SEARCH_RESULT.Equals(appMenuHistory.getCurrentMenuType()))
            {
                // STUDY_BOOK_AFTER_SERIES goes back to SEARCH_BOOK_AFTER_SERIES, and
                // SEARCH_BOOK_AFTER_SERIES goes back to SEARCH_SERIES_RESULT, retracing search →
                // series → book.
                if (ScreenMode.STUDY_BOOK_AFTER_SERIES.Equals(screenMode))
                {
                    screenMode = ScreenMode.SEARCH_BOOK_AFTER_SERIES;
                }
                else if (ScreenMode.SEARCH_BOOK_AFTER_SERIES.Equals(screenMode))
                {
                    screenMode = ScreenMode.SEARCH_SERIES_RESULT;
                }
                refreshPopupMainMenu();
            }
            // goSeries stays set only when the popped entry was a MAINMENU page; any other pop, or
            // none, clears it.
            if (goSeries && (backMenu == null || !backMenu.getMenuType().equals(MenuType.MAINMENU)))
                goSeries = false;
        }
        resetBookMode();
        // Forces the next DoGame to reassign its handler for whatever menu is now current.
        currState = State.None;
    }

    /// <summary>
    /// Returns to the bottom of the history (home) and asks for a full refresh on the next frame.
    /// </summary>
    public void goTop()
    {
        appMenuHistory.goTop();
        refreshStatus = RefreshStatus.NEEDED;
        resetBookMode();
    }

    public void setWebviewClass(Type class1)
    {
        webviewClass = class1;
    }

    /// <summary>
    /// One-time setup: the home shelf gets one column, and the part-list buttons are placed in
    /// slots 1–3 from AppConfig2 (both cancel buttons share slot 1, both buy buttons slot 2,
    /// Btn_dochi slot 3). It also sets the library grid's rows per page, the course pager's content
    /// filler, and two image loaders that differ only in their error image.
    /// </summary>
    protected override void LoadScreenDataInternal()
    {
        int maxColumnCnt = 1;
        BatangMainMenu.SetMainMenu(maxColumnCnt, false, true);
        BatangMainMenu.loadDataMenu = loadDataMenu;

        Util.SetLocalPosition(Btn_cancel, AppConfig2.getPartListBtnX(1), AppConfig2.getPartListBtnY(1));
        Util.SetLocalPosition(Btn_cancel2, AppConfig2.getPartListBtnX(1), AppConfig2.getPartListBtnY(1));
        Util.SetLocalPosition(Btn_buybook, AppConfig2.getPartListBtnX(2), AppConfig2.getPartListBtnY(2));
        Util.SetLocalPosition(Btn_buy, AppConfig2.getPartListBtnX(2), AppConfig2.getPartListBtnY(2));
        Util.SetLocalPosition(Btn_dochi, AppConfig2.getPartListBtnX(3), AppConfig2.getPartListBtnY(3));

        PopupMainMenu.SetMainMenu(AppConfig.COURSE_POPUP_ROWCNT, true, true);
        // CoursePage calls SetDynamicMenu for each page it builds, giving the page and its real
        // index.
        CoursePage.SetContent = SetDynamicMenu;
        CoursePage.Init();

        this.ListMenu.Init();
        this.SlideMenu.Init();
        loadDataMenu = new LoadData(pathParser, loadingBackground, loadingSprite2, errorImageSprite1, titleBackground);
        loadDataFull = new LoadData(pathParser, loadingBackground, loadingSprite2, errorImage1280Sprite1, titleBackground);
    }
    // 백그라운드 복귀시 호출(시작시도 포함)
    protected override void onAppearInternal()
    {
        // Every appearance starts fresh: submenu 3 is disabled, the per-frame common hook is set,
        // and the handler state is reset.
        Btn_submenu_03.interactable = false;
        commonDoGame = DoGameCommon;
        currState = State.None;

        Log.i(TAG, GetType().Name + ".onApear()");
        // The handle is kept so WaitChangeMember can stop this coroutine before starting a new
        // one.
        waitBatangCoroutine = StartCoroutine(WaitBatang());
        lastMember = GameData.getMember();
        StartCoroutine(WaitChangeMember());
        if (forceRefresh || GameData.isLoginSucc())
        {
            // A forced refresh passes isFirstLanuch false and keeps the home page; a normal
            // logged-in appearance resets the home page to 0.
            refresh(!forceRefresh);
            forceRefresh = false;
        }
    }

    /// <summary>
    /// Waits until the member id differs from the one seen last, restarts WaitBatang so the home
    /// shelf reloads for the new member, then starts itself again to watch for the next change.
    /// </summary>
    private System.Collections.IEnumerator WaitChangeMember()
    {
        yield return new WaitWhile(delegate ()
        {
            return this.lastMember == GameData.getMember();
        });
        if (waitBatangCoroutine != null)
        {
            StopCoroutine(waitBatangCoroutine);
        }
        waitBatangCoroutine = StartCoroutine(WaitBatang());
        lastMember = GameData.getMember();
        StartCoroutine(WaitChangeMember());
    }

    /// <summary>
    /// Waits until home or the saved library page is current and no main-menu request is pending,
    /// then runs one refresh and clears its own handle.
    /// </summary>
    private System.Collections.IEnumerator WaitBatang()
    {
        yield return new WaitUntil(delegate ()
        {
            return ScreenMain.Instance.appMenuHistory.isBatang() || MenuType.MAINMENU_SAVED.Equals(ScreenMain.Instance.appMenuHistory.getCurrentMenuType());
        });
        yield return new WaitWhile(delegate ()
        {
            return waitMainMenu;
        });
        refresh(false);
        waitBatangCoroutine = null;
    }

    /// <summary>
    /// Acts only after a back to a main-menu page. With a popped entry, it reopens that entry's
    /// grid page and reselects its item (selectMenu then compares keys as usual). Without one, it
    /// shows the top page stored in the history, or page 0.
    /// </summary>
    private void restoreBackMenu()
    {
        if (refreshStatus == RefreshStatus.NEEDED_AFTER_BACK)
        {
            if (backMenu != null)
            {
                if (null != PopupMainMenu)
                {
                    PopupMainMenu.setCurPage(backMenu.getPage());
                    selectMenu(backMenu.getMenuIdx(), backMenu.getMenuType(), PopupMainMenu.get(backMenu.getMenuIdx()));
                }
            }
            else if (null != PopupMainMenu)
            {
                PopupMainMenu.setCurPage(appMenuHistory != null ? appMenuHistory.getTopPage() : 0);
            }
        }
    }

    /// <summary>
    /// Loads data for the current menu type: home or the saved library reloads both shelves; slide
    /// sets and word lists rebuild SlideMenu; folders and part lists rebuild ListMenu; anything
    /// else reloads the library grid. Server answers arrive later in callbacks, but refreshStatus
    /// is marked DONE at once.
    /// </summary>
    public void refresh(bool isFirstLanuch)
    {
        Log.d(TAG, "refresh(" + isFirstLanuch + ")");
        if (appMenuHistory.isBatang() || MenuType.MAINMENU_SAVED.Equals(appMenuHistory.getCurrentMenuType()))
        {
            if (isFirstLanuch)
            {
                // Only a first launch resets the home shelf to its first page; other refreshes
                // keep the page the user was on.
                BatangMainMenu.setCurPage(0);
            }
            refreshMainMenu(BatangMainMenu, PopupMainMenu);
            load(BatangMainMenu);
            restoreBackMenu();
        }
        else if (MenuType.SLIDESET.Equals(appMenuHistory.getCurrentMenuType())
               || MenuType.WORDLIST.Equals(appMenuHistory.getCurrentMenuType()))
        {
            AppMenu current = appMenuHistory.getCurrentMenu();
            // Carries the close-button flag of the menu item into the slide pages, and lets an
            // empty slide set close itself.
            bool hasCloseButton = current != null && current.getMenuItem().HasCloseButton;
            if (MenuType.SLIDESET.Equals(appMenuHistory.getCurrentMenuType()))
                refreshSlideMenu(hasCloseButton, null);
            else
                refreshWordListMenu(hasCloseButton);
        }
        else if (MenuType.FOLDER.Equals(appMenuHistory.getCurrentMenuType()))
        {
            refreshListMenu();
        }
        else if (MenuType.PARTLIST.Equals(appMenuHistory.getCurrentMenuType()))
        {
            refreshPartListMenu();
        }
        else
        {
            refreshPopupMainMenu();
            restoreBackMenu();
        }

        // Any refresh also dismisses an open group-login popup and clears its id and password
        // fields.
        if (GroupLoginObj.activeSelf)
        {
            GroupID.text = GroupPW.text = "";
            GroupLoginObj.SetActive(false);
        }

        refreshStatus = RefreshStatus.DONE;
    }

    /// <summary>
    /// Member id seen by WaitChangeMember; a different value from GameData.getMember ends its wait.
    /// </summary>
    private int? lastMember = null;
    private Coroutine waitBatangCoroutine = null;
    /// <summary>
    /// True between sending the main-menu request and its callback. DoGame_Batang hides the shelf
    /// and labels meanwhile, and WaitBatang waits for it to clear.
    /// </summary>
    private bool waitMainMenu = false;
    /// <summary>
    /// Builds a menu from an XML resource. A bare name gets the folder and extension added, so
    /// "course" loads "xml/course.xml". Each item gets a ResultCourse from its key (0 when not
    /// numeric) and its epoint or the default. An IOException is logged, shown as a toast when
    /// mustExists is true, and yields null.
    /// </summary>
    private Menu makeMenuListFromFile(string path1, bool mustExists)
    {
        if (path1 != null)
        {
            string text = null;
            string path2 = path1;
            if (!path2.EndsWith(".xml"))
            {
                path2 = "xml/" + path2 + ".xml";
            }
            try
            {
                Menu menu = MenuParser.makeMenu(Resources.Load<TextAsset>(path2).text, text, false);

                if (menu != null)
                {
                    List<MenuItem> menuItems = menu.getMenuItems();
                    if (menuItems != null)
                    {
                        foreach (MenuItem menuItem in menuItems)
                        {
                            ResultCourse resultCourse = new ResultCourse(StringUtils.parseInt(menuItem.getMenuKey(), 0), menuItem.getTitle(), menuItem.getEpoint() != null ? menuItem.getEpoint().getValue() : Epoint.DEFAULT.getValue(), 1f, false, menuItem.getGrade(), menuItem.getRestudy());
                            menuItem.setObject(resultCourse);
                        }
                    }
                }
                return menu;
            }
            catch (IOException ex)
            {
                Log.e(TAG, ex.Message);
                if (mustExists)
                {
                    showToast(Singleton<RString>.Instance["no_menu_xml_file"] + "(" + path1 + ")", true);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Searches by series or by book according to searchBySeries. Success passes a Menu to
    /// callback; failure goes back a level, shows the server message and never calls callback. A
    /// network exception offers a reconnect for this request id.
    /// </summary>
    private void makeMenuListFromSearch(string searchKwd, Action<Menu> callback)
    {
        Log.i(TAG, GetType().Name + ".makeMenuListFromSearch(" + searchKwd + ")");
        uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
        try
        {
            AppComm.getResultSearch(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), null, null, GameData.getMember(), searchKwd, searchBySeries ? M02Header.SearchType.Series : M02Header.SearchType.Book, delegate (ResultMenu resultMenu)
            {
                if (resultMenu != null && resultMenu.isSucc())
                {
                    callback(new Menu(resultMenu.getTitle(), resultMenu.getBgitems(), resultMenu.getMenuitems(), null, resultMenu.getAniitems()));
                    return;
                }
                else
                {
                    goBack();
                    showToast(resultMenu != null ? resultMenu.getMessage() : "resultMenu is null", true);
                }
            });
        }
        catch (IOException)
        {
            AppFunc.showNetworkReconnect(this, requestID);
        }
    }

    /// <summary>
    /// Picks where course data comes from: SERVER_TEST when AppConfig.COMM_TESTING is set,
    /// otherwise SERVER_GOOGLE.
    /// </summary>
    private FirstDataFrom loadResultMyCourse()
    {
        if (AppConfig.COMM_TESTING)
        {
            return FirstDataFrom.SERVER_TEST;
        }
        return FirstDataFrom.SERVER_GOOGLE;
    }

    /// <summary>
    /// Runs only when the image path list is not yet cached and a login result exists. The fetched
    /// list is cached in GameData, and each known course gets a full cover URL where the list has a
    /// path for its index.
    /// </summary>
    private void fillBookCover()
    {
        if (GameData.resultImgPathList == null && GameMain.resultSaveLogin != null)
        {
            try
            {
                AppComm.getResultImgPathCacheList(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), GameMain.resultSaveLogin.getUseridx() + "", delegate (ResultImgPathList resultImgPathList)
                {
                    GameData.resultImgPathList = resultImgPathList;
                    if (GameData.lastResultMyCourse != null && GameData.lastResultMyCourse.getCourses() != null)
                    {
                        foreach (ResultCourse course1 in GameData.lastResultMyCourse.getCourses())
                        {
                            if (course1 != null)
                            {
                                string imgpath = GameData.resultImgPathList.findPathByCourse(course1.getIndex());
                                if (imgpath != null)
                                {
                                    course1.setImgPath(FnCmsCommon.getFullURL(imgpath));
                                }
                            }
                        }
                    }
                });
            }
            catch (IOException ex)
            {
                Log.e(TAG, ex.Message);
            }
        }
    }

    /// <summary>
    /// Loads data for both shelves and hands two menus to callback through makeMenuCallback. The
    /// goal list on the home shelf is reset first, then refilled from the response.
    /// </summary>
    private void makeMainMenuListFromServer(Action<Menu[]> callback)
    {
        Log.i(TAG, "makeMainMenuListFromServer()");
        FirstDataFrom firstDataFrom = loadResultMyCourse();
        try
        {
            switch (firstDataFrom)
            {
                case FirstDataFrom.SERVER_TEST:
                    AppComm.getResultMyCourse(0, delegate (ResultMyCourse lastResultMyCourse)
                    {
                        GameData.lastResultMyCourse = lastResultMyCourse;
                        makeMenuCallback(null, callback);
                    });
                    break;
                case FirstDataFrom.SERVER_GOOGLE:
                    Log.i(TAG, "GameMain.resultSaveLogin=" + GameMain.resultSaveLogin);
                    BatangMainMenu.goals = new List<Goal>();
                    NewHeader requestHeader;
                    // A logged-in user asks for all of their goals, newest first by date;
                    // otherwise a fixed menu request is sent.
                    if (GameMain.resultSaveLogin != null)
                    {
                        requestHeader = new L02Header(ListHeader.REQ.NO, ListHeader.REQ.NO,
                            GameData.getMember().Value, Goal.STATUS.ALL, 'N', 0, 0, L02Header.FIELD_NAME.DATE, ListHeader.ORDER.DESC);
                    }
                    else
                    {
                        requestHeader = new M02Header("3", M02Header.SearchType.None);
                    }
                    AppComm.getResponse(new NewRequest(requestHeader), delegate (NewHeader header)
                    {
                        if (header is L02Header)
                        {
                            L02Header lheader = header as L02Header;
                            GameData.lastResultMyCourse = AppComm.parseMyCourse(lheader);
                            if (lheader.GoalNodeList != null)
                            {
                                for (int i1 = 0; i1 < lheader.GoalNodeList.Count; i1++)
                                {
                                    XmlNode xn = lheader.GetChildNode(lheader.GoalNodeList, i1);
                                    // Missing numbers default to 0 and a missing rate to -1; an
                                    // empty end date becomes now. An absent or unknown gstatus
                                    // makes Enum.Parse throw.
                                    int? stuidx = lheader.GetIntegerValue(xn, "stuidx"),
                                        tchidx = lheader.GetIntegerValue(xn, "tchidx"),
                                        bookidx = lheader.GetIntegerValue(xn, "bookidx"),
                                        rate = lheader.GetIntegerValue(xn, "rate"),
                                        wordcnt = lheader.GetIntegerValue(xn, "wordcnt"),
                                        studywordcnt = lheader.GetIntegerValue(xn, "studywordcnt"),
                                        studymin = lheader.GetIntegerValue(xn, "studymin");
                                    var enddate = lheader.GetStringValue(xn, "enddate");
                                    BatangMainMenu.goals.Add(new Goal(
                                         !stuidx.HasValue ? 0 : stuidx.Value, !tchidx.HasValue ? 0 : tchidx.Value, !bookidx.HasValue ? 0 : bookidx.Value,
                                         lheader.GetStringValue(xn, "bookname"), lheader.GetStringValue(xn, "bookicon"), lheader.GetStringValue(xn, "tchnick"),
                                         string.IsNullOrEmpty(enddate) ? DateTime.Now : DateTime.Parse(enddate),
                                         !rate.HasValue ? -1 : rate.Value,
                                         !wordcnt.HasValue ? 0 : wordcnt.Value, !studywordcnt.HasValue ? 0 : studywordcnt.Value, !studymin.HasValue ? 0 : studymin.Value,
                                         (Goal.STATUS)System.Enum.Parse(typeof(Goal.STATUS), lheader.GetStringValue(xn, "gstatus"))
                                        ));
                                }
                            }
                            makeMenuCallback(null, callback);
                            return;
                        }
                        if (header is M02Header)
                        {
                            // Without a login, the menu items become goals in progress; items
                            // whose key is not an integer are skipped. The callback runs even when
                            // the service reports an error, leaving the goal list empty.
                            if (MenuParser.isSucc(header.ServiceError.code))
                            {
                                List<MenuItem> items = MenuParser.parseMenu((header as M02Header).BodyString(), false, true).getMenuitems();
                                if (items != null)
                                {
                                    for (int i1 = 0; i1 < items.Count; i1++)
                                    {
                                        int bookidx = 0;
                                        if (int.TryParse(items[i1].getMenuKeyString(), out bookidx))
                                        {
                                            BatangMainMenu.goals.Add(new Goal(0, 0, bookidx, items[i1].getTitle(), items[i1].getImage(), "", DateTime.Now, -1f, 0, 0, 0, Goal.STATUS.ING));
                                        }
                                    }
                                }
                            }
                            makeMenuCallback(null, callback);
                        }
                    });
                    break;
                // Builds the home shelf from the local database instead of the server.
                case FirstDataFrom.LOCAL_DATABASE:
                    makeMainMenuListFromLocal(callback);
                    break;
            }
        }
        catch (IOException ex)
        {
            Log.e(TAG, ex.Message);
            showToast(Singleton<RString>.Instance["msg_nomenu_from_server"], false);
        }
    }

    /// <summary>
    /// Turns every locally stored course record into a part-list item with its key, title and
    /// image; a null record list gives an empty menu.
    /// </summary>
    private void makeMainMenuListFromLocal(Action<Menu[]> callback)
    {
        Menu menu = new Menu();
        List<RecordCourse> allRecords = ((ActivityMain)Singleton<JContext>.Instance.activity).mDbOpenHelper.getAllRecords();
        if (allRecords != null)
        {
            foreach (RecordCourse recordCourse in allRecords)
            {
                menu.addMenuItem(new MenuItem(MenuType.PARTLIST, new MenuKey(recordCourse.key), recordCourse.title, null, recordCourse.image));
            }
        }
        makeMenuCallback(menu, callback);
    }

    /// <summary>
    /// Menu 0 is the home shelf: the user's courses mixed with an optional extra menu. Menu 1 is
    /// the library from the cached main menu. Both leave out courses that are not books.
    /// </summary>
    private void makeMenuCallback(Menu autoMyCourseMenu1, Action<Menu[]> callback)
    {
        bool excludedNotBookCourses = true;
        Menu menu1 = new Menu(null, null, AppComm.mixMenu(null, GameData.lastResultMyCourse, null, autoMyCourseMenu1, excludedNotBookCourses), null);
        Menu menu2 = new Menu(null, null, AppComm.mixMenu(GameData.resultMainmenu, null, null, null, excludedNotBookCourses), null);
        callback(new Menu[] { menu1, menu2 });
    }

    /// <summary>
    /// Fetches a named menu. Success passes the built Menu to callback; result code "851" shows the
    /// no-vocabulary panel; other failures toast. callback is also called with null once the
    /// request has been issued, so every caller must accept null.
    /// </summary>
    private void makeMenuListFromServer(string menuName1, Action<Menu> callback)
    {
        Log.i(TAG, GetType().Name + ".makeMenuListFromServer(" + menuName1 + ")");
        uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
        try
        {
            string menuName2 = menuName1;
            string bookmark = null;
            AppComm.getResultAppmenu(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), GameData.getMember(), menuName2, null, null, delegate (ResultMenu result)
            {
                ResultMenu resultMenu1 = result;
                if (resultMenu1 == null)
                {
                    showToast("resultMenu is null", true);
                    return;
                }
                else if (resultMenu1.isSucc())
                {
                    callback(new Menu(resultMenu1.getTitle(), resultMenu1.getBgitems(), resultMenu1.getMenuitems(), bookmark, resultMenu1.getAniitems()));
                }
                else if (resultMenu1.getCode() == "851")
                {
                    NoVoca.SetActive(true);
                    return;
                }
                else
                {
                    showToast(resultMenu1.getMessage(), true);
                    return;
                }

            }, false);
        }
        catch (IOException)
        {
            AppFunc.showNetworkReconnect(this, requestID);
        }
        // Runs as soon as getResultAppmenu returns, whether or not a response arrived.
        callback(null);
    }

    /// <summary>
    /// Clears the grids (the home shelf only when home is current), marks the load as pending, and
    /// fills both grids when the menus arrive. Only the library grid locks courses; SetMainMenu
    /// then updates the empty-shelf labels.
    /// </summary>
    private void refreshMainMenu(MainMenu batangMainMenu, MainMenu popupMainMenu)
    {
        lock (lockObject)
        {
            Log.i("main", GetType().Name + ".refreshMainMenu()");
            if (appMenuHistory.isBatang())
            {
                batangMainMenu.clear();
            }
            popupMainMenu.clear();

            Menu batangMenu = null;
            Menu popupMenu = null;
            waitMainMenu = true;
            makeMainMenuListFromServer(delegate (Menu[] menus)
            {
                batangMenu = menus[0];
                popupMenu = menus[1];

                refreshMainMenuInternal(batangMainMenu, batangMenu, false,false);
                refreshMainMenuInternal(popupMainMenu, popupMenu, true,true);

                waitMainMenu = false;
                if (refreshCnt < 3) {
                    refreshCnt++;
                }
                SetMainMenu();
            });
        }
    }

    /// <summary>
    /// Copies the items, then sizes the pager from goals when the grid has them, else from items.
    /// With 7 goals and 3 slots per page, ceil(7/3) gives 3 pages; a current page of 4 is clamped
    /// to 2. An empty list gives 0 pages, and the current page becomes -1.
    /// </summary>
    private void refreshMainMenuInternal(MainMenu mainMenu, Menu menu, bool popup, bool needCourseLock)
    {
        lock (lockObject)
        {
            Log.i(TAG, GetType().Name + ".refreshMainMenuInternal(popup=" + popup + ", needCourseLock=" + needCourseLock);
            List<MenuItem> menuItems = menu != null ? menu.getMenuItems() : null;
            if (menuItems != null)
            {
                mainMenu.MenuList = new List<MenuItem>(menuItems);
                mainMenu.needCourseLock = needCourseLock;

                int curPage = mainMenu.pageCtrl.curPage;
                int pageCnt = Mathf.CeilToInt((mainMenu.goals != null ? mainMenu.goals.Count : menuItems.Count) / ((float)mainMenu.pageCtrl.ContentItem.childCount));
                mainMenu.pageCtrl.Init(pageCnt);
                mainMenu.add();

                if (curPage >= pageCnt)
                {
                    mainMenu.pageCtrl.curPage = pageCnt - 1;
                }
                mainMenu.pageCtrl.Refresh();

                if (mainMenu.goals == null && mainMenu.MenuList.Count > 0)
                {
                    Log.d(TAG, "### select First menu ###");
                }
            }
        }
    }

    /// <summary>
    /// Prefixes a fixed web host to paths that start with "/"; null and other paths come back
    /// unchanged.
    /// </summary>
    private string getPath(string path)
    {
        if (path != null && path.StartsWith("/"))
        {
            return "https://www.app-host.example" + path;
        }
        return path;
    }

    /// <summary>
    /// Rebuilds the folder list for the current menu key. Rows are reused by position, rows left
    /// over are hidden, and the list size is logged.
    /// </summary>
    private void refreshListMenu()
    {
        Log.i(TAG, GetType().Name + ".refreshListMenu()");

        this.ListMenu.clear();
        this.SlideMenu.clear();
        uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
        try
        {
            AppComm.getResultAppmenu(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(),
                GameData.getMember(), appMenuHistory.getCurrentMenuKey(), null, null, delegate (ResultMenu resultMenu)
                {
                    if (resultMenu != null && resultMenu.isSucc())
                    {
                        List<MenuItem> menuItems = resultMenu.getMenuitems();
                        long delay = 0;
                        int childIdx = 0;
                        if (menuItems != null)
                        {
                            foreach (MenuItem menuItem in menuItems)
                            {
                                menuItem.Parsing();
                                // Personal-notice items are dropped while the main menu has no
                                // user index. Otherwise "$useridx" in the key and "$username" in
                                // the title are replaced, with "OOO" standing in for a blank name.
                                if ((menuItem.getName() != null && menuItem.getName().Equals("personal_notice"))
                                    || (menuItem.getPrice() != null && menuItem.getPrice().Equals("${notice}")))
                                {
                                    if (GameData.resultMainmenu.getUseridx() == null)
                                    {
                                        continue;
                                    }
                                    menuItem.setMenuKey(new MenuKey(StringUtils.replaceAll(menuItem.getMenuKeyString(), "$useridx", GameData.resultMainmenu.getUseridx()), menuItem.getMenuType()));
                                    string username = GameData.resultMainmenu.getUsername();
                                    if (StringUtils.isNullOrBlank(username))
                                    {
                                        username = "OOO";
                                    }
                                    menuItem.setTitle(StringUtils.replaceAll(menuItem.getTitle(), "$username", username));
                                }
                                // Each item gets a row, reused by position as on the part list.
                                ListMenuItemObject obj = childIdx < ListMenu.list.childCount ? ListMenu.list.GetChild(childIdx).GetComponent<ListMenuItemObject>() : null;
                                if (obj == null)
                                {
                                    obj = Instantiate(ListMenuItemObj, ListMenu.list);
                                    obj.GetComponent<Button>().onClick.AddListener(() => PushButton(obj.gameObject));
                                }
                                childIdx++;
                                obj.gameObject.SetActive(true);
                                obj.transform.localScale = Vector3.one;
                                // The row sprite is found by name "btn_" plus the menu type value;
                                // a missing sprite leaves null.
                                obj.image.sprite = Array.Find(MenuSprites, ms => ms.name == "btn_" + menuItem.getMenuType().getValue());
                                obj.image.SetNativeSize();
                                obj.setMenu(menuItem, true);
                                ListMenu.addNext(obj);
                                delay += 50;
                            }
                            // A folder that holds one URL item is tracked and closed again at
                            // once.
                            if (menuItems.Count == 1 && menuItems[0].getMenuType().Equals(MenuType.URL))
                            {
                                EasyTrackerUtils.send("_main", (menuItems[0]).getTitle(), null);
                                goBack();
                            }
                        }
                        for (int i1 = childIdx; i1 < ListMenu.list.childCount; i1++)
                        {
                            ListMenu.list.GetChild(i1).gameObject.SetActive(false);
                        }
                        Log.d("main", GetType().Name + ".refreshListMenu() : menu.size()=" + ListMenu.getMenuSize());
                    }
                    else
                    {
                        showToast(resultMenu != null ? resultMenu.getMessage() : "refreshListMenu() is null", true);
                    }
                }, false);
        }
        catch (IOException)
        {
            AppFunc.showNetworkReconnect(this, requestID);
        }
    }
    /// <summary>
    /// Needs a member id, otherwise nothing is loaded. resultPartList is reset to null before the
    /// request, so DelayDoGame_Sub waits for the new header instead of laying out the old one.
    /// </summary>
    private void refreshPartListMenu()
    {
        Log.i(TAG, GetType().Name + ".refreshPartListMenu()");

        FirstDataFrom firstDataFrom = loadResultMyCourse();

        if (GameData.getMember() == null)
        {
            return;
        }

        this.ListMenu.clear();
        this.SlideMenu.clear();
        Util.DrawObject(ListMenu, true);
        uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
        try
        {
            resultPartList = null;
            switch (firstDataFrom)
            {
                case FirstDataFrom.LOCAL_DATABASE:
                    AppComm.getResultPartList7Cms(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice()
                        , StringUtils.parseInt(appMenuHistory.getCurrentMenu().getKey(), 0), null, null, delegate (ResultPartList result)
                        {
                            partListResult(result);
                        }
                      );
                    break;
                default:
                    AppComm.getResultPartList(StringUtils.parseInt(appMenuHistory.getCurrentMenu().getKey(), 0), delegate (ResultPartList result)
                    {
                        partListResult(result);
                    });
                    break;
            }
        }
        catch (IOException)
        {
            AppFunc.showNetworkReconnect(this, requestID);
        }
    }

    /// <summary>
    /// Stores the part list, shortens its title, and builds rows in this order: videos (only when
    /// the YouTube setting is on), contents numbered below 100, the word parts, then contents
    /// numbered above 100.
    /// </summary>
    private void partListResult(ResultPartList result)
    {
        resultPartList = result;
        if (resultPartList != null && resultPartList.getResultHeader() != null)
        {
            int maxTitleLen = 25;
            string title = resultPartList.getResultHeader().getTitle();
            if (title == null)
            {
                title = "NO TITLE (Data ERROR)";
            }
            // Titles over 50 characters are cut to 50 and get "..."; a 60-character title becomes
            // 53 characters before StringCutter splits it into two lines of about 25.
            resultTitle = StringCutter.cutInHalfIfLong(title.Length > maxTitleLen * 2 ? title.Substring(0, maxTitleLen * 2) + "..." : title, maxTitleLen);
        }
        if (resultPartList != null && resultPartList.isSucc())
        {
            List<ResultPart> parts = resultPartList.getPartList();
            List<ResultVideo> videos = Singleton<Setting>.Instance.YouTube ? resultPartList.getVideoList() : null;
            List<ResultCon> cons = resultPartList.getConList();
            long delay = 0;
            int childIdx = 0;
            if (videos != null && videos.Count > 0)
            {
                foreach (ResultVideo parts1 in videos)
                {
                    ListMenuItemObject obj;
                    if (childIdx < ListMenu.list.childCount)
                    {
                        obj = ListMenu.list.GetChild(childIdx).GetComponent<ListMenuItemObject>();
                        obj.gameObject.SetActive(true);
                    }
                    else
                    {
                        obj = Instantiate(ListMenuItemObj, ListMenu.list);
                        obj.GetComponent<Button>().onClick.AddListener(() => PushButton(obj.gameObject));
                    }
                    childIdx++;
                    obj.transform.localScale = Vector3.one;
                    string iconPath = "menu_images/btn_youtube.png";
                    obj.image.sprite = Array.Find(MenuSprites, ms => ms.name == "btn_youtube");
                    obj.image.SetNativeSize();
                    MenuItem menuItem;
                    // For one fixed course key and one fixed video, the row opens a fixed playlist
                    // as a web app; every other video opens in the lightbox player.
                    if (appMenuHistory.getCurrentMenu() != null && StringUtils.parseInt(appMenuHistory.getCurrentMenu().getKey(), 0) == 2046262 && parts1.getUrl().Equals("https://www.youtube.com/watch?v=nxdKntlx21o"))
                    {
                        MenuType menuType = MenuType.WEBAPP;
                        string   target   = "https://www.youtube.com/playlist?list=PLx4jUJFgqSPn7NLmaolrXEk8Kmo0XmErV";
                        menuItem          = new MenuItem(menuType, new MenuKey(target, menuType), parts1.getName(), null, iconPath);
                    }
                    else
                    {
                        MenuType menuType = MenuType.YOUTUBE_LIGHTBOX;
                        menuItem          = new MenuItem(menuType, new MenuKey(parts1.getUrl(), menuType), parts1.getName(), null, iconPath);
                    }
                    menuItem.setName(parts1.getName());
                    obj.setMenu(menuItem, true);
                    ListMenu.addNext(obj);
                    delay += 50;
                }
            }
            List<ResultCon> cons1 = cons == null ? new List<ResultCon>() : cons.FindAll(con => con.no < 100);
            List<ResultCon> cons2 = cons == null ? new List<ResultCon>() : cons.FindAll(con => con.no > 100);
            if (cons1.Count > 0)
            {
                foreach (ResultCon con1 in cons1)
                {
                    ListMenuItemObject obj;
                    if (childIdx < ListMenu.list.childCount)
                    {
                        obj = ListMenu.list.GetChild(childIdx).GetComponent<ListMenuItemObject>();
                        obj.gameObject.SetActive(true);
                    }
                    else
                    {
                        obj = Instantiate(ListMenuItemObj, ListMenu.list);
                        obj.GetComponent<Button>().onClick.AddListener(() => PushButton(obj.gameObject));
                    }
                    childIdx++;
                    obj.transform.localScale = Vector3.one;
                    MenuType type = con1.getMenuType();
                    // Plain app text is shown and opened as a slide set.
                    if (type == MenuType.APPTEXT)
                        type = MenuType.SLIDESET;
                    string iconPath = "menu_images/btn_" + type.getValue() + ".png";
                    obj.image.sprite = Array.Find(MenuSprites, ms => ms.name == "btn_" + type.getValue());
                    obj.image.SetNativeSize();
                    MenuItem menuItem = new MenuItem(type, new MenuKey(con1.getConidx(), type), con1.getName(), null, iconPath);
                    menuItem.setName(con1.getName());
                    obj.setMenu(menuItem, true);
                    ListMenu.addNext(obj);
                    delay += 50;
                }
            }
            if (parts != null)
            {
                // When two parts share a name, every label uses its sequence number instead: two
                // parts named "Chapter 1" give "Day 1 - 20 words" and "Day 2 - 18 words" rather
                // than two identical labels.
                bool forceDay = getForceDay(parts);
                foreach (ResultPart parts1 in parts)
                {
                    ListMenuItemObject obj;
                    if (childIdx < ListMenu.list.childCount)
                    {
                        obj = ListMenu.list.GetChild(childIdx).GetComponent<ListMenuItemObject>();
                        obj.gameObject.SetActive(true);
                    }
                    else
                    {
                        obj = Instantiate(ListMenuItemObj, ListMenu.list);
                        obj.GetComponent<Button>().onClick.AddListener(() => PushButton(obj.gameObject));
                    }
                    childIdx++;
                    obj.transform.localScale = Vector3.one;
                    // A fully studied part (rate 100) gets "btn_wordpart"; any other rate gets
                    // "btn_wordpart_progress".
                    string iconPath = "btn_wordpart" + (parts1.getRate() == 100 ? "" : "_progress");
                    obj.image.sprite = Array.Find(MenuSprites, ms => ms.name == iconPath);
                    obj.image.SetNativeSize();
                    iconPath = "menu_images" + iconPath + ".png";
                    string cntTit;
                    if (forceDay)
                    {
                        cntTit = "Day " + parts1.getSeq() + " - " + parts1.getWordListCnt() + " words";
                    }
                    else
                    {
                        cntTit = parts1.getName() + " - " + parts1.getWordListCnt() + " words";
                    }
                    string reftit = cntTit;
                    MenuItem menuItem = new MenuItem(MenuType.WORDPART, new MenuKey(parts1.getIndex()), reftit, null, iconPath, null, parts1.getRate(), parts1.getGrade(), parts1.getBasicStatus(), parts1.getRestudy());
                    // The attached ResultCourse lets gotoWordpart use the part's own status, grade
                    // and restudy values instead of building one from the key.
                    ResultCourse resultCourse = new ResultCourse(parts1.getIndex(), null, parts1.getBasicStatus(), 1, false, parts1.getGrade(), parts1.getRestudy());
                    menuItem.setObject(resultCourse);
                    menuItem.setCourseCode(resultPartList.getResultHeader().getCoursecode());
                    menuItem.setName(parts1.getName());
                    obj.setMenu(menuItem, true);
                    ListMenu.addNext(obj);
                    delay += 50;
                }
            }
            if (cons2.Count > 0)
            {
                foreach (ResultCon con1 in cons2)
                {
                    ListMenuItemObject obj;
                    if (childIdx < ListMenu.list.childCount)
                    {
                        obj = ListMenu.list.GetChild(childIdx).GetComponent<ListMenuItemObject>();
                        obj.gameObject.SetActive(true);
                    }
                    else
                    {
                        obj = Instantiate(ListMenuItemObj, ListMenu.list);
                        obj.GetComponent<Button>().onClick.AddListener(() => PushButton(obj.gameObject));
                    }
                    childIdx++;
                    obj.transform.localScale = Vector3.one;
                    MenuType type = con1.getMenuType();
                    if (type == MenuType.APPTEXT)
                        type = MenuType.SLIDESET;
                    string iconPath = "menu_images/btn_" + type.getValue() + ".png";
                    obj.image.sprite = Array.Find(MenuSprites, ms => ms.name == "btn_" + type.getValue());
                    obj.image.SetNativeSize();
                    MenuItem menuItem = new MenuItem(type, new MenuKey(con1.getConidx(), type), con1.getName(), null, iconPath);
                    menuItem.setName(con1.getName());
                    obj.setMenu(menuItem, true);
                    ListMenu.addNext(obj);
                    delay += 50;
                }
            }
            for (int i1 = childIdx; i1 < ListMenu.list.childCount; i1++)
            {
                ListMenu.list.GetChild(i1).gameObject.SetActive(false);
            }
            // Scrolls the list back to the top so a new book does not open at the previous scroll
            // position.
            Vector2 pivot = ListMenu.list.localPosition;
            pivot.y = 0;
            ListMenu.list.localPosition = pivot;

            Log.d("main", GetType().Name + ".refreshPartListMenu() : menu.size()=" + ListMenu.getMenuSize());
        }
        else {
            showToast(resultPartList != null ? resultPartList.getMessage() : "refreshPartListMenu() is null", true);
        }
    }

    /// <summary>
    /// True when any two parts have the same non-null name, checked pairwise; a list of fewer than
    /// two parts is always false.
    /// </summary>
    private bool getForceDay(List<ResultPart> parts)
    {
        if (parts.Count >= 2)
        {
            for (int i = 0; i < parts.Count - 1; i++)
            {
                for (int j = i + 1; j < parts.Count; j++)
                {
                    if (parts[i].getName() != null && parts[i].getName().Equals(parts[j].getName()))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds one slide per part for the current word list. Slide objects are created until there
    /// are as many as parts, and each part's words are wrapped to width 40 into one slide.
    /// </summary>
    private void refreshWordListMenu(bool hasCloseButton)
    {

        Log.i(TAG, GetType().Name + ".refreshWordListMenu()");
        if (GameData.getMember() == null)
        {
            return;
        }

        this.SlideMenu.clear();
        uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
        try
        {
            AppComm.getResultPartListCms(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice()
                , StringUtils.parseInt(appMenuHistory.getCurrentMenu().getKey(), 0), null, null, delegate (ResultPartList result)
                {
                    resultPartList = result;
                    if (resultPartList != null && resultPartList.isSucc())
                    {
                        this.SlideMenu.setBackground("images/wordlist_bg.png");

                        List<ResultPart> parts = resultPartList.getPartList();
                        if (parts != null)
                        {
                            if (this.SlideMenu.pageCtrl.content.childCount < parts.Count)
                            {
                                for (int i = this.SlideMenu.pageCtrl.content.childCount; i < parts.Count; ++i)
                                {
                                    Transform trans = Instantiate(SlideMenuItem).transform;
                                    trans.SetParent(this.SlideMenu.pageCtrl.content);
                                    trans.localScale = Vector3.one;
                                }
                            }
                            List<SlideMenuItemObject> items = new List<SlideMenuItemObject>(this.SlideMenu.pageCtrl.content.GetComponentsInChildren<SlideMenuItemObject>(true));
                            if (items.Count > 0)
                            {
                                for (int i1 = 0; i1 < parts.Count; ++i1)
                                {
                                    ResultPart part = parts[i1];
                                    MenuItem menuItem = new MenuItem(MenuType.NOACTION, new MenuKey(part.getIndex()), part.getName(), part.getWordlist());
                                    SlideMenuItemObject item = items[i1];
                                    item.setMenu(menuItem, true);
                                    item.setLoadData(loadDataFull);
                                    SlideWordList slide1 = new SlideWordList();
                                    SlidePart partPpt = new SlidePart(part.getName());
                                    List<string> lines = new StringLines(40, ", ").add(part.getWordlist()).getLines();
                                    partPpt.add(lines);
                                    slide1.add(partPpt);
                                    menuItem.setObject(slide1);
                                    // Loading is staggered by 300 per index from page 0, so the
                                    // third part (index 2) waits 600.
                                    item.loadFromLoadData(Math.Abs((0 - i1) * 300));
                                    Libs.JPointEx pos = this.SlideMenu.nextPosition();
                                    this.SlideMenu.add(item, pos);
                                }
                            }
                        }
                        this.SlideMenu.setCurPage(0);
                        Log.d("main", GetType().Name + ".refreshWordListMenu() : menu.size()=" + ListMenu.getMenuSize());
                    }
                    else
                    {
                        showToast(resultPartList != null ? resultPartList.getMessage() : "refreshWordListMenu() is null", true);
                    }
                    // A word list opened with a close button that ends up empty closes itself and
                    // goes back.
                    if (hasCloseButton && SlideMenu != null && SlideMenu.getMenuSize() == 0)
                    {
                        goBack(true, true);
                    }
                }
            );
        }
        catch (IOException)
        {
            AppFunc.showNetworkReconnect(this, requestID);
        }
    }

    /// <summary>
    /// A null menu is fetched from the server by the current key. Because makeMenuListFromServer
    /// also reports null, MakeMenuList must ignore a null menu.
    /// </summary>
    public void refreshSlideMenu(bool hasCloseButton, Menu menu)
    {
        Log.i(TAG, GetType().Name + ".refreshSlideMenu()");
        SlideMenu.clear();
        Log.d(TAG, appMenuHistory.ToString());
        if (menu == null)
        {
            makeMenuListFromServer(appMenuHistory.getCurrentMenuKey(), delegate (Menu result)
            {
                MakeMenuList(hasCloseButton, result);
            });
        }
        else
        {
            print(menu.toString());
            MakeMenuList(hasCloseButton, menu);
        }
        Log.d(TAG, GetType().Name + ".refreshSlideMenu() : menu.size()=" + SlideMenu.getMenuSize());
    }

    /// <summary>
    /// Sets the background from the first background item (or clears it), creates missing slide
    /// objects and fills one per item, loading each with a delay of 300 per index from page 0. Then
    /// it starts the current slide's player.
    /// </summary>
    private void MakeMenuList(bool hasCloseButton, Menu menu)
    {
        if (menu != null)
        {
            if (menu.hasBgItems())
            {
                BgItem bg = menu.getBgItems()[0];
                SlideMenu.setBackground(bg.getImage());
            }
            else
            {
                SlideMenu.setBackground(null);
            }
            SlideMenu.HasCloseButton = hasCloseButton;
            if (menu.hasMenuItems())
            {
                List<MenuItem> menuItems = menu.getMenuItems();

                int curPage = 0;
                if (this.SlideMenu.pageCtrl.content.childCount < menuItems.Count)
                {
                    for (int i = this.SlideMenu.pageCtrl.content.childCount; i < menuItems.Count; ++i)
                    {
                        Transform trans = Instantiate(SlideMenuItem).transform;
                        trans.SetParent(this.SlideMenu.pageCtrl.content);
                        trans.localScale = Vector3.one;
                    }
                }
                List<SlideMenuItemObject> items = new List<SlideMenuItemObject>(this.SlideMenu.pageCtrl.content.GetComponentsInChildren<SlideMenuItemObject>(true));
                if (items.Count > 0)
                {
                    for (int i = 0; i < menuItems.Count; ++i)
                    {
                        MenuItem menuItem = menuItems[i];
                        menuItem.Parsing();
                        menuItem.HasCloseButton = hasCloseButton;
                        SlideMenuItemObject item = items[i];
                        item.setMenu(menuItem, true);
                        item.setLoadData(loadDataFull);
                        item.loadFromLoadData(Math.Abs((curPage - i) * 300));
                        Libs.JPointEx pos = this.SlideMenu.nextPosition();
                        this.SlideMenu.add(item, pos);
                    }
                }
                this.SlideMenu.setCurPage(curPage);
            }
            if (SlideMenu.getCurrentMenu() != null)
            {
                SlideMenu.getCurrentMenu().startPlayer();
            }

            // An empty slide set with a close button goes back without offering to quit, since
            // goBack is false.
            if (hasCloseButton && SlideMenu != null && SlideMenu.getMenuSize() == 0)
            {
                goBack(true, false);
            }
        }
    }

    /// <summary>
    /// Reloads the library grid. Search input and course selection pages load nothing here. Search
    /// results use the typed keyword and go back when nothing is found.
    /// </summary>
    private void refreshPopupMainMenu()
    {
        Log.i(TAG, GetType().Name + ".refreshPopupMenu()");
        if (null != PopupMainMenu)
        {
            PopupMainMenu.clear();
        }
        Log.d(TAG, appMenuHistory.ToString());
        if (!MenuType.SEARCH_INPUT.Equals(appMenuHistory.getCurrentMenuType())
                && !MenuType.COURSE_SELECT.Equals(appMenuHistory.getCurrentMenuType()))
        {
            if (MenuType.SEARCH_RESULT.Equals(appMenuHistory.getCurrentMenuType()))
            {
                makeMenuListFromSearch(searchKwd.textComponent.text, delegate (Menu menu)
                {
                    if (menu == null)
                    {
                        goBack();
                        return;
                    }
                    refreshPopupMainMenu(menu);
                });
            }
            else
            {
                makeMenuListFromServer(appMenuHistory.getCurrentMenuKey(), delegate (Menu menu)
                {
                    refreshPopupMainMenu(menu);
                    AppMenu current = appMenuHistory.getCurrentMenu();
                    // The no-vocabulary panel shows only when the TOEIC menu comes back with no
                    // items.
                    NoVoca.SetActive(menu != null && !menu.hasMenuItems() && current != null && ScreenSubMode.TOEIC.getIDX().Equals(current.getKey()));
                });
            }
        }
    }

    /// <summary>
    /// Refills the grid, then picks the page. If the previously shown item is still listed, its
    /// page is index / slots per page (item 7 with 3 slots is page 2), and the item is swapped for
    /// its freshly parsed copy. Books after a series search always start at page 0.
    /// </summary>
    private void refreshPopupMainMenu(Menu menu)
    {
        if (menu != null)
        {
            refreshMainMenuInternal(PopupMainMenu, menu, true, false);
        }
        AppMenu current = appMenuHistory.getCurrentMenu();
        if (current != null && null != PopupMainMenu)
        {
            int showPage = -1;
            if (showingMenuItem != null)
            {
                string key = showingMenuItem.getMenuKeyString();
                int idx = PopupMainMenu.MenuList.FindIndex(menuItem => menuItem.getMenuKeyString() == key);
                if (idx != -1)
                {
                    PopupMainMenu.MenuList[idx].Parsing();
                    showingMenuItem = PopupMainMenu.MenuList[idx];
                    showPage = idx / PopupMainMenu.pageCtrl.ContentItem.childCount;
                }
            }
            PopupMainMenu.setCurPage(screenMode.Equals(ScreenMode.SEARCH_BOOK_AFTER_SERIES) ? 0 : (showPage >= 0 ? showPage : current.getPage()));
        }
        load(PopupMainMenu);
    }

    /// <summary>
    /// Starts image loading only for objects whose page number is -1, 0 or 1.
    /// </summary>
    private void load(MainMenu mainMenu)
    {
        for (int i = 0; i < mainMenu.size(); ++i)
        {
            MainMenuItemObject obj = mainMenu.get(i);
            int pageNo = obj.getPageNum();
            if (pageNo == 0 || pageNo == 1 || pageNo == -1)
            {
                obj.loadFromData(0);
            }
        }
    }

    /// <summary>
    /// Shared by every login provider button; the chosen provider is already stored in GoogleLogin.
    /// </summary>
    public void goLoginGoogle()
    {
        ResManager.Instance.PlaySound(1);
        Screenton<ScreenLoginPurchase>.Instance.StartSubMenu = ScreenLoginPurchase.SubMenu.LOGIN_NOTICE;
        screenContainer.changeScreen(Screenton<ScreenLoginPurchase>.Instance, "pushButton()");
    }

    public GameObject Batang;
    public MainMenu BatangMainMenu;
    public GameObject Popup;
    public GameObject NoVoca;
    public Text[] PopupLabel;
    public MainMenu PopupMainMenu = null;
    public GameObject DynamicMenu;
    public GameObject LittleBoxD;
    public GameObject DynamicMenuLeft;
    public GameObject DynamicMenuRight;
    public void OnDynamicMenuLeft()
    {
    }
    public void OnDynamicMenuRight()
    {
    }
    /// <summary>
    /// The button's name is the menu key. A MAINMENUS entry fetches a sub-menu and lays it out as
    /// little boxes; the TOEIC id opens the TOEIC mode; any other name becomes a course mode with
    /// that id.
    /// </summary>
    public void OnDynamicMenu(GameObject button)
    {
        Log.i("main", string.Format("btn dynamic {0}", button));
        if (dynamicMenu == null)
            return;
        ResManager.Instance.PlaySound(1);
        int idx = dynamicMenu.menuItems.FindIndex(menu => menu.key.ToString().Equals(button.name));
        if (idx != -1 && dynamicMenu.menuItems[idx].type.equals(MenuType.MAINMENUS))
        {
            NewRequest newRequest = new NewRequest(new M02Header(button.name, M02Header.SearchType.None));
            AppComm.getResponse(newRequest, delegate (NewHeader header)
            {
                if (MenuParser.isSucc(header.ServiceError.code))
                {
                    if (header is M02Header)
                    {
                        MenuD menu = MenuParser.parseMenuD((header as M02Header).BodyString());
                        int i = 0;
                        for (; i < menu.menuItems.Count; i++)
                        {
                            GameObject go = i < LittleBoxMenuD.transform.childCount ? LittleBoxMenuD.transform.GetChild(i).gameObject
                                : Instantiate(LittleBoxD, LittleBoxMenuD.transform, false);
                            if (go != null)
                            {
                                go.name = menu.menuItems[i].key;
                                go.SetActive(true);
                                // Converts from top-left coordinates in a 1280×720 layout to
                                // centred local ones: an item at (700, 100) lands at (60, 260).
                                go.transform.localPosition = new Vector3(menu.menuItems[i].x - 640, 360 - menu.menuItems[i].y, 0);
                                go.GetComponent<RawebImage>().SetSprite(menu.menuItems[i].image, null);
                            }
                        }
                        // Boxes left from a longer earlier menu are hidden rather than destroyed.
                        for ( ; i < LittleBoxMenuD.transform.childCount; i++)
                        {
                            LittleBoxMenuD.transform.GetChild(i).gameObject.SetActive(false);
                        }
                        LittleBoxMenuD.SetActive(true);
                    }
                }
            });
        }
        else if (ScreenSubMode.TOEIC.getIDX().Equals(button.name))
            goCourseMode(ScreenSubMode.TOEIC);
        else
            goCourseMode(new ScreenSubMode(button.name));
    }

    /// <summary>
    /// Arrows appear only with more than one page. On page 2 of 3, left shows and right hides.
    /// </summary>
    public void SetDynamicMenuArrow(int currPage)
    {
        int pagecnt = dynamicMenu == null ? 0 : dynamicMenu.pagecnt;
        DynamicMenuLeft.SetActive(pagecnt > 1 && currPage > 0);
        DynamicMenuRight.SetActive(pagecnt > 1 && currPage + 1 < pagecnt);
    }

    /// <summary>
    /// Fills one course page with its subtitles and menu buttons. Child 0 of each group is the
    /// template cloned when more are needed, so a group without children is skipped. Positions use
    /// the same 1280×720 conversion as OnDynamicMenu, and text is cleared because the images carry
    /// the labels.
    /// </summary>
    private void SetDynamicMenu(RectTransform page, int objIndex, int realIndex)
    {
        if (dynamicMenu != null)
        {
            if (realIndex >= 0 && realIndex < dynamicMenu.pagecnt)
            {
                var subtitles = dynamicMenu.subtitles.FindAll(menuitem => menuitem.page == realIndex);
                var menus = dynamicMenu.menuItems.FindAll(menuitem => menuitem.page == realIndex);
                int i;
                Transform subtitleTrans = page.Find("Subtitles");
                if (subtitleTrans != null && subtitleTrans.childCount > 0)
                {
                    for (i = 0; i < subtitles.Count; i++)
                    {
                        GameObject go = null;
                        if (i < subtitleTrans.childCount)
                        {
                            go = subtitleTrans.GetChild(i).gameObject;
                        }
                        else
                        {
                            go = Instantiate(subtitleTrans.GetChild(0).gameObject, subtitleTrans, false);
                        }
                        if (go != null)
                        {
                            go.SetActive(true);
                            go.GetComponent<RectTransform>().localPosition = new Vector3(subtitles[i].x - 640, 360 - subtitles[i].y, 0);
                            go.GetComponent<RawebImage>().SetSprite(subtitles[i].image, null);
                            go.GetComponentInChildren<Text>().text = "";
                        }
                    }
                    for (; i < subtitleTrans.childCount; i++)
                    {
                        subtitleTrans.GetChild(i).gameObject.SetActive(false);
                    }
                }
                Transform menuTrans = page.Find("Menus");
                if (menuTrans != null && menuTrans.childCount > 0)
                {
                    for (i = 0; i < menus.Count; i++)
                    {
                        GameObject go = null;
                        if (i < menuTrans.childCount)
                        {
                            go = menuTrans.GetChild(i).gameObject;
                        }
                        else
                        {
                            go = Instantiate(menuTrans.GetChild(0).gameObject, menuTrans, false);
                        }
                        if (go != null)
                        {
                            go.name = menus[i].key;
                            go.SetActive(true);
                            go.GetComponent<RectTransform>().localPosition = new Vector3(menus[i].x - 640, 360 - menus[i].y, 0);
                            go.GetComponent<RawebImage>().SetSprite(menus[i].image, null);
                            go.GetComponentInChildren<Text>().text = "";
                        }
                    }
                    for (; i < menuTrans.childCount; i++)
                    {
                        menuTrans.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            page.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With no library menu the pager is reset empty; otherwise the announce line shows the menu
    /// comment and the pager gets one page per menu page.
    /// </summary>
    private void MakeDynamicMenu(int page = 0)
    {
        if (dynamicMenu == null)
        {
            CoursePage.Init();
            return;
        }
        Announce.text = string.IsNullOrEmpty(dynamicMenu.comment) ? "" : dynamicMenu.comment;
        CoursePage.Init(dynamicMenu.pagecnt);
    }

    /// <summary>
    /// Passes the click to the shelf first. The menu button loads the library layout, and only
    /// after it arrives moves to course selection, so the pages exist when that screen draws.
    /// </summary>
    public void PushButton_batang(GameObject pushObject)
    {
        BatangMainMenu.pushButtons(pushObject);

        if (Util.CheckEqualObject(Btn_menu, pushObject))
        {
            ResManager.Instance.PlaySound(1);
            AppComm.getLibraryMenu(delegate (MenuD menuD)
            {
                dynamicMenu = menuD;
                dynamicPage = 0;
                MakeDynamicMenu(0);
                goMenu(new AppMenu(MenuType.COURSE_SELECT), selectedMenuItemIdx);
            }, -1);
        }
    }

    /// <summary>
    /// Ignores empty or blank input; onSearchInput then normalises the spaces.
    /// </summary>
    public void OnSearchInput()
    {
        if (searchKwd.text != null
                && !(searchKwd.text.Trim()).Equals(""))
        {
            onSearchInput(searchKwd.text);
        }
    }

    /// <summary>
    /// Opens the current book's series as a main-menu page. goSeries is set first because goMenu's
    /// resetBookMode and DoGame_popup read it.
    /// </summary>
    public void OnSeries()
    {
        if (resultPartList!=null && resultPartList.getResultHeader()!=null)
            if (resultPartList.getResultHeader().getSeriesIdx() != null)
            {
                int seriesidx = (int)resultPartList.getResultHeader().getSeriesIdx();
                goSeries = true;
                goMenu(new AppMenu(new MenuItem(MenuType.MAINMENU, new MenuKey(seriesidx.ToString()))), 0);
            }
    }

    /// <summary>
    /// The two toggles write the same flag: series on means series search, book on means book
    /// search.
    /// </summary>
    public void OnSearchSeries(bool on)
    {
        searchBySeries = on;
    }

    public void OnSearchBook(bool on)
    {
        searchBySeries = !on;
    }

    /// <summary>
    /// Magnifier click; reads the displayed text of the field and ignores blank keywords.
    /// </summary>
    public void PushButton_search_input(GameObject pushObject)
    {
        if (Util.CheckEqualObject(Btn_magnify, pushObject))
        {
            Log.i("main", "btnMagnify clicked");
            ResManager.Instance.PlaySound(1);
            if (searchKwd.textComponent.text != null
                    && !(searchKwd.textComponent.text.Trim()).Equals(""))
            {
                onSearchInput(searchKwd.textComponent.text);
            }
            return;
        }
    }

    /// <summary>
    /// Matched by substring in this order, and the first match wins. The "elementary" button opens
    /// the little-box panel instead of a course, and "Subtitle_books" needs an exact name and opens
    /// a web page.
    /// </summary>
    public void PushButton_course_select(GameObject pushObject)
    {
        if (pushObject.name.Contains("extensive"))
        {
            Log.i("main", "//btn2_extensive clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.EXTENSIVE_READING);
        }
        else if (pushObject.name.Contains("intensive"))
        {
            Log.i("main", "//btn2_intensive clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.INTENSIVE_READING);
        }
        else if (pushObject.name.Contains("arlevel"))
        {
            Log.i("main", "//btn2_arlevel clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.ARLEVEL);
        }
        else if (pushObject.name.Contains("special"))
        {
            Log.i("main", "//btn2_special clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.SPECIAL_VOCABULARY);
        }
        else if (pushObject.name.Contains("ort"))
        {
            Log.i("main", "//btn2_ort clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.OXFORD_READING_TREE);
        }
        else if (pushObject.name.Contains("alphabet"))
        {
            Log.i("main", "//btn2_alphabet clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.ALPHABET);
        }
        else if (pushObject.name.Contains("elementary"))
        {
            Log.i("main", "//btn2_elementary clicked");
            ResManager.Instance.PlaySound(1);
            LittleBoxMenu.SetActive(true);
        }
        else if (pushObject.name.Contains("middle"))
        {
            Log.i("main", "//btn2_middle clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.ELEMENTARY_MIDDLE);
        }
        else if (pushObject.name.Contains("high"))
        {
            Log.i("main", "//btn2_high clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.HIGH);
        }
        else if (pushObject.name.Contains("toeic"))
        {
            Log.i("main", "//btn2_toeic clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.TOEIC);
        }
        else if (pushObject.name.Contains("mothergoods"))
        {
            Log.i("main", "//btn2_mothergoods clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.MOTHER_GOODS);
        }
        else if (pushObject.name.Contains("korsongs"))
        {
            Log.i("main", "//btn2_korsongs clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.KOR_SONGS);
        }
        else if (pushObject.name.Contains("sight_word"))
        {
            Log.i("main", "//btn2_sight_word clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.SIGHT_WORD);
        }
        else if (pushObject.name.Contains("fairy_tale"))
        {
            Log.i("main", "//btn2_fairy_tale clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.FAIRY_TALE);
        }
        else if (pushObject.name.Contains("dvd"))
        {
            Log.i("main", "//btn2_dvd clicked");
            ResManager.Instance.PlaySound(1);
            goCourseMode(ScreenSubMode.DVD);
        }
        else if (pushObject.name.Equals("Subtitle_books"))
        {
            Log.i("main", "link_dochi clicked");
            ResManager.Instance.PlaySound(1);
            gotoWebapp("https://community.example/bookclub");
        }
    }

    /// <summary>
    /// Sends the click to the handler for the current history state. The search and logo checks
    /// after the chain run for every state.
    /// </summary>
    public override void PushButton(GameObject pushObject)
    {
        if (appMenuHistory.isBatang())
        {
            PushButton_batang(pushObject);
        }
        else if (MenuType.SEARCH_INPUT.Equals(appMenuHistory.getCurrentMenuType()))
        {
            PushButton_search_input(pushObject);
        }
        else if (MenuType.COURSE_SELECT.Equals(appMenuHistory.getCurrentMenuType()))
        {
            PushButton_course_select(pushObject);
        }
        else if (MenuType.MAINMENU_SAVED.Equals(appMenuHistory.getFirstMenuType())
                     || MenuType.MAINMENU_SAVED.Equals(appMenuHistory.getCurrentMenuType())
                     || MenuType.MAINMENU.Equals(appMenuHistory.getCurrentMenuType())
                     || MenuType.WORDGROUPS.Equals(appMenuHistory.getCurrentMenuType())
                     || MenuType.SEARCH_RESULT.Equals(appMenuHistory.getCurrentMenuType()))
        {
            // While the word-list overlay is open, close goes back (which closes the overlay),
            // choice adds a book not yet owned to home, and direct opens it. Either of the last
            // two closes the overlay on success.
            if (showPopupWordlist)
            {
                if (Util.CheckEqualObject(Btn_close2, pushObject))
                {
                    goBack();
                }
                if (!hasThisBook && Util.CheckEqualObject(Btn_choice, pushObject) && showingMenuItem != null)
                {
                    ResManager.Instance.PlaySound(1);
                    if (processBtnChoiceOrDirect(showingMenuItem, true))
                    {
                        closePopupWordList();
                        showToast("첫화면에 꺼내어졌습니다.\r\n(" + showingMenuItem.getTitle() + ")", false);
                    }
                }
                if ((Util.CheckEqualObject(Btn_direct, pushObject) || Util.CheckEqualObject(Btn_direct2, pushObject)) && showingMenuItem != null)
                {
                    ResManager.Instance.PlaySound(1);
                    if (processBtnChoiceOrDirect(showingMenuItem, false))
                    {
                        closePopupWordList();
                    }
                }
            }
            else
            {
                PopupMainMenu.isMoving();
            }
            // The grid also gets every click, whether or not the overlay was open.
            PopupMainMenu.pushButtons(pushObject);
        }
        else if (MenuType.SLIDESET.Equals(appMenuHistory.getCurrentMenuType()) || MenuType.WORDLIST.Equals(appMenuHistory.getCurrentMenuType()))
        {
            SlideMenu.PushButton(pushObject);
        }
        else if (MenuType.FOLDER.Equals(appMenuHistory.getCurrentMenuType()))
        {
            if (!isManageBook)
                ListMenu.processEvents(pushObject);
        }
        else if (MenuType.PARTLIST.Equals(appMenuHistory.getCurrentMenuType()))
        {
            // On a book's part list, choice adds the book to home and returns. Cancel asks for
            // confirmation, then removes the book from the local database or from the server, and
            // goes back when done.
            if (!hasThisBook && Util.CheckEqualObject(Btn_choice2, pushObject) && showingMenuItem != null)
            {
                ResManager.Instance.PlaySound(1);
                if (processBtnChoiceOrDirect(showingMenuItem, true))
                {
                    closePopupWordList();
                    showToast("첫화면에 꺼내어졌습니다.\r\n(" + showingMenuItem.getTitle() + ")", false);
                    goBack();
                }
            }
            if (hasThisBook && Util.CheckEqualObject(Btn_cancel, pushObject))
            {
                Scenegleton<NativePlugin>.Instance.YesNo("넣어두기", "넣어두기를 하면 첫화면에서 선택한 책이 사라집니다.\r\n넣어두시겠습니까?",
                    Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                    {
                        if (appMenuHistory.getCurrentMenu() != null)
                        {
                            int key = StringUtils.parseInt(appMenuHistory.getCurrentMenu().getKey(), 0);
                            // Keys that are not positive numbers are ignored.
                            if (key > 0)
                            {
                                if (loadResultMyCourse() == FirstDataFrom.LOCAL_DATABASE)
                                {
                                    ((ActivityMain)Singleton<JContext>.Instance.activity).mDbOpenHelper.deleteRecord(key);
                                    goBack();
                                }
                                else { 
                                    try
                                    {
                                        AppComm.getResultCourseRemove(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), GameData.getMember() + "", key,
                                            delegate (ResultCourseRemove result)
                                            {
                                                goBack();
                                            });
                                    }
                                    catch (IOException ex)
                                    {
                                        Log.e(TAG, ex.Message);
                                    }
                                }
                            }
                        }
                    }, null);
            }
            // Each buy or community button works only when the header carries the matching URL.
            // The confirmation callbacks check resultPartList again because it can change before
            // the user answers.
            if (resultPartList != null && resultPartList.getResultHeader() != null)
            { 
                if (resultPartList.getResultHeader().getMapurl() != null && Util.CheckEqualObject(Btn_buybook, pushObject))
                {
                    Scenegleton<NativePlugin>.Instance.YesNo(
                                    "책 구매하기", "책 구매하는 페이지로 이동하시겠습니까?",
                                    Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                                    {
                                        if (resultPartList != null && resultPartList.getResultHeader() != null)
                                        {
                                            ResManager.Instance.PlaySound(1);
                                            gotoWebapp(resultPartList.getResultHeader().getMapurl());
                                            EasyTrackerUtils.send("책구매하기", resultPartList.getResultHeader().getMapurl());
                                        }
                                    }, null);
                }
                if (resultPartList.getResultHeader().getMapurlBuy() != null && Util.CheckEqualObject(Btn_buy, pushObject))
                {
                    Scenegleton<NativePlugin>.Instance.YesNo(
                                    "구매하기", "구매하는 페이지로 이동하시겠습니까?",
                                    Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                                    {
                                        if (resultPartList != null && resultPartList.getResultHeader() != null)
                                        {
                                            ResManager.Instance.PlaySound(1);
                                            gotoWebapp(resultPartList.getResultHeader().getMapurlBuy());
                                            EasyTrackerUtils.send("구매하기", resultPartList.getResultHeader().getMapurlBuy());
                                        }
                                    }, null);
                }
                if (resultPartList.getResultHeader().getMapurlDochi() != null && Util.CheckEqualObject(Btn_dochi, pushObject))
                {
                    Scenegleton<NativePlugin>.Instance.YesNo(
                                    "커뮤니티카페로 이동하기", "커뮤니티카페로 이동하시겠습니까?",
                                    Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                                    {
                                        if (resultPartList != null && resultPartList.getResultHeader() != null)
                                        {
                                            ResManager.Instance.PlaySound(1);
                                            gotoWebapp("https://community.example/bookclub");
                                        }
                                    }, null);
                }
            }
            if (!isManageBook)
                ListMenu.processEvents(pushObject);
        }
        else
        {
            Scenegleton<NativePlugin>.Instance.Toast("[에러]이벤트를 처리할 수 없습니다. 시스템 관리자에게 문의하세요.", false);
        }

        // The search button and search icon open search input from any state, keeping the home
        // page number.
        if (Util.CheckEqualObject(Btn_search, pushObject) || Util.CheckEqualObject(SearchIcon, pushObject))
        {
            ResManager.Instance.PlaySound(1);
            goMenu(new AppMenu(MenuType.SEARCH_INPUT), BatangMainMenu.getCurPage());
            EasyTrackerUtils.send("코스검색", "_SELECT");
        }

        // The logo jumps to home only when home is not already showing.
        if (Util.CheckEqualObject(Logo, pushObject) && (!appMenuHistory.isBatang()))
        {
            processLogo();
        }
    }

    /// <summary>
    /// Adding stores the book as a local course record and shows the home shelf from page 0.
    /// Otherwise it opens the book's part list at the grid's current page and shows its cover on
    /// the detail screen.
    /// </summary>
    private void addBook(MenuItem showingMenuItem, bool isAdddingBook)
    {
        if (isAdddingBook)
        {
            int key = StringUtils.parseInt(showingMenuItem.getMenuKeyString(), 0);
            ((ActivityMain)Singleton<JContext>.Instance.activity).mDbOpenHelper.insertRecord(MenuType.PARTLIST, key, showingMenuItem.getTitle(), showingMenuItem.getImageForXml());
            BatangMainMenu.setCurPage(0);
        }
        else
        {
            int key = StringUtils.parseInt(showingMenuItem.getMenuKeyString(), 0);
            MenuItem newMenuItem = new MenuItem(MenuType.PARTLIST, new MenuKey(key), showingMenuItem.getTitle(), null, showingMenuItem.getImageForXml());
            Screenton<ScreenMain>.Instance.goMenu(new AppMenu(newMenuItem), PopupMainMenu.pageCtrl.curPage);
            setSelectedMenu(showingMenuItemObj);
        }
    }

    private void goLibrary()
    {
        showPopupMainMenu();
        PopupMainMenu.setCurPage(0);
    }

    /// <summary>
    /// Stores the mode and its sprites. An id-less mode opens the library at page 0; otherwise the
    /// mode's id opens as a main-menu page named after the mode.
    /// </summary>
    private void goCourseMode(ScreenSubMode screenSubMode)
    {
        this.screenSubMode = screenSubMode;
        dynamicSprites = getDynamicSprite();
        if (screenSubMode == null || screenSubMode.getIDX() == null)
        {
            goLibrary();
            return;
        }
        goMenu(new AppMenu(new MenuItem(MenuType.MAINMENU, new MenuKey(screenSubMode.getIDX()), screenSubMode.name())), 0);
    }

    /// <summary>
    /// Ignored while the word-list overlay is open; otherwise plays the click sound, goes home and
    /// reports true.
    /// </summary>
    public bool processLogo()
    {
        if (showPopupWordlist)
        {
            return false;
        }
        ResManager.Instance.PlaySound(1);
        goTop();
        return true;
    }

    public override void DoGame()
    {
        StringUtils.Adjustring("&'\"<>&가&나<다>라\"마'바");
        // NEEDED or NEEDED_AFTER_BACK triggers the refresh, which sets DONE; on the frame after,
        // DONE becomes NONE.
        if (refreshStatus == RefreshStatus.NEEDED || refreshStatus == RefreshStatus.NEEDED_AFTER_BACK)
        {
            refresh(false);
        }
        else if (refreshStatus == RefreshStatus.DONE)
        {
            refreshStatus = RefreshStatus.NONE;
        }
        AppMenu current = appMenuHistory.getCurrentMenu();
        MenuType currentMenuType = current != null ? current.getMenuType() : null;
        // Chooses the frame handler by the current menu type. Slide pages switch state only once
        // the first slide shows text, a title, a title background or a loaded background.
        if (appMenuHistory.isBatang())
        {
            DoGame_batang(current);
        }
        else if (current != null)
        {
            if (MenuType.MAINMENU_SAVED.Equals(currentMenuType)
                || MenuType.MAINMENU.Equals(currentMenuType)
                || MenuType.WORDGROUPS.Equals(currentMenuType)
                || MenuType.SEARCH_RESULT.Equals(currentMenuType))
            {
                DoGame_popup(current);
            }
            else if (MenuType.FOLDER.Equals(currentMenuType)
                || MenuType.PARTLIST.Equals(currentMenuType)
                || MenuType.WORDGROUP.Equals(currentMenuType))
            {
                DoGame_sub(current);
            }
            else if (MenuType.SEARCH_INPUT.Equals(currentMenuType))
            {
                DoGame_search_input(current);
            }
            else if (MenuType.COURSE_SELECT.Equals(currentMenuType))
            {
                DoGame_course_select(current);
            }
            else if (MenuType.SLIDESET.Equals(currentMenuType) || MenuType.WORDLIST.Equals(currentMenuType))
            {
                if (SlideMenu.pageCtrl.content.childCount > 0)
                {
                    SlideMenuItemObject firstItem = SlideMenu.pageCtrl.content.GetChild(0).GetComponentInChildren<SlideMenuItemObject>();
                    if (firstItem.TextImage.gameObject.activeSelf || firstItem.Title.gameObject.activeSelf || firstItem.TitleBG.gameObject.activeSelf || firstItem.BG.Loaded)
                    {
                        DoGame_slide();
                    }
                }
            }
        }
        drawTopLine(currentMenuType);
        // The dimmed backdrop and title follow the overlay flag every frame. A one-line title uses
        // one label line; otherwise the first two lines are joined.
        if (showPopupWordlist)
        {
            Util.DrawObject(Trans_bg50, true);
            if (wordListTitle != null)
            {
                if (wordListTitle.Count == 1)
                {
                    WordListTitle.text = wordListTitle[0];
                }
                else
                {
                    WordListTitle.text = wordListTitle[0] + "\n" + wordListTitle[1];
                }
            }
            // Manage mode shows the goal button in place of the direct-open button.
            Util.DrawObject(Btn_direct2, !isManageBook);
            Util.DrawObject(Btn_goal2, isManageBook);
            Util.DrawObject(Btn_choice, false);
            Util.DrawObject(Btn_direct, false);
        }
        else
        {
            Util.DrawObject(Trans_bg50, false);
        }
        drawNotice();
        base.DoGame();
    }

    private void DoGameCommon()
    {
        Main_bg.SetActive(true);
    }

    /// <summary>
    /// Except on slides, app text, word lists and home, the top line shows the library comment
    /// first, then the mode's announce text, and otherwise the default announce. Home shows the
    /// login name; the logo is drawn in every case.
    /// </summary>
    private void drawTopLine(MenuType currentMenuType)
    {
        if (!MenuType.SLIDESET.Equals(currentMenuType) && !MenuType.APPTEXT.Equals(currentMenuType) && !MenuType.WORDLIST.Equals(currentMenuType) && !appMenuHistory.isBatang())
        {
            drawLineAnnounce(dynamicMenu != null && !string.IsNullOrEmpty(dynamicMenu.comment) ? dynamicMenu.comment
                : (lineAnnounceText != null ? lineAnnounceText : LineAnnounce.SEARCH_OPEN.ToString()));
        }
        if (appMenuHistory.isBatang())
        {
            drawLoginName();
        }
        drawLogo(currentMenuType);
    }

    private void drawLogo(MenuType currentMenuType)
    {
    }

    /// <summary>
    /// A logged-in user sees their nickname and numbered icon with the profile area; otherwise the
    /// login button shows. Both version labels are refreshed either way.
    /// </summary>
    private void drawLoginName()
    {
        if (GameMain.glogin != null && GLogin.isLogined())
        {
            Profile.text = Scenegleton<ProfileDialog>.Instance.MyNickTen;
            Profile.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = Scenegleton<ProfileDialog>.Instance.GetStudentIconWithNumber(Scenegleton<ProfileDialog>.Instance.MyIcon);
            SettingButton(true);
        }
        else
        {
            SettingButton(false);
        }
        Version.text = AccountVersion.text = AppFunc.getVersionName();
    }

    /// <summary>
    /// Shows either the login button or the profile area, never both.
    /// </summary>
    private void SettingButton(bool login = true)
    {
        Btn_setting_login.SetActive(!login);
        Profile.transform.parent.gameObject.SetActive(login);
    }

    /// <summary>
    /// On home, the shelf is drawn each frame. timer is never reset, so the notice slide and the
    /// old-OS warning run only once, on the tenth home frame.
    /// </summary>
    private void DoGame_batang(AppMenu current)
    {
        if (currState != State.Batang)
        {
            currState = State.Batang;
            currDoGame = DoGame_Batang;
        }
        BatangMainMenu.drawSprite();
        if (++timer == 10)
        {
            if (CmsConf.CONIDX_NOTICE_BOOK1.HasValue)
            {
                MenuItem noticeItem = new MenuItem();
                noticeItem.setMenuType(MenuType.SLIDESET);
                noticeItem.setMenuKey(new MenuKey(CmsConf.CONIDX_NOTICE_BOOK1));
                noticeItem.HasCloseButton = true;
                Screenton<ScreenMain>.Instance.goMenu(new AppMenu(noticeItem), BatangMainMenu.pageCtrl.getCurPage());
            }
            if (!ScreenLearnLoading.supportPlay(false) || !GLogin.supportLogin(false))
            {
                string line1 = "안드로이드OS가 오래된버전입니다.";
                string line2 = "혹시 앱이 비정상적으로 종료되시면 안드로이드OS를 업데이트 하시거나 단말기 제조사에 문의하시기 바랍니다.";
                string message = line1 + " " + line2;
                // The warning appears both as a full notice and as a toast, and is sent to the
                // server log; a network failure there only prints the stack trace.
                GameData.setFullNotice("[북스터디에서 알립니다]", line1, line2, true);
                showToast(message, true);
                AddedString added = new AddedString(" ,");
                try
                {
                    AppComm.writeAppLog(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), AppConfig.getDeviceos(), GameData.getMember(), "APPLOG", "WARNING", added.toString(), message);
                }
                catch (IOException ex)
                {
                    print(ex.StackTrace);
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides home. The very first hide only sets batangFirstDeactived and leaves the panel
    /// active. While the main menu is loading, the shelf and labels stay hidden; the bottom bar is
    /// always off on home.
    /// </summary>
    private void DoGame_Batang(bool show = true)
    {
        if (batangFirstDeactived)
        {
            Batang.SetActive(show);
        }
        else if (show)
        {
            Batang.SetActive(true);
        }
        else
        {
            batangFirstDeactived = true;
        }
        if (show)
        {
            if (waitMainMenu)
            {
                BatangMainMenu.gameObject.SetActive(false);
                Label1.gameObject.SetActive(false);
                Label2.gameObject.SetActive(false);
            }
            else
            {
                SetMainMenu();
            }
            BottomBar.SetActive(false);
        }
        else
        {
            Label1.gameObject.SetActive(false);
            Label2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The shelf appears only after at least one main-menu load. An empty shelf shows two labels
    /// that point the user to the search and library menus.
    /// </summary>
    private void SetMainMenu()
    {
        BatangMainMenu.gameObject.SetActive(refreshCnt >= 1);
        if (BatangMainMenu.size() == 0)
        {
            Label1.gameObject.SetActive(true);
            Label1.color = Libs.JColor.BLACK;
            Label1.text = "꺼내놓은 책이 없습니다.";
            Label2.gameObject.SetActive(true);
            Label2.color = Libs.JColor.GRAY;
            Label2.text = "하단의 '책 찾기'와 '라이브러리' 메뉴에서 책을 선택해 주세요.";
        }
        else
        {
            Label1.gameObject.SetActive(false);
            Label2.gameObject.SetActive(false);
        }
    }

    public bool isManageBookMode()
    {
        return isManageBook;
    }

    /// <summary>
    /// Course mode whose id is its title string; getIDX returns that string, which goCourseMode
    /// uses as the menu key.
    /// </summary>
    private class ScreenSubMode : Enum
    {
        public string getIDX()
        {
            return title;
        }
        public ScreenSubMode(string IDX1) : base(IDX1)
        {
        }

        public static readonly ScreenSubMode EXTENSIVE_READING = new ScreenSubMode("602168");
        public static readonly ScreenSubMode ARLEVEL = new ScreenSubMode("602239");
        public static readonly ScreenSubMode INTENSIVE_READING = new ScreenSubMode("602170");
        public static readonly ScreenSubMode SPECIAL_VOCABULARY = new ScreenSubMode("602169");
        public static readonly ScreenSubMode ALPHABET = new ScreenSubMode("606406");

        public static readonly ScreenSubMode LITTE_BOX_1 = new ScreenSubMode("607162");
        public static readonly ScreenSubMode LITTE_BOX_2 = new ScreenSubMode("607581");
        public static readonly ScreenSubMode LITTE_BOX_3 = new ScreenSubMode("607582");
        public static readonly ScreenSubMode LITTE_BOX_4 = new ScreenSubMode("607583");
        public static readonly ScreenSubMode LITTE_BOX_5 = new ScreenSubMode("607584");
        public static readonly ScreenSubMode LITTE_BOX_6 = new ScreenSubMode("607585");
        public static readonly ScreenSubMode LITTE_BOX_7 = new ScreenSubMode("607586");
        public static readonly ScreenSubMode LITTE_BOX_8 = new ScreenSubMode("607587");
        public static readonly ScreenSubMode LITTE_BOX_9 = new ScreenSubMode("607588");
        public static readonly ScreenSubMode ELEMENTARY = new ScreenSubMode("602905");
        public static readonly ScreenSubMode ELEMENTARY_MIDDLE= new ScreenSubMode("608203");
        public static readonly ScreenSubMode HIGH = new ScreenSubMode("608202");
        public static readonly ScreenSubMode TOEIC = new ScreenSubMode("6000");
        public static readonly ScreenSubMode MOTHER_GOODS= new ScreenSubMode("606385");
        public static readonly ScreenSubMode KOR_SONGS= new ScreenSubMode("606386");
        public static readonly ScreenSubMode SIGHT_WORD= new ScreenSubMode("606387");
        public static readonly ScreenSubMode FAIRY_TALE= new ScreenSubMode("606388");
        public static readonly ScreenSubMode DVD= new ScreenSubMode("606389");
        public static readonly ScreenSubMode OXFORD_READING_TREE = new ScreenSubMode("604693");
    }

    private ScreenSubMode screenSubMode = ScreenSubMode.EXTENSIVE_READING;
    private bool searchBySeries = true;

    /// <summary>
    /// String-valued enum whose ToString is the announce sentence; DynamicSprites matches announce1
    /// against these texts to find the breadcrumb location.
    /// </summary>
    private class LineAnnounce : Enum
    {
        private LineAnnounce(string title) : base(title)
        {
        }
        public override string ToString()
        {
            return title;
        }
        public static readonly LineAnnounce SERIES_SELECT = new LineAnnounce("책의 시리즈를 선택한 후 책의 제목을 선택해 주세요.");
        public static readonly LineAnnounce BOOK1_SELECT = new LineAnnounce("책과 시리즈 제목은 ABC 순으로 나열되어 있습니다.");
        public static readonly LineAnnounce ARLEVEL_SELECT = new LineAnnounce("AR레벨을 선택해 주세요.");
        public static readonly LineAnnounce BOOK3_SELECT = new LineAnnounce("책제목은 ABC 순으로 나열되어 있습니다.");
        public static readonly LineAnnounce MY_VOCA = new LineAnnounce("나만의 스크랩");
        public static readonly LineAnnounce LEXXILE_SELECT = new LineAnnounce("Lexile지수를 선택해 주세요.");
        public static readonly LineAnnounce BOOK4_SELECT = new LineAnnounce("책제목은 ABC 순으로 나열되어 있습니다.");
        public static readonly LineAnnounce KWAJUNG_SELECT = new LineAnnounce("과정을 선택해 주세요.");
        public static readonly LineAnnounce HANGMOK_SELECT = new LineAnnounce("항목은 ABC 순으로 나열되어 있습니다.");
        public static readonly LineAnnounce BOOK_SEARCH_SELECT = new LineAnnounce("검색결과는 ABC 순으로 나열되어 있습니다.");
        public static readonly LineAnnounce SEARCH_OPEN = new LineAnnounce("초등,중등,고등,토익 코스가 추가되었습니다.");
    }

    /// <summary>
    /// How a book may be opened; getBookPrice chooses it and both processBtnChoiceOrDirect and
    /// getBookCover act on it.
    /// </summary>
    private enum BookPrice
    {
        ALL_FREE,
        FREE,
        OFF,
        ON,
        NEED_LOGIN
    }
    public Sprite loadingSprite1;
    public Sprite loadingSprite2;
    public Sprite loadingBackground;
    public Sprite loadingBackgroundFull;
    public Sprite errorSprite;
    public Sprite titleBackground;
    private JSprite notFoundImage1280Sprite;
    public Sprite errorImageSprite1;
    public Sprite errorImage1280Sprite1;
    public GameObject Sub_bg;
    public GameObject DynamicSpriteObj;
    public JSprite studyProgress;
    private JButtonObject btn_refresh;
    private JButtonObject btn_clean;
    public GameObject Btn_setting_login;

    public GameObject BottomBar;
    public GameObject Btn_Back;
    public GameObject BottomBoy;
    public GameObject BottomGirl;
    public Text SubTitle;
    public GameObject SearchIcon;

    /// <summary>
    /// Manage mode hides the bar and shows only the manage back button (when deeper than one level)
    /// and the title. Past that early return isManageBook is false, so the back button always
    /// shows. onlyBack hides the bar image and every child but back and the subtitle; otherwise
    /// every child shows except those in hideObjects.
    /// </summary>
    private void SetBottom(bool onlyBack, string subtitle = null, params GameObject[] hideObjects)
    {
        if (isManageBook)
        {
            BottomBar.SetActive(false);
            ManageBackBtn.SetActive(appMenuHistory.depth() > 1);
            ManageTitle.text = subtitle;
            return;
        }

        BottomBar.SetActive(true);
        Btn_Back.SetActive(!isManageBook || appMenuHistory.depth() > 1);
        if (onlyBack)
        {
            BottomBar.GetComponent<UnityEngine.UI.Image>().enabled = false;
            for (int i = 0, cnt = BottomBar.transform.childCount; i < cnt; ++i)
            {
                GameObject childObj = BottomBar.transform.GetChild(i).gameObject;
                if (!childObj.Equals(Btn_Back))
                {
                    if (childObj.Equals(SubTitle.gameObject))
                    {
                        SubTitle.text = string.IsNullOrEmpty(subtitle) ? "" : subtitle;
                    }
                    else
                    {
                        childObj.SetActive(false);
                    }
                }
            }
        }
        else
        {
            BottomBar.GetComponent<UnityEngine.UI.Image>().enabled = true;
            for (int i = 0, cnt = BottomBar.transform.childCount; i < cnt; ++i)
            {
                GameObject childObj = BottomBar.transform.GetChild(i).gameObject;
                if (!childObj.Equals(Btn_Back))
                {
                    if (childObj.Equals(SubTitle.gameObject))
                    {
                        SubTitle.text = string.IsNullOrEmpty(subtitle) ? "" : subtitle;
                    }
                    else
                    {
                        childObj.SetActive(Array.FindIndex(hideObjects, hideObject => childObj.Equals(hideObject)) == -1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws the library grid state. The static isSeries flag tells grid items they list series: on
    /// a MAINMENU page not reached through OnSeries, or on series search results.
    /// </summary>
    private void DoGame_popup(AppMenu current)
    {
        MenuType type = current.getMenuType();
        MainMenuItemObject.isSeries = !goSeries
            && (MenuType.MAINMENU.Equals(type)
                || (MenuType.SEARCH_RESULT.Equals(type)
                    && screenMode == ScreenMode.SEARCH_SERIES_RESULT));
        // An empty location is treated as none, so the breadcrumb becomes plain "라이브러리" rather
        // than ending in " > ".
        string location = dynamicSprites != null && dynamicSprites.location != "" ? dynamicSprites.location : null;
        if (MenuType.MAINMENU.Equals(type))
        {
            SetBottom(false, "라이브러리" + (location == null ? "" : " > " + location + (goSeries ? " > 책" : "")), new GameObject[] { BottomBoy });
        }
        else if (MenuType.WORDGROUPS.Equals(type))
        {
            SetBottom(false, (screenMode == ScreenMode.SEARCH_BOOK_AFTER_SERIES ? "시리즈검색 " + (screenMode == ScreenMode.SEARCH_BOOK_AFTER_SERIES ? searchKwd.text : "") + " > 책"
                : "라이브러리" + (location == null ? "" : " > " + location + "") + " > 책"), new GameObject[] { BottomGirl });
        }
        else if (MenuType.SEARCH_RESULT.Equals(type))
        {
            SetBottom(false, (screenMode == ScreenMode.SEARCH_BOOK_RESULT ? "책" : "시리즈") + "검색 " + searchKwd.text, new GameObject[] { BottomBoy });
        }
        else
        {
            SetBottom(false, "라이브러리" + (location == null ? "" : " > " + location + ""), new GameObject[] { BottomBoy });
        }
        if (currState != State.Popup)
        {
            currState = State.Popup;
            currDoGame = DoGame_Popup;
        }
        // The grid is shown and drawn only when it has items; otherwise it is hidden.
        if (PopupMainMenu.size() > 0)
        {
            if (!PopupMainMenu.gameObject.activeSelf)
            {
                PopupMainMenu.gameObject.SetActive(true);
            }
            PopupMainMenu.drawSprite();
        }
        else
        {
            PopupMainMenu.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows or hides the library panel and picks the top-line text by mode: the category announce,
    /// the book announce, or the search-order announce. Other modes keep the previous text.
    /// </summary>
    private void DoGame_Popup(bool show = true)
    {
        Popup.SetActive(show);
        if (ScreenMode.CATEGORY.Equals(screenMode))
        {
            if (dynamicSprites != null && dynamicSprites.announce1 != null)
                lineAnnounceText = dynamicSprites.announce1;
        }
        else if (ScreenMode.STUDY_BOOK.Equals(screenMode) || ScreenMode.STUDY_BOOK_AFTER_SERIES.Equals(screenMode))
        {
            if (dynamicSprites != null && dynamicSprites.announce2 != null)
                lineAnnounceText = dynamicSprites.announce2;
        }
        else if (ScreenMode.SEARCH_BOOK_RESULT.Equals(screenMode) || ScreenMode.SEARCH_SERIES_RESULT.Equals(screenMode))
        {
            lineAnnounceText = LineAnnounce.BOOK_SEARCH_SELECT.ToString();
        }
    }

    private void DoGame_sub(AppMenu current)
    {
        if (currState != State.Sub)
        {
            currState = State.Sub;
            currDoGame = DoGame_Sub;
        }
    }

    /// <summary>
    /// Shows or hides the book detail screen. On a part list, manage mode or server data shows the
    /// goal button (manage only) and the put-away button (only when logged in). Local data shows
    /// either choice or cancel, depending on whether the book is already owned.
    /// </summary>
    private void DoGame_Sub(bool show = true)
    {
        Sub_bg.SetActive(show);
        Sub_bg.transform.Find("home").gameObject.SetActive(!isManageBook);
        DynamicSpriteObj.SetActive(show);
        Sub_menu.SetActive(show);
        AppMenu menu = appMenuHistory.getCurrentMenu();
        if (show)
        {
            SetBottom(true);

            if (MenuType.PARTLIST.Equals(menu.getMenuType()))
            {
                if (isManageBook || loadResultMyCourse() == FirstDataFrom.SERVER_GOOGLE)
                {
                    Btn_choice2.gameObject.SetActive(false);
                    Btn_cancel.gameObject.SetActive(false);
                    Btn_goal.gameObject.SetActive(isManageBook);
                    Btn_cancel2.gameObject.SetActive(GLogin.isLogined());
                    Btn_series.gameObject.SetActive(false);
                }
                else {
                    Btn_goal.gameObject.SetActive(false);
                    Btn_cancel2.gameObject.SetActive(false);
                    Btn_series.gameObject.SetActive(false);
                    Btn_choice2.gameObject.SetActive(!hasThisBook);
                    Btn_cancel.gameObject.SetActive(hasThisBook);
                }
            }

            // Buy buttons and decorations start hidden; DelayDoGame_Sub lays out the rest once the
            // header has arrived.
            Btn_buybook.gameObject.SetActive(false);
            Btn_buy.gameObject.SetActive(false);
            Btn_dochi.gameObject.SetActive(false);
            Character_line.gameObject.SetActive(false);
            Character_02.gameObject.SetActive(false);
            Character_03.gameObject.SetActive(false);
            Character_04.gameObject.SetActive(false);
            StartCoroutine(DelayDoGame_Sub());
        }
        else
        {
            BottomBar.SetActive(false);
        }

        ListMenu.gameObject.SetActive(show);
    }

    /// <summary>
    /// Waits for a part-list header, then lays out the book details: series, one or two title
    /// lines, course code, word count, AR level, progress bar and decorations.
    /// </summary>
    private System.Collections.IEnumerator DelayDoGame_Sub()
    {
        yield return new WaitUntil(() => resultPartList != null && resultPartList.getResultHeader() != null);
        Btn_buybook.gameObject.SetActive(false);
        Btn_buy.gameObject.SetActive(false);
        Btn_dochi.gameObject.SetActive(false);

        // Shown unless the header explicitly says false; an unknown bookmark value counts as
        // allowed.
        Btn_cancel2.gameObject.SetActive(resultPartList.getResultHeader().canBookMark() != false);
        Btn_series.gameObject.SetActive(resultPartList.getResultHeader().getSeriesIdx() != null);
        if (string.IsNullOrEmpty(resultPartList.getResultHeader().getSeries()))
        {
            Util.DrawObject(Item_series, false);
            Sub_labels[0].text = "";
        }
        else
        {
            string series = resultPartList.getResultHeader().getSeries();
            // A series wider than 440 pixels is split at the middle '-' or space into two lines at
            // heights 148 and 180; a shorter one stays on one line at 168.
            if (Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(series, Sub_labels[0].font, Sub_labels[0].fontSize) > MAX_SERIES_WIDTH)
            {
                int pos = StringUtils.GetMiddlePos(series, new char[] { '-', ' ' });
                Util.SetLocalPositionWithActive(Item_series.rectTransform, 76, 148);
                Util.SetLocalPosition(Sub_labels[0].rectTransform, 180, 148);
                Util.SetLocalPosition(Sub_labels[6].rectTransform, 180, 180);
                Sub_labels[0].color = Sub_labels[6].color = selectedColor;
                Sub_labels[0].text = series.Substring(0, pos);
                Sub_labels[6].text = series.Substring(pos, series.Length - pos);
            }
            else
            {
                Util.SetLocalPositionWithActive(Item_series.rectTransform, 76, 153);
                Util.SetLocalPosition(Sub_labels[0].rectTransform, 180, 168);
                Sub_labels[0].color = selectedColor;
                Sub_labels[0].text = series;
                Sub_labels[6].text = "";
            }
        }

        Util.SetLocalPositionWithActive(Item_title.rectTransform, 76, 206);
        if (resultTitle != null)
        {
            if (resultTitle.Count >= 1)
            {
                Sub_labels[1].gameObject.SetActive(true);
                Sub_labels[1].color = selectedColor;
                Sub_labels[1].text = resultTitle[0];
            }
            else
            {
                Sub_labels[1].gameObject.SetActive(false);
            }
            if (resultTitle.Count >= 2)
            {
                Sub_labels[2].gameObject.SetActive(true);
                Sub_labels[2].color = selectedColor;
                Sub_labels[2].text = resultTitle[1];
            }
            else
            {
                Sub_labels[2].gameObject.SetActive(false);
            }
        }
        // The info row moves down from 262 to 287 when the title takes two lines.
        int height1 = resultTitle != null && resultTitle.Count >= 2 ? 287 : 262;
        int posx1 = 76;
        int posx = posx1;
        if (resultPartList.getResultHeader().getCoursecode() != null)
        {
            Util.SetLocalPositionWithActive(Item_bookno, posx1 + Item_bookno.sizeDelta.x * 0.5f, height1 + Item_bookno.sizeDelta.y * 0.5f);
            Sub_labels[3].color = selectedColor;
            Util.SetLocalPosition(Sub_labels[3].transform, posx1 + 100, height1 + Item_bookno.sizeDelta.y * 0.5f);
            Sub_labels[3].text = resultPartList.getResultHeader().getCoursecode();
        }
        string wordcnt = resultPartList.getResultHeader().getWordcnt() + "";
        Util.SetLocalPositionWithActive(Item_wordcnt, posx + Item_wordcnt.sizeDelta.x * 0.5f, height1 + Item_wordcnt.sizeDelta.y * 0.5f);
        Sub_labels[4].color = selectedColor;
        Util.SetLocalPosition(Sub_labels[4].transform, posx + 100, height1 + Item_wordcnt.sizeDelta.y * 0.5f);
        Sub_labels[4].text = wordcnt;
        if (resultPartList.getResultHeader().getArlevel() != null)
        {
            // The AR badge follows the word count: 120 pixels plus 20 per digit from the row
            // start, so "350" puts it at 76 + 120 + 60 = 256.
            int posx2 = posx + 120 + wordcnt.Length * 20;
            Util.SetLocalPositionWithActive(Item_ar, posx2 + Item_ar.sizeDelta.x * 0.5f, height1 + Item_ar.sizeDelta.y * 0.5f);
            Sub_labels[5].color = selectedColor;
            Util.SetLocalPosition(Sub_labels[5].transform, posx2 + 100, height1 + Item_ar.sizeDelta.y * 0.5f);
            Sub_labels[5].text = ((float)(resultPartList.getResultHeader().getArlevel())).ToString("F1");
        }
        else
        {
            Item_ar.gameObject.SetActive(false);
            Sub_labels[5].text = "";
        }
        // A missing or zero rate hides the progress bar; otherwise the rate percent becomes a 0–1
        // value.
        if (resultPartList.getResultHeader().getRate() == null || (int)resultPartList.getResultHeader().getRate() == 0)
        {
            PartProgress.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            PartProgress.transform.parent.gameObject.SetActive(true);
            PartProgress.value = (int)resultPartList.getResultHeader().getRate() / 100f;
        }
        if (resultPartList.getResultHeader().getMapurl() != null)
        {
            Util.SetLocalPositionWithActive(Character_02, 423f + Character_02.sizeDelta.x * 0.5f, 580f + Character_02.sizeDelta.y * 0.5f);
        }
        else
        {
            Util.SetLocalPositionWithActive(Character_02, 423f + Character_02.sizeDelta.x * 0.5f, 555f + Character_02.sizeDelta.y * 0.5f);
        }
        // Decorations depend on list length: up to 2 rows shows the line and Character_03, exactly
        // 3 shows the line and Character_04, more shows none.
        if (ListMenu.getMenuSize() <= 2)
        {
            Character_04.gameObject.SetActive(false);
            Character_line.gameObject.SetActive(true);
            Character_03.gameObject.SetActive(true);
        }
        else if (ListMenu.getMenuSize() == 3)
        {
            Character_03.gameObject.SetActive(false);
            Character_line.gameObject.SetActive(true);
            Character_04.gameObject.SetActive(true);
        }
        else
        {
            Character_line.gameObject.SetActive(false);
            Character_03.gameObject.SetActive(false);
            Character_04.gameObject.SetActive(false);
        }
    }

    private void DoGame_search_input(AppMenu current)
    {
        if (currState != State.Search)
        {
            currState = State.Search;
            currDoGame = DoGame_Search_Input;
        }
    }
    /// <summary>
    /// The board line grows to the extended height (610) while search input shows and returns to
    /// the normal height (560) when it hides.
    /// </summary>
    private void DoGame_Search_Input(bool show = true)
    {
        Bg_search.SetActive(show);

        Vector2 size = BoardLine.rectTransform.sizeDelta;
        if (show)
        {
            SetBottom(true, "책 찾기");
            size.y = 610;
        }
        else
        {
            BottomBar.SetActive(false);
            size.y = 560;
        }
        BoardLine.rectTransform.sizeDelta = size;
    }

    private void DoGame_course_select(AppMenu current)
    {
        if (currState != State.Course_Select)
        {
            currState = State.Course_Select;
            currDoGame = DoGame_Course_Select;
        }
    }
    public GameObject[] Course_select;
    public PageControl2 CoursePage;
    public GameObject LittleBox;
    public GameObject LittleBoxMenu;
    public GameObject LittleBoxMenuD;
    public GameObject Sub_menu;
    public SizingRawImage Sub_book;
    public RectTransform Character_02;
    public RectTransform Character_03;
    public RectTransform Character_04;
    public RectTransform Character_line;
    public RectTransform Box_body;
    /// <summary>
    /// Showing clears the mode announce and opens the course panel selected by courseSelectIndex.
    /// Hiding closes every course panel, the little box and its dynamic sub-menu.
    /// </summary>
    private void DoGame_Course_Select(bool show = true)
    {

        if (show)
        {
            lineAnnounceText = null;
            SetBottom(false, "라이브러리", new GameObject[] { BottomBoy });
            Course_select[courseSelectIndex].SetActive(show);
            LittleBox.SetActive(true);
        }
        else
        {
            BottomBar.SetActive(false);
            for (int i = 0; i < Course_select.Length; ++i)
            {
                if (Course_select[i].activeSelf)
                {
                    Course_select[i].SetActive(show);
                }
            }
            LittleBox.SetActive(false);
            LittleBoxMenuD.SetActive(false);
        }
    }
    public void OnLittleBox(bool on)
    {
        LittleBoxMenuD.SetActive(on);
    }
    /// <summary>
    /// Numbers 1–9 open the matching little-box mode; any other number does nothing.
    /// </summary>
    public void OnLittleMenu(int num)
    {
        Log.i("main", "//Little clicked" + num);
        ResManager.Instance.PlaySound(1);

        switch (num)
        {
            case 1:
                goCourseMode(ScreenSubMode.LITTE_BOX_1);
                break;
            case 2:
                goCourseMode(ScreenSubMode.LITTE_BOX_2);
                break;
            case 3:
                goCourseMode(ScreenSubMode.LITTE_BOX_3);
                break;
            case 4:
                goCourseMode(ScreenSubMode.LITTE_BOX_4);
                break;
            case 5:
                goCourseMode(ScreenSubMode.LITTE_BOX_5);
                break;
            case 6:
                goCourseMode(ScreenSubMode.LITTE_BOX_6);
                break;
            case 7:
                goCourseMode(ScreenSubMode.LITTE_BOX_7);
                break;
            case 8:
                goCourseMode(ScreenSubMode.LITTE_BOX_8);
                break;
            case 9:
                goCourseMode(ScreenSubMode.LITTE_BOX_9);
                break;
        }
    }
    /// <summary>
    /// The button's name is used directly as the course mode id.
    /// </summary>
    public void OnLittleMenuD(GameObject button)
    {
        ResManager.Instance.PlaySound(1);

        goCourseMode(new ScreenSubMode(button.name));
    }

    private void DoGame_slide()
    {
        if (currState != State.Slide)
        {
            currState = State.Slide;
            currDoGame = DoGame_Slide;
        }
    }

    private void DoGame_Slide(bool show = true)
    {
        SlideMenu.gameObject.SetActive(show);
    }

    void DoGame_debug(AppMenu current)
    {

    }

    /// <summary>
    /// Goes back only when the profile dialog's OnBack returns true; otherwise the dialog has taken
    /// the back press.
    /// </summary>
    public override void onBackPressed()
    {
        Log.i(TAG, GetType().Name + ".onBackPressed()..  menuHistory=" + appMenuHistory);
        if (Scenegleton<ProfileDialog>.Instance.OnBack())
            goBack();
    }

    /// <summary>
    /// Normalises the spaces in the keyword and writes it to the field's displayed text, which
    /// refreshPopupMainMenu reads when the search result page loads.
    /// </summary>
    public void onSearchInput(string searchKwd)
    {
        this.searchKwd.textComponent.text = StringUtils.simplifyBlank(searchKwd);
        if (this.searchKwd.textComponent.text != null)
        {
            goMenu(new AppMenu(MenuType.SEARCH_RESULT), 0);
        }
    }

    /// <summary>
    /// Opens a video by item type: web player, lightbox, the app, or the app full-screen (only this
    /// one plays the click sound). Any other type returns false.
    /// </summary>
    public bool gotoYoutube(MenuItem menuItem)
    {
        MenuType menuType = menuItem.getMenuType();
        if (MenuType.YOUTUBE.Equals(menuType))
        {
            string youtube_video_id = menuItem.getMenuKeyString();
            gotoYoutube1(youtube_video_id, false);
            return true;
        }
        else if (MenuType.YOUTUBE_LIGHTBOX.Equals(menuType))
        {
            gotoYoutube1(menuItem.getMenuKeyString(), true);
            return true;
        }
        else if (MenuType.YOUTUBE_APP.Equals(menuType))
        {
            gotoYoutubeApp1(menuItem.getMenuKeyString(), false);
            return true;
        }
        else if (MenuType.YOUTUBE_APP_FULL.Equals(menuType))
        {
            ResManager.Instance.PlaySound(1);
            gotoYoutubeApp1(menuItem.getMenuKeyString(), true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tells the user the YouTube app was not found, then opens the video's watch page with the
    /// system URL handler.
    /// </summary>
    private void gotoYoutubeWeb(string youtube_video_id)
    {
        showToast("유튜브App을 찾을수 없어서 유튜브 Web페이지로 접속합니다.", true);
        gotoWebapp("https://www.youtube.com/watch?v=" + youtube_video_id);
    }

    private void gotoYoutube1(string youtube_video_id, bool lightboxMode)
    {
        Scenegleton<NativePlugin>.Instance.GotoYoutube(youtube_video_id, lightboxMode);
    }

    private void gotoYoutubeApp1(string youtube_video_id, bool isFull)
    {
        Scenegleton<NativePlugin>.Instance.GotoYoutubeApp(youtube_video_id, isFull);
    }

    /// <summary>
    /// Both web paths hand the URL to Application.OpenURL, which leaves the app for the system
    /// handler.
    /// </summary>
    public void gotoWebapp(string url)
    {
        gotoWebview(url);
    }

    /// <summary>
    /// Stores the video id for the web player, then opens a JavaScript URL that starts playback.
    /// </summary>
    private void gotoYoutube(string youtube_video_id)
    {
        URLStorage.setYoutubeVideoID(youtube_video_id);
        gotoWebview("javascript:playVideo()");
    }

    public void gotoWebview(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// An item that carries a ResultCourse starts learning that course. Otherwise the first part of
    /// the loaded part list starts as a word part under the book title. Returns false only when
    /// neither is available.
    /// </summary>
    public bool gotoCourse(MenuItem menuItem)
    {
        if (menuItem.getObject() != null && menuItem.getObject() is ResultCourse)
        {
            ResultCourse course = menuItem.getObject() as ResultCourse;
            GameData.setLearnInformation(new LearnInformation(menuItem, CourseType.COURSE, course, null, this));
            screenContainer.changeScreen(Screenton<ScreenLearnLoading>.Instance, "pushButton()");
            return true;
        }
        if (resultPartList != null && resultPartList.hasParts())
        {
            ResultPart part = resultPartList.getPart(0);
            string title = resultPartList.getResultHeader().getTitle();
            MenuItem wordpartItem = new MenuItem(MenuType.WORDPART, new MenuKey(part.getIndex()), title, null, "", "", part.getRate(), part.getGrade(), part.getBasicStatus(), part.getRestudy());
            if (gotoWordpart(wordpartItem))
            {
                EasyTrackerUtils.send(title, "코스학습");
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the item's ResultCourse when it has one, else builds one from the item's key, title and
    /// status, then switches to the learning loader.
    /// </summary>
    public bool gotoWordpart(MenuItem menuItem)
    {
        if (menuItem != null)
        {
            ResultCourse course = null;
            if (menuItem.getObject() != null && menuItem.getObject() is ResultCourse)
            {
                course = (ResultCourse)menuItem.getObject();
            }
            else
            {
                course = new ResultCourse(StringUtils.parseInt(menuItem.getMenuKey(), 0), menuItem.getTitle(), menuItem.getBasicStatus(), 1, false, menuItem.getGrade(), menuItem.getRestudy());
            }
            GameData.setLearnInformation(new LearnInformation(menuItem, CourseType.WORDPART, course, null, this));
            screenContainer.changeScreen(Screenton<ScreenLearnLoading>.Instance, "pushButton()");
            return true;
        }
        return false;
    }
    /// <summary>
    /// Starts shadowing for the item with no course object; false for null.
    /// </summary>
    public bool gotoShadowing(MenuItem menuItem)
    {
        if (menuItem != null)
        {
            GameData.setLearnInformation(new LearnInformation(menuItem, CourseType.SHADOWING, null, null, this));
            screenContainer.changeScreen(Screenton<ScreenLearnLoading>.Instance, "pushButton()");
            return true;
        }
        return false;
    }
    /// <summary>
    /// Starts a talk set for the item with no course object; false for null.
    /// </summary>
    public bool gotoTalkset(MenuItem menuItem)
    {
        if (menuItem != null)
        {
            GameData.setLearnInformation(new LearnInformation(menuItem, CourseType.TALKSET, null, null, this));
            screenContainer.changeScreen(Screenton<ScreenLearnLoading>.Instance, "pushButton()");
            return true;
        }
        return false;
    }
    public bool gotoDemo(MenuItem menuItem)
    {
        if (menuItem != null)
        {
            // A server menu item carries no course object; its course is made as
            // makeMenuListFromFile makes one for a menu file's items.
            ResultCourse course = menuItem.getObject() as ResultCourse ?? new ResultCourse(StringUtils.parseInt(menuItem.getMenuKey(), 0), menuItem.getTitle(), menuItem.getEpoint() != null ? menuItem.getEpoint().getValue() : Epoint.DEFAULT.getValue(), 1f, false, menuItem.getGrade(), menuItem.getRestudy());
            GameData.setLearnInformation(new LearnInformation(menuItem, CourseType.NORMAL_DEMO, course, null, this));
            screenContainer.changeScreen(Screenton<ScreenLearnLoading>.Instance, "pushButton()");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the INI course type for the item with no course object; false for null.
    /// </summary>
    public bool gotoIni(MenuItem menuItem)
    {
        if (menuItem != null)
        {
            GameData.setLearnInformation(new LearnInformation(menuItem, CourseType.INI, null, null, this));
            screenContainer.changeScreen(Screenton<ScreenLearnLoading>.Instance, "pushButton()");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds or opens a book according to its price. A key that is not positive, or a free book with
    /// no member id, returns true without doing anything. Paid or login-required books show a
    /// prompt and return false.
    /// </summary>
    private bool processBtnChoiceOrDirect(MenuItem showingMenuItem, bool isAddingBook)
    {
        bool ret = true;
        int key = StringUtils.parseInt(showingMenuItem.getMenuKeyString(), 0);
        if (key > 0)
        {
            BookPrice state = getBookPrice(showingMenuItem);
            switch (state)
            {
                case BookPrice.ALL_FREE:
                case BookPrice.FREE:
                case BookPrice.OFF:
                    Log.i(TAG, "Glogin.isLogined()=" + GLogin.isLogined());
                    Log.i(TAG, "Glogin.getEmail()=" + GLogin.getEmail());
                    Log.i(TAG, "GameMain.resultSaveLogin=" + GameMain.resultSaveLogin);
                    // For a logged-in user adding a book, a book that is not yet a goal is sent as
                    // a new 14-day goal. When the reply arrives the goal is added locally, the
                    // book opens and the screen refreshes; a book that is already a goal just
                    // opens.
                    if (isAddingBook && GLogin.isLogined() && GameMain.resultSaveLogin != null)
                    {
                        if (GameData.getMember() == null)
                        {
                            break;
                        }
                        if (BatangMainMenu.goals != null && BatangMainMenu.goals.FindIndex(goal => goal.bookidx == key) == -1)
                        {
                            L01Header.GoalBook goalBook = new L01Header.GoalBook();
                            goalBook.stuidx = GameData.getMember().Value;
                            goalBook.bookidx = showingMenuItem.getMenuKeyString();
                            goalBook.duration = 14;
                            goalBook.bookpath = showingMenuItem.getImage();
                            List<L01Header.GoalBook> books = new List<L01Header.GoalBook>();
                            books.Add(goalBook);
                            AppComm.getResponse(new NewRequest(new L01Header(books)), delegate (NewHeader res)
                            {
                                if (res is L01Header)
                                {
                                    int? bookidx = null;
                                    try
                                    {
                                        // A book id that is not a number gives a local goal with
                                        // book index 0.
                                        bookidx = Convert.ToInt32(goalBook.bookidx);
                                    }
                                    catch
                                    {
                                    }
                                    BatangMainMenu.goals.Add(new Goal(0, 0, !bookidx.HasValue ? 0 : bookidx.Value, showingMenuItem.getTitle(), goalBook.bookpath, null, DateTime.Now, -1f, 0, 0, 0, Goal.STATUS.ING));
                                    addBook(showingMenuItem, false);
                                    refresh(false);
                                }
                            });
                        }
                        else
                        {
                            addBook(showingMenuItem, false);
                        }
                    }
                    else
                    {
                        addBook(showingMenuItem, isAddingBook);
                    }
                    break;
                case BookPrice.ON:
                    Scenegleton<Dialog2>.Instance.YesNo(
                        "유료 사용자로 전환필요", "유료 사용자만 수강가능합니다. 유료결제 화면으로 이동하시겠습니까?",
                        Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                        {
                            OnMineAndCoupon();
                        }, null);
                    ret = false;
                    break;
                case BookPrice.NEED_LOGIN:
                    Scenegleton<NativePlugin>.Instance.YesNo(
                        "로그인 필요", "유료 사용자 확인을 위해서 로그인이 필요합니다. 로그인 화면으로 이동하시겠습니까?",
                        Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                        {
                            goLoginGoogle();
                        }, null);
                    ret = false;
                    break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns the cover badge for the book's price: none for ALL_FREE, the free or off badge, and
    /// the paid badge both for paid books and for books that need a login.
    /// </summary>
    public string getBookCover(MenuItem item)
    {
        BookPrice state = getBookPrice(item);
        switch (state)
        {
            case BookPrice.ALL_FREE:
                return null;
            case BookPrice.FREE:
                return AppConfig.BOOK_PRICE_FREE;
            case BookPrice.OFF:
                return AppConfig.BOOK_PRICE_OFF;
            case BookPrice.ON:
            case BookPrice.NEED_LOGIN:
                return AppConfig.BOOK_PRICE_ON;
        }
        return null;
    }

    /// <summary>
    /// A free item is FREE without any login check. A logged-in user gets OFF when the price text
    /// starts with '-' and ON otherwise; anyone else gets NEED_LOGIN. getBookPrice itself never
    /// returns ALL_FREE.
    /// </summary>
    private BookPrice getBookPrice(MenuItem item)
    {
        if (item.isFree())
        {
            return BookPrice.FREE;
        }
        if (GLogin.isLogined() && GameMain.resultSaveLogin != null)
        {
            if (item.getPrice().IndexOf('-') == 0)
            {
                return BookPrice.OFF;
            }
            else
            {
                return BookPrice.ON;
            }
        }
        else
        {
            return BookPrice.NEED_LOGIN;
        }
    }

    public void drawLineAnnounce(string text)
    {
        if (text != null)
            Announce.text = text;
    }
    /// <summary>
    /// Hides the previous set's images, then picks a set: search results first, then the course
    /// mode. The AR level mode uses the level images, TOEIC uses the scrap announce (location "나만의
    /// 스크랩"), most other modes share the series layout, and the fallback is the search-result
    /// title.
    /// </summary>
    public DynamicSprites getDynamicSprite()
    {
        if (dynamicSprites != null)
        {
            Util.DrawObject(dynamicSprites.title1, false);
            Util.DrawObject(dynamicSprites.title2, false);
            Util.DrawObject(dynamicSprites.item1, false);
            Util.DrawObject(dynamicSprites.item2, false);
        }
        if (MenuType.SEARCH_RESULT.Equals(appMenuHistory.getCurrentMenuType()))
        {
            return new DynamicSprites(Title_schresult, Title_title, Item_series, Item_title, LineAnnounce.SERIES_SELECT.ToString(), LineAnnounce.BOOK1_SELECT.ToString());
        }
        else if (ScreenSubMode.EXTENSIVE_READING.Equals(screenSubMode))
        {
            return new DynamicSprites(Title_series, Title_title, Item_series, Item_title, LineAnnounce.SERIES_SELECT.ToString(), LineAnnounce.BOOK1_SELECT.ToString());
        }
        else if (ScreenSubMode.ARLEVEL.Equals(screenSubMode))
        {
            return new DynamicSprites(Title_level, Title_title, Item_level, Item_title, LineAnnounce.ARLEVEL_SELECT.ToString(), LineAnnounce.BOOK3_SELECT.ToString());
        }
        else if (ScreenSubMode.TOEIC.Equals(screenSubMode))
        {
            return new DynamicSprites(Title_series, Title_title, Item_series, Item_title, LineAnnounce.MY_VOCA.ToString(), LineAnnounce.BOOK1_SELECT.ToString());
        }
        else if (ScreenSubMode.INTENSIVE_READING.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_1.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_2.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_3.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_4.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_5.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_6.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_7.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_8.Equals(screenSubMode) ||
            ScreenSubMode.LITTE_BOX_9.Equals(screenSubMode) ||
            ScreenSubMode.ELEMENTARY_MIDDLE.Equals(screenSubMode) ||
            ScreenSubMode.HIGH.Equals(screenSubMode) ||
            ScreenSubMode.MOTHER_GOODS.Equals(screenSubMode)||
            ScreenSubMode.KOR_SONGS.Equals(screenSubMode)||
            ScreenSubMode.SIGHT_WORD.Equals(screenSubMode)||
            ScreenSubMode.FAIRY_TALE.Equals(screenSubMode)||
            ScreenSubMode.DVD.Equals(screenSubMode)
            )
        {
            return new DynamicSprites(Title_series, Title_title, Item_series, Item_title, LineAnnounce.SERIES_SELECT.ToString(), LineAnnounce.BOOK1_SELECT.ToString());
        }
        else if (ScreenSubMode.SPECIAL_VOCABULARY.Equals(screenSubMode))
        {
            return new DynamicSprites(Title_series, Title_title, Item_series, Item_title, LineAnnounce.SERIES_SELECT.ToString(), LineAnnounce.BOOK1_SELECT.ToString());
        }
        return new DynamicSprites(Title_schresult, Title_title, Item_series, Item_title, LineAnnounce.SERIES_SELECT.ToString(), LineAnnounce.BOOK1_SELECT.ToString());
    }

    /// <summary>
    /// Shows a copy of the item's cover texture on the detail screen, so later changes to the grid
    /// item's texture do not affect it.
    /// </summary>
    public void setSelectedMenu(MainMenuItemObject menuItemObj)
    {
        Sub_book.texture = Instantiate(menuItemObj.CoverImageObject.texture);
        Sub_book.SetNativeSize();
        ListMenu.setSelectedMenu(menuItemObj, 190f, 480f);
    }

    public void ToggleFullScreen()
    {
        UnityEngine.Screen.fullScreen = !UnityEngine.Screen.fullScreen;
    }

    public void OnOpenShare()
    {
        SharePopupObj.SetActive(true);
    }

    public void OnCloseShare()
    {
        SharePopupObj.SetActive(false);
    }

    /// <summary>
    /// A logged-in user gets the profile popup after alarms are requested; its logout label
    /// reflects device login. Anyone else gets the login popup.
    /// </summary>
    public void OnOpenProfile()
    {
        if (GLogin.isLogined())
        {
            Singleton<GameMain>.Instance.GetAlarm();
            ProfilePopupLogout.text = GLogin.deviceLogin ? "단말기 자동로그인중" : "로그아웃";
            ProfilePopupObj.SetActive(true);
            return;
        }
        LoginPopupObj.SetActive(true);
    }

    public void OnCloseProfile()
    {
        ProfilePopupObj.SetActive(false);
    }

    /// <summary>
    /// Closes the group-login form first if it is open; only a second call closes the login popup.
    /// </summary>
    public void OnCloseLogin()
    {
        if (GroupLoginObj.activeSelf)
        {
            GroupLoginObj.SetActive(false);
            return;
        }
        LoginPopupObj.SetActive(false);
    }

    public void OnCloseGroupLogin()
    {
        GroupLoginObj.SetActive(false);
    }

    public void OnGoogleLogin()
    {
        OnCloseLogin();
        Log.i(TAG, "Login clicked");
        this.GoogleLogin = LoginType.Google;
        goLoginGoogle();
        EasyTrackerUtils.send("로그인", "_SELECT");
    }

    public void OnNaverLogin()
    {
        OnCloseLogin();
        this.GoogleLogin = LoginType.Naver;
        goLoginGoogle();
    }

    public void OnAppleLogin()
    {
        OnCloseLogin();
        this.GoogleLogin = LoginType.Apple;
        goLoginGoogle();
    }

    /// <summary>
    /// Group login reuses the last LoginType value and opens its own id and password form.
    /// </summary>
    public void OnGroupLogin()
    {
        OnCloseLogin();
        this.GoogleLogin = LoginType.Dorlebex;
        GroupLoginObj.SetActive(true);
    }

    /// <summary>
    /// Sends the typed group id and password with the profile nickname and icon; the form is
    /// cleared when the next refresh closes it.
    /// </summary>
    public void OnGroupLoginput()
    {
        Singleton<GameMain>.Instance.groupLoginToServer(GroupID.text, GroupPW.text, Scenegleton<ProfileDialog>.Instance.MyNick, Scenegleton<ProfileDialog>.Instance.MyIcon);
    }

    /// <summary>
    /// Fetches coupons first, then opens the account panel with the login buttons, profile, email
    /// and coupon summaries, and closes the profile popup.
    /// </summary>
    public void OnMineAndCoupon()
    {
        AppComm.getResponse(new NewRequest(new M04Header()), delegate (NewHeader header)
        {
            if (header is M04Header)
            {
                CouponList(header as M04Header);
                AccountObj.SetActive(true);
                BtnGoogleLogin.SetActive(!GLogin.deviceLogin);
                BtnDeviceLogin.SetActive(GLogin.deviceLogin);
                SetProfile();
                AccountID.text = GLogin.getEmail();
                ChargePeriod.text = string.Join("\n", authorities);
                OnCloseProfile();
            }
        });
    }

    private void SetProfile()
    {
        AccountIcon.sprite = Scenegleton<ProfileDialog>.Instance.GetStudentIconWithNumber(Scenegleton<ProfileDialog>.Instance.MyIcon);
        AccountNick.text = Scenegleton<ProfileDialog>.Instance.MyNick;
    }

    /// <summary>
    /// Replaces the stored summaries with one coupon_summary per coupon node; a null node list
    /// leaves none.
    /// </summary>
    public void CouponList(CouponHeader header)
    {
        authorities.Clear();
        if (header.CouponNodeList != null)
        {
            for (int i = 0; i < header.CouponNodeList.Count; i++)
            {
                XmlNode node = header.GetChildNode(header.CouponNodeList, i);
                authorities.Add(header.GetStringValue(node, "coupon_summary"));
            }
        }
    }

    public void OnManageStudy()
    {
        Screenton<ScreenManage>.Instance.StartState = ScreenManage.State.MyStudy;
        screenContainer.changeScreen(Screenton<ScreenManage>.Instance, "OnManageStudy");
        OnCloseProfile();
    }

    public void OnPurchase()
    {
        ResManager.Instance.PlaySound(1);
        GetPurchase();
    }

    private void CannotPurchase()
    {
        Scenegleton<NativePlugin>.Instance.Toast("현재 구매를 진행할 수 없습니다", true);
    }

    /// <summary>
    /// Builds the product list from the product nodes; GoPurchase opens the purchase screen, or
    /// toasts that purchase is unavailable when the list is empty.
    /// </summary>
    private void GetPurchase()
    {
        AppComm.getResponse(new NewRequest(new C00Header()), delegate (NewHeader header)
        {
            if (header is C00Header)
            {
                C00Header cheader = header as C00Header;
                List<ScreenLoginPurchase.Product> products = new List<ScreenLoginPurchase.Product>();
                if (cheader.ProductNodeList != null)
                {
                    for (int i = 0; i < cheader.ProductNodeList.Count; i++)
                    {
                        XmlNode node = cheader.GetChildNode(cheader.ProductNodeList, i);
                        products.Add(new ScreenLoginPurchase.Product(cheader.GetStringValue(node, "prdcode"), cheader.GetStringValue(node, "prdname"), cheader.GetStringValue(node, "prdurl")));
                    }
                }
                GoPurchase(products);
            }
        });
    }

    private void GoPurchase(List<ScreenLoginPurchase.Product> products)
    {
        if (products.Count > 0)
        {
            Screenton<ScreenLoginPurchase>.Instance.SetProduct(products);
            Screenton<ScreenLoginPurchase>.Instance.StartSubMenu = ScreenLoginPurchase.SubMenu.PURCHASE;
            screenContainer.changeScreen(Screenton<ScreenLoginPurchase>.Instance, "pushButton()");
            OnCloseProfile();
            return;
        }
        CannotPurchase();
    }

    public void OnSetting()
    {
        SettingObj.SetActive(true);
        OnCloseProfile();
    }

    /// <summary>
    /// The focus flags are read before they are updated, so they hold last frame's focus, and an
    /// Enter that ends editing in this frame still submits the coupon or the search.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            if (couponFocused)
            {
                OnCoupon();
            }
            if (searchFocused)
            {
                OnSearchInput();
            }
        }
        couponFocused = CouponInput.isFocused;
        searchFocused = searchKwd.isFocused;
    }

    public void OnCoupon()
    {
        couponComsume(CouponInput.text);
    }

    /// <summary>
    /// Needs a saved login result, whose user index goes in the request. On success the login data
    /// is reloaded and the input cleared. Any answer shows the server's message as a full notice. A
    /// network exception offers a reconnect and removes the notice.
    /// </summary>
    private void couponComsume(string cpnNo)
    {
        Log.i(TAG, "couponComsume()");
        uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
        try
        {
            DateTime t1 = DateTime.Now;
            Log.i(TAG, "couponComsume... call start");
            AppComm.getResultCouponConsume(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), GameMain.resultSaveLogin.getUseridx() + "", cpnNo, GLogin.googleEmail, GLogin.googleName, delegate (ResultCouponConsume result)
            {
                Log.i(TAG, "couponComsume... call end");
                DateTime t2 = DateTime.Now;
                Log.d(TAG, "couponComsume takes " + (t2 - t1).TotalMilliseconds + "ms");
                if (result != null)
                {
                    Log.d(TAG, "\tmessage=" + result.getMessage());
                    if (result.isSucc())
                    {
                        AppCommGoogle.getResultSaveLogin(AppConfig.APPNAME, GLogin.googleEmail, GLogin.googleName, null, delegate (ResultSaveLogin resultSaveLogin)
                        {
                            GameMain.resultSaveLogin = resultSaveLogin;
                            ChargePeriod.text = string.Join("\n", authorities);
                        });
                        CouponInput.text = "";
                    }
                    GameData.setFullNotice("[알립니다]", result.getMessage(), null, true);
                }
            });
        }
        catch (IOException)
        {
            AppFunc.showNetworkReconnect(this, requestID);
            GameData.removeFullNotice();
        }
    }

    public void OnDeviceLogin()
    {
        Scenegleton<Dialog2>.Instance.OK("", "이 단말기의 정보에 따라서 자동으로 로그인되었습니다. 자동 로그인 등록/삭제는 카카오톡으로 \"북스터디\" 친구 추가후에 상담해 주시기 바랍니다.", "확인", null);
    }

    public void OnLogout()
    {
        Singleton<GameMain>.Instance.logoutCMD = M00Header.CMD.LOGOUT;
        logout(false);
    }

    /// <summary>
    /// Device-login users only get the explanation dialog. Others have the profile and account
    /// panels closed, are signed out, and see the login button again.
    /// </summary>
    private void logout(bool withQuit = false)
    {
        if (GLogin.isLogined())
        {
            if (GLogin.deviceLogin)
            {
                OnDeviceLogin();
                return;
            }
            Log.i(TAG, "call sigout()");
            if (ProfilePopupObj.activeSelf)
            {
                OnCloseProfile();
            }
            if (AccountObj.activeSelf)
            {
                AccountObj.SetActive(false);
            }
            GameMain.glogin.signOut();
            drawLoginName();
        }
    }

    /// <summary>
    /// After confirmation, marks the logout command as account deletion and runs the normal logout
    /// path.
    /// </summary>
    public void OnQuit()
    {
        Scenegleton<Dialog>.Instance.YesNo("계정삭제", "계정을 삭제하면 해당 계정으로 등록한 모든 데이터및 인입결제로 구매한 상품이 삭제되며 한번 삭제된 계정은 복원할수 없습니다. 계속할까요?", "계정삭제", "취소", delegate
        {
            Singleton<GameMain>.Instance.logoutCMD = M00Header.CMD.ACCOUNTDEL;
            logout(false);
        }, null);
    }

    public void OnEducatorManage()
    {
        Screenton<ScreenManage>.Instance.StartState = ScreenManage.State.EducatorStudy;
        screenContainer.changeScreen(Screenton<ScreenManage>.Instance, "OnEducatorManage");
        OnCloseProfile();
    }

    public void showMessage(string message)
    {
        Scenegleton<NativePlugin>.Instance.Accept(message, "OK", null);
    }

    public void OnTakeMillion()
    {
        SharePopupObj.SetActive(false);
        Screenton<ScreenMillion>.Instance.CurrState = ScreenMillion.State.Take;
        screenContainer.changeScreen(Screenton<ScreenMillion>.Instance, "OnTakeMillion");
    }

    public void OnStateMillion()
    {
        SharePopupObj.SetActive(false);
        Screenton<ScreenMillion>.Instance.CurrState = ScreenMillion.State.State;
        screenContainer.changeScreen(Screenton<ScreenMillion>.Instance, "OnStateMillion");
    }

    /// <summary>
    /// Sharing needs a logged-in Google account, whose email goes into the invitation; otherwise a
    /// prompt to log in is shown.
    /// </summary>
    public void OnShare()
    {
        if (GLogin.isLogined())
        {
            shareToFriends(GLogin.googleEmail, "친구에게 공유하기");
            return;
        }
        showMessage("먼저, 구글 아이디로 로그인을 해주세요.");
    }

    /// <summary>
    /// Fills a fixed invitation with the referrer's email and the app link, then opens the native
    /// share sheet with the given title.
    /// </summary>
    private void shareToFriends(string email, string title)
    {
        string text = "7,000 여권의 원서별 단어학습 <원서읽는 북스터디> 1개월간 무료이용하기\r\n\r\n[추천해주신 분의 구글아이디]\r\n\r\n" + email
            + "\r\n\r\n[이용방법]\r\n\r\n1. 아래 링크로 이동하여 <원서읽는 북스터디> 앱을 설치합니다.\r\n\r\n" + AppFunc.AppLink()
            + "\r\n\r\n2. 메인화면 우측상단에 있는 나사모양의 <설정> 버튼을 누릅니다.\r\n\r\n3. <구글아이디로 로그인하기>를 통해서 로그인을 합니다.\r\n\r\n4. 추천해주신 분의 구글아이디를 복사해서 쿠폰 입력란에 넣은 후 <확인>버튼을 누릅니다.\r\n\r\n5. 1개월간 7,000 여권의 원서별 단어학습 <원서읽는 북스터디> 전과정을 무제한 이용하실 수 있습니다.\r\n\r\n[주의사항]\r\n\r\n1. 현재 <원서읽는 북스터디>앱은 안드로이드 전용 휴대폰이나 탭에서만 이용가능합니다.\r\n\r\n2. 본 추천이벤트는 북스터디를 설치한 이후 구매이력이나 무료이용권을 이용한 적이 없는 신규고객으로 제한합니다.\r\n\r\n3. 본 무료이용권은  최초 1회만 이용할 수 있으며, 중복이용은 불가합니다.\r\n\r\n4. 추천받으신 분이 북스터디 앱을 구매하셨을 경우, 정식쿠폰보다 추천 아이디를 먼저 넣으셔야 효력이 발생합니다.\r\n\r\n[사용법문의]\r\n\r\n주식회사 북스터디 고객센터 ☎070-0000-0000\r\n\r\n카카오플러스 친구 가입하기 : https://channel.example/friend\r\n\r\n- 북스터디 카카오플러스에 가입하시면 새로운 정보를 보시거나 고객 상담시 편리합니다.\r\n";
        Scenegleton<NativePlugin>.Instance.ShareWithText(text, title);
    }

    public void OnSharedList()
    {
        OnCloseShare();
        ResManager.Instance.PlaySound(1);
        Screenton<ScreenLoginPurchase>.Instance.StartSubMenu = ScreenLoginPurchase.SubMenu.RCM_LIST;
        screenContainer.changeScreen(Screenton<ScreenLoginPurchase>.Instance, "pushButton()");
    }

    public void OnReview()
    {
        Application.OpenURL(AppFunc.ReviewLink());
    }

    /// <summary>
    /// Turns on manage mode: the activity's top bar calls UnSetManagerBook, this screen is pushed,
    /// the library layout is fetched and opened as course selection, the list padding grows to 216,
    /// and the manage background shows.
    /// </summary>
    public void SetManageBook()
    {
        isManageBook = true;
        if (Singleton<GameMain>.Instance.activity is ActivityMain)
        {
            (Singleton<GameMain>.Instance.activity as ActivityMain).SetTopBar(UnSetManagerBook);
        }
        screenContainer.pushScreen(this);
        AppComm.getLibraryMenu(delegate (MenuD menuD)
        {
            dynamicMenu = menuD;
            dynamicPage = 0;
            MakeDynamicMenu(0);
            goMenu(new AppMenu(MenuType.COURSE_SELECT), selectedMenuItemIdx);
        }, 10);
        SettingButton(GameMain.glogin != null && GLogin.isLogined());
        OnCloseProfile();
        CourseLayout.padding = new RectOffset(0, 0, 216, 0);
        MyVocaCourse.SetActive(false);
        ManageBookBG.SetActive(true);
    }

    /// <summary>
    /// Same entry into manage mode as SetManageBook, but it opens search input directly and keeps
    /// the scrap course visible.
    /// </summary>
    public void SetSearchBook()
    {
        isManageBook = true;
        if (Singleton<GameMain>.Instance.activity is ActivityMain)
        {
            (Singleton<GameMain>.Instance.activity as ActivityMain).SetTopBar(UnSetManagerBook);
        }
        screenContainer.pushScreen(this);
        goMenu(new AppMenu(MenuType.SEARCH_INPUT), selectedMenuItemIdx);
        SettingButton(GameMain.glogin != null && GLogin.isLogined());
        OnCloseProfile();
        CourseLayout.padding = new RectOffset(0, 0, 216, 0);
        ManageBookBG.SetActive(true);
    }

    /// <summary>
    /// Leaves manage mode: restores the top bar and the 167 padding, goes home, and pops this
    /// screen off the container.
    /// </summary>
    public void UnSetManagerBook()
    {
        isManageBook = false;
        if (Singleton<GameMain>.Instance.activity is ActivityMain)
        {
            (Singleton<GameMain>.Instance.activity as ActivityMain).OffTopBar();
        }
        CourseLayout.padding = new RectOffset(0, 0, 167, 0);
        MyVocaCourse.SetActive(true);
        ManageBookBG.SetActive(false);
        goTop();
        screenContainer.popScreen();
        SettingButton(GameMain.glogin != null && GLogin.isLogined());
    }

    /// <summary>
    /// Normally adds the shown book for a logged-in user, or asks to open the profile to log in. In
    /// manage mode it closes the overlay and passes the shown book, or failing that the current
    /// menu's item, to the manage screen.
    /// </summary>
    public void OnAddGoal()
    {
        if (!isManageBook)
        {
            if (showingMenuItem != null)
            {
                ResManager.Instance.PlaySound(1);
                if (GLogin.isLogined() && GameMain.resultSaveLogin != null)
                {
                    if (processBtnChoiceOrDirect(showingMenuItem, true))
                    {
                        closePopupWordList();
                    }
                }
                else
                {
                    Scenegleton<Dialog2>.Instance.YesNo("로그인 필요", "로그인이 필요합니다. 로그인 화면으로 이동하시겠습니까?",
                        Singleton<RString>.Instance["yes"], Singleton<RString>.Instance["no"], delegate
                        {
                            OnOpenProfile();
                        }, null);
                }
            }
        }
        else
        {
            showPopupWordlist = false;
            if (Trans_bg50.activeSelf)
            {
                Trans_bg50.SetActive(false);
            }
            if (showingMenuItem != null)
            {
                Screenton<ScreenManage>.Instance.OnSelectBook(showingMenuItem);
                return;
            }
            if (appMenuHistory.getCurrentMenu() != null)
            {
                Screenton<ScreenManage>.Instance.OnSelectBook(appMenuHistory.getCurrentMenu().getMenuItem());
            }
        }
    }

    /// <summary>
    /// Finds the current book among the home goals and sends it again with duration -1. When the
    /// reply arrives it goes back and refreshes; a book that is not a goal does nothing.
    /// </summary>
    public void OnRemoveGoal()
    {
        if (appMenuHistory.getCurrentMenu() != null)
        {
            int key = StringUtils.parseInt(appMenuHistory.getCurrentMenu().getKey(), 0);
            if (key > 0)
            {
                int idx = BatangMainMenu.goals == null ? -1 : BatangMainMenu.goals.FindIndex(goal => goal.bookidx == key);
                if (idx != -1)
                {
                    Goal goal1 = BatangMainMenu.goals[idx];
                    List<L01Header.GoalBook> books = new List<L01Header.GoalBook>();
                    books.Add(new L01Header.GoalBook() { bookidx = goal1.bookidx.ToString(), bookpath = goal1.bookicon, duration = -1, stuidx = goal1.stuidx });
                    AppComm.getResponse(new NewRequest(new L01Header(books)), delegate (NewHeader res)
                    {
                        if (res is L01Header)
                        {
                            goBack();
                            refresh(false);
                        }
                    });
                }
            }
        }
    }

    /// <summary>
    /// Chooses the account site icon from the stored login type: "google" loads
    /// "images/sitename/sitename_google". Device login always shows an icon, the device icon when
    /// there is no site; no site otherwise hides it.
    /// </summary>
    public void SetLogin()
    {
        string loginType = PlayerPrefs.GetString("logintype", "");
        bool noSite = string.IsNullOrEmpty(loginType) || loginType == "none";
        string iconPath = "images/" + (noSite ? "device_icon" : "sitename/sitename_" + loginType);
        if (GLogin.deviceLogin)
        {
            AccountSite.gameObject.SetActive(true);
            AccountSite.sprite = Resources.Load<Sprite>(iconPath);
            return;
        }
        if (noSite)
        {
            AccountSite.gameObject.SetActive(false);
            return;
        }
        AccountSite.gameObject.SetActive(true);
        AccountSite.sprite = Resources.Load<Sprite>(iconPath);
    }

    public void OnModifyProfile()
    {
        Scenegleton<ProfileDialog>.Instance.Popup(Scenegleton<ProfileDialog>.Instance.MyNick, SetProfile);
    }

    /// <summary>
    /// Copies the account id prefixed with the provider's display name; an unknown login type gives
    /// an empty name.
    /// </summary>
    public void OnCopyAccount()
    {
        string loginType = PlayerPrefs.GetString("logintype", "");
        string siteName = "";
        if (loginType.Equals(LoginType.Google.ToString().ToLower()))
        {
            siteName = "구글";
        }
        else if (loginType.Equals(LoginType.Naver.ToString().ToLower()))
        {
            siteName = "네이버";
        }
        else if (loginType.Equals(LoginType.Apple.ToString().ToLower()))
        {
            siteName = "애플";
        }
        else if (loginType.Equals(LoginType.Dorlebex.ToString().ToLower()))
        {
            siteName = "북스터디";
        }
        Scenegleton<NativePlugin>.Instance.CopyToClipboard(siteName + " ID : " + AccountID.text);
        Scenegleton<NativePlugin>.Instance.Toast("클립보드에 복사되었습니다.", true);
    }

    public GameObject Main_bg;
    public UnityEngine.UI.Image BoardLine;
    private const int boardLineNormalHeight = 560;
    private const int boardLineExtendHeight = 610;
    public RectTransform Btn_cancel;
    public RectTransform Btn_cancel2;
    public RectTransform Btn_series;
    public RectTransform Btn_goal;
    /// <summary>
    /// Grid object and item behind the word-list overlay and the add or open buttons;
    /// refreshPopupMainMenu uses the item to return to its page.
    /// </summary>
    private MainMenuItemObject showingMenuItemObj = null;
    private MenuItem showingMenuItem = null;
    private bool showingPage = false;

    public RectTransform Btn_menu;
    public GameObject Bg_wordlist;
    /// <summary>
    /// Whether the word-list overlay is open; DoGame draws it from this flag each frame, and back
    /// and logo clicks close it first.
    /// </summary>
    private bool showPopupWordlist;
    private List<string> wordListTitle;
    public RectTransform Btn_close2;
    public RectTransform Btn_choice;
    public RectTransform Btn_goal2;
    public RectTransform Btn_choice2;
    /// <summary>
    /// Whether the current part-list book is stored locally; set in goMenu and used for the choice
    /// and cancel buttons.
    /// </summary>
    private bool hasThisBook = false;
    public RectTransform Btn_direct;
    public RectTransform Btn_direct2;
    /// <summary>
    /// Pixel width above which the series name is split over two lines.
    /// </summary>
    private const int MAX_SERIES_WIDTH = 440;
    public Text[] Sub_labels;
    public WordListMenu wordListMenu;
    public Slider PartProgress;
    public Text Announce;
    public Text Profile;
    public Text Version;
    public Text AccountVersion;

    /// <summary>
    /// Shows the app identifier and version name, writing each label only when DrawObject reports
    /// true.
    /// </summary>
    public void drawVersion()
    {
        if (Util.DrawObject(VersionLabel1, true))
        {
            VersionLabel1.text = Application.identifier;
        }
        if (Util.DrawObject(VersionLabel2, true))
        {
            VersionLabel2.text = AppFunc.getVersionName();
        }
    }

    /// <summary>
    /// Dismisses the full notice if one is set and redraws at once.
    /// </summary>
    public void CheckNotice()
    {
        if (GameData.fullNoticeTitle != null)
        {
            GameData.removeFullNotice();
            drawNotice();
        }
    }
    public GameObject Trans_bg50;
    public GameObject Trans_bg75;
    public Text[] Notices;
    /// <summary>
    /// With any body line, the title goes in the first label and up to four lines in the rest
    /// (missing ones blank, the first at size 30). A title-only notice goes alone in the second
    /// label at size 40.
    /// </summary>
    public void drawNotice()
    {
        if (GameData.fullNoticeTitle != null)
        {
            Util.DrawObject(Trans_bg75, true);
            if (GameData.fullNoticeContent1 != null || GameData.fullNoticeContent3 != null)
            {
                Notices[0].text = GameData.fullNoticeTitle;
                if (GameData.fullNoticeContent1 != null)
                {
                    Notices[1].fontSize = 30;
                    Notices[1].text = GameData.fullNoticeContent1;
                }
                else
                {
                    Notices[1].text = "";
                }
                if (GameData.fullNoticeContent2 != null)
                {
                    Notices[2].text = GameData.fullNoticeContent2;
                }
                else
                {
                    Notices[2].text = "";
                }
                if (GameData.fullNoticeContent3 != null)
                {
                    Notices[3].text = GameData.fullNoticeContent3;
                }
                else
                {
                    Notices[3].text = "";
                }
                if (GameData.fullNoticeContent4 != null)
                {
                    Notices[4].text = GameData.fullNoticeContent4;
                }
                else
                {
                    Notices[4].text = "";
                }
            }
            else
            {
                Notices[0].text = Notices[2].text = Notices[3].text = Notices[4].text = "";
                Notices[1].fontSize = 40;
                Notices[1].text = GameData.fullNoticeTitle;
            }
        }
        else
        {
            Util.DrawObject(Trans_bg75, false);
        }
    }

    public Text WordListTitle;
    public Text WordList;

    /// <summary>
    /// Data sources for the course lists; loadResultMyCourse decides which one applies.
    /// </summary>
    private enum FirstDataFrom
    {
        LOCAL_FILE = 0,
        LOCAL_DATABASE = 1,
        SERVER_TEST = 2,
        SERVER_DORLEBEX = 3,
        SERVER_GOOGLE = 4
    }

    /// <summary>
    /// Library layout from getLibraryMenu; used for the course pages, the arrows and as the
    /// top-line text when it has a comment.
    /// </summary>
    private MenuD dynamicMenu;
    private int dynamicPage;

    /// <summary>
    /// Frames spent on home; reaching 10 triggers the one-time notice and OS warning.
    /// </summary>
    private long timer = 0;
    private bool resultPart = false;
}
