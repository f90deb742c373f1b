/*
 * Drives a horizontally paged menu of slide items kept in a static list shared by every instance.
 * Init sizes the page control and places the arrow buttons; nextPosition then hands out one
 * centred position per page, and add appends each item and links it to the item before it. Once
 * enabled, two coroutines alternate. While the pages rest, WaitPageMove shows the arrows, the
 * current page's title and the view button. While they move, WaitPageStop hides them. PushButton
 * acts on the screen's ok and view buttons for the current page, and disabling stops the cycle and
 * destroys every item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Libs;

public class SlideMenu : MonoBehaviour, Pagable, JEffectListener {

    /// <summary>
    /// Counts OnDisable calls; because the check uses post-increment, the first disable skips the
    /// memory cleanup and every later one runs it.
    /// </summary>
    private ushort activatedCount = 0;
    /// <summary>
    /// Static, so all SlideMenu instances share one list; its order is page order, add appends to
    /// it and clear destroys and empties it.
    /// </summary>
    public static List<SlideMenuItemObject> list = new List<SlideMenuItemObject>();

    public GameObject BackButton;

    private const float SPEED_MINIMUM = 40;
    /// <summary>
    /// Effect name that onEffectStop compares against.
    /// </summary>
    private const string MOVE_EFFECT_NAME = "slide_move";

	public PageControl pageCtrl;
    public RectTransform ButtonLeft;
    public RectTransform ButtonRight;
    public RawebImage background = null;
    private object lockObject = new object();
    private bool supportSameImageScroll = true;
    private bool haveToCallFirstMenu = true;

    /// <summary>
    /// Next page index handed out by nextPosition; clear resets it to 0 so a rebuilt menu starts at
    /// page 0 again.
    /// </summary>
    private int pageIdx = 0;
    private string title = null;
    private JGameObject scrollCover = null;
    private bool hasCloseButton = false;

    /// <summary>
    /// Static layout values written by Init; WIDTH stays 0 until then, which would stack every
    /// slide at the same x in getSlideX.
    /// </summary>
    private static int ygap = 0;
    private static int xstart = 0;
    private static int ystart = 0;
    private static int WIDTH = 0;

    public static bool USE_BUTTON_FUNCTIONS = true;

    private const string TAG = "controls";
    private static Vector4 SCROLL_EVENT_AREA_FULL = new Vector4(0, 0, 1280f, 720f);

    public Vector4 getListViewArea() {
        return SCROLL_EVENT_AREA_FULL;
    }

	/// <summary>
	/// A null path disables the background image and skips loading; any other path re-enables it
	/// before setting the sprite.
	/// </summary>
	public void setBackground(string path) {
        if (path == null) {
            background.enabled = false;
            return;
        }
        background.enabled = true;

        background.SetSprite(path, null);
    }

    /// <summary>
    /// Restarts the move/stop coroutine cycle on each enable, since OnDisable stops all coroutines.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(WaitInit());
    }

    private IEnumerator WaitInit()
    {
        // Waits until the page control's content has children, so page state is read only after
        // items exist.
        yield return new WaitUntil(() => pageCtrl.content.childCount > 0);
        // The back button and the green ok button are mutually exclusive, chosen by
        // HasCloseButton.
        BackButton.SetActive(!hasCloseButton);
        Screenton<ScreenMain>.Instance.Btn_okgreen.SetActive(hasCloseButton);

        // Enters the cycle on whichever half matches the current state, so a page already in
        // motion starts by hiding controls.
        if (pageCtrl.Moving)
        {
            StartCoroutine(WaitPageStop());
        }
        else
        {
            StartCoroutine(WaitPageMove());
        }
    }

    /// <summary>
    /// Shows the view button only when the current item is a WEBAPP or URL entry with a valid key
    /// string, matching what PushButton will act on.
    /// </summary>
    private void SetViewGreen()
    {
        bool flag = false;
        if (getCurrentMenu() != null)
        {
            MenuItem menuItem = getCurrentMenu().getMenuItem();
            if (menuItem != null)
            {
                flag = ((menuItem.getMenuType() == MenuType.WEBAPP || menuItem.getMenuType() == MenuType.URL) && StringUtils.isValid(menuItem.getMenuKeyString()));
            }
        }
        Screenton<ScreenMain>.Instance.Btn_viewgreen.SetActive(flag);
    }

    private IEnumerator WaitPageMove()
    {
        ButtonLeft.gameObject.SetActive(pageCtrl.hasLeftPage());
        ButtonRight.gameObject.SetActive(pageCtrl.hasRightPage());

        // Only the item on the current page shows its title; every other item hides it.
        for (int i = 0; i < getMenuSize(); i++)
        {
            SlideMenuItemObject item = getMenu(i);
            if (item == null) continue;

            if (i == pageCtrl.getCurPage())
            {
                item.ShowTitle(true);
            }
            else
            {
                item.ShowTitle(false);
            }
        }

        SetViewGreen();

        // Hands off to WaitPageStop when movement begins; the two coroutines keep handing off
        // until StopAllCoroutines in OnDisable.
        yield return new WaitUntil(() => pageCtrl.Moving);
        StartCoroutine(WaitPageStop());
    }

    /// <summary>
    /// Hides the arrows and the view button for the whole movement, then restores them through
    /// WaitPageMove once it stops.
    /// </summary>
    private IEnumerator WaitPageStop()
    {
        ButtonLeft.gameObject.SetActive(false);
        ButtonRight.gameObject.SetActive(false);
        Screenton<ScreenMain>.Instance.Btn_viewgreen.SetActive(false);

        yield return new WaitWhile(() => pageCtrl.Moving);
        StartCoroutine(WaitPageMove());
    }

    void OnDisable() {
        StopAllCoroutines();

        clear();
        Screenton<ScreenMain>.Instance.Btn_okgreen.SetActive(false);
        Screenton<ScreenMain>.Instance.Btn_viewgreen.SetActive(false);
        BackButton.SetActive(false);
        // Example: first disable compares 0 > 0 (false) and leaves the count at 1; the second
        // compares 1 > 0 and cleans memory.
        if (activatedCount++ > 0) {
            Util.CleanMemory();
        }
    }

    /// <summary>
    /// Must run before nextPosition is used, since slide x positions depend on the WIDTH set here.
    /// </summary>
    public void Init() {

        pageCtrl.Init(this, JContext.Instance.width() * 0.5f, JContext.Instance.height() * 0.97f, 
                        JContext.Instance.width() * 0.025f, false);

        WIDTH = (int)JContext.Instance.width();
        xstart = 755;
        ygap = 90;
        ystart = 193;

        float centerY = (int)(JContext.Instance.height() * 0.5f);

        // Arrows sit at vertical centre, inset 50 units plus half their width; for a 1280 wide
        // screen and 100 wide buttons, left x = 100 and right x = 1180.
        Util.SetLocalPosition(ButtonLeft.transform, (ButtonLeft.sizeDelta.x * 0.5f) + 50, centerY);
        Util.SetLocalPosition(ButtonRight.transform, JContext.Instance.width() - (ButtonRight.sizeDelta.x * 0.5f) - 50, centerY);
        ButtonLeft.gameObject.SetActive(false);
        ButtonRight.gameObject.SetActive(false);
    }

    /// <summary>
    /// Throws ArgumentException for a null box or point; the point is only checked, not stored.
    /// Each new item becomes next of the previous last item, so the links follow list order.
    /// </summary>
    public void add(SlideMenuItemObject box, JPointEx point) {
        lock (lockObject) {
            if (box == null) {
                throw new System.ArgumentException("SlideMenuItemObject is null.");
            }
            if (point == null) {
                throw new System.ArgumentException("point is null.");
            }

            list.Add(box);

            if (list.Count > 1) {
                SlideMenuItemObject previous = list[list.Count-2];
                previous.setNext(box);
                box.setPrevious(previous);
            }
        }
    }

    /// <summary>
    /// Destroys the GameObjects of all non-null items, then empties the shared list and resets the
    /// page index.
    /// </summary>
    public void clear() {
        lock (lockObject) {
            pageIdx = 0;
            haveToCallFirstMenu = true;
            foreach (SlideMenuItemObject item in list) {
                if (item != null) {
                	Destroy(item.gameObject);
                }
            }

            list.Clear();
        }
    }

    public int getMenuSize() {
        return list.Count;
    }

    /// <summary>
    /// Out-of-range indexes give null rather than an exception, so callers must handle null.
    /// </summary>
    public SlideMenuItemObject getMenu(int idx) {
        if (idx >= getMenuSize() || idx < 0) {
            return null;
        }
        return list[idx];
    }

    /// <summary>
    /// Indexed by the page control's current page, so this is null when that page has no item.
    /// </summary>
    public SlideMenuItemObject getCurrentMenu() {
        return getMenu(pageCtrl.getCurPage());
    }

    /// <summary>
    /// Post-increment: the first call returns page 0's position, the next page 1's, and so on.
    /// </summary>
    public JPointEx nextPosition() {
        return getPosition(pageIdx++);
    }

    private JPointEx getPosition(int pageIdx) {
        return new JPointEx(getSlideX(pageIdx), getSlideY(pageIdx), pageIdx);
    }

    /// <summary>
    /// Each page is one screen width to the right of the previous; with WIDTH 1280, page 2 is at 2
    /// * 1280 + 640 = 3200.
    /// </summary>
    private float getSlideX(int pageIdx) {
        return pageIdx * WIDTH + (JContext.Instance.width() * 0.5f);
    }

    private float getSlideY(int pageIdx) {
        return (JContext.Instance.height() * 0.5f);
    }

    public void drawSprite() {

        // The background is drawn even when there is no current menu.
        Util.DrawObject(background, true);

        if (getCurrentMenu() == null) {
            return;
        }

        if (getMenuSize() > 0)
        {
            lock (list)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    SlideMenuItemObject item = getMenu(i);
                }
            }
        }

        if (getMenuSize() > 0)
        {
            lock (list)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    SlideMenuItemObject item = getMenu(i);
                }
            }
        }
    }

	#region implemented abstract members of Pagable

    public void onPageChanged(int curPage, float speed) {
	}

	/// <summary>
	/// Delegates to the page control and returns its result unchanged.
	/// </summary>
	public int setCurPage(int curPage, float speed = 0) {
        return pageCtrl.setCurPage(curPage, speed);
    }

	#endregion

    /// <summary>
    /// Asks every item to stop its player.
    /// </summary>
    public void stopAll() {
        for (int i=0; i<getMenuSize(); i++) {
            SlideMenuItemObject obj = getMenu(i);
            obj.stopPlayer();
        }
    }

	#region implemented abstract members of JEffectListener

    /// <summary>
    /// Returns false in every case.
    /// </summary>
    public bool onEffectStop(JEffect effect, string command) {
        if (effect.getName().Equals(MOVE_EFFECT_NAME)) {
            foreach (SlideMenuItemObject item in list) {
                if (item == null) continue;
            }
        }
        return false;
    }

	#endregion

    public bool HasCloseButton
    {
        get { return hasCloseButton; }
        set { hasCloseButton = value; }
    }


    /// <summary>
    /// The ok button goes back with noRefreshStatus raised only around goBack. The view button
    /// opens the current item's key as a webview for URL or a webapp for WEBAPP. It plays a sound
    /// and sends a tracking event, but only while the pages are still and the key is valid.
    /// </summary>
    public void PushButton(GameObject pushObject)
    {
        Log.d(TAG, this.GetType().Name + ".pushButton()");

        if (Util.CheckEqualObject(Screenton<ScreenMain>.Instance.Btn_okgreen, pushObject))
        {
            Screenton<ScreenMain>.Instance.noRefreshStatus = true;
            Screenton<ScreenMain>.Instance.goBack();
            Screenton<ScreenMain>.Instance.noRefreshStatus = false;
        }

        SlideMenuItemObject menu = getCurrentMenu();
        if (menu == null) return;

        // Ignores presses during page movement, when WaitPageStop has hidden the view button
        // anyway.
        if (!pageCtrl.Moving && menu.getMenuItem() != null && StringUtils.isValid(menu.getMenuItem().getMenuKeyString()))
        {
            if (Util.CheckEqualObject(Screenton<ScreenMain>.Instance.Btn_viewgreen, pushObject))
            {
                if (menu.getMenuItem().getMenuType() == MenuType.URL)
                {
                    Scenegleton<ResManager>.Instance.PlaySound(1);
                    Screenton<ScreenMain>.Instance.gotoWebview(menu.getMenuItem().getMenuKeyString());

                    EasyTrackerUtils.send(title, menu.getMenuItem().getTitle(), null);
                }
                else if (menu.getMenuItem().getMenuType() == MenuType.WEBAPP)
                {
                    Scenegleton<ResManager>.Instance.PlaySound(1);
                    Screenton<ScreenMain>.Instance.gotoWebapp(menu.getMenuItem().getMenuKeyString());

                    EasyTrackerUtils.send(title, menu.getMenuItem().getTitle(), null);
                }
            }
        }
    }
    

}
