/*
 * Drives one menu tile. setMenu binds a MenuItem and turns the tile's child objects (cover, lock
 * badge, Youtube and AR badges, progress bar, completion mark) on or off from that item's data.
 * setTitle splits the title into lines, which drawSprite later writes into the Title text. A
 * static isSeries flag, shared by every tile, selects a reduced layout. The tile also holds a
 * disabled message, a pair of load flags driven by loadFromData and unloadFromLoadData, and a
 * LoadData reference for callers. setMenu must run before drawSprite's cover step and before
 * hasSameImage, because both read menuItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuItemObject : MonoBehaviour
{
    public readonly String TAG = AppConfig.APPNAME + "." + typeof(MainMenuItemObject).Name;

    /// <summary>
    /// Static, so setting it changes the layout that setMenu picks for every tile set up
    /// afterwards, not only one.
    /// </summary>
    public static bool isSeries = false;

    const int FONT_SIZE_TITLE = 21;

    private MenuItem menuItem;
    private MenuType menuType;

    [SerializeReference]
    public Text Title = null;
    public Sprite SprLock = null;
    public Sprite SprUnlock = null;

    private bool showTitle = false;
    private String wordnumText = null;
    private Color wordnumColor;
    private List<String> titleList = null;
    private String disabledMsg = null;

    public int bookidx = 0;
    public string bookicon;

    [SerializeReference]
    public RawebImage CoverImageObject = null;

    public GameObject Loading = null;
    public GameObject BookInfo = null;
    public UnityEngine.UI.Image Lock = null;
    public GameObject Youtube = null;
    public GameObject AR = null;
    public Text ARPoint = null;
    public GameObject Lines = null;
    public GameObject Complete = null;
    public Slider Progress = null;

    private bool posLock = false;

    public void setPosLock(bool b)
    {
        posLock = b;
    }

    public MenuItem getMenuItem()
    {
        return menuItem;
    }

    public override string ToString()
    {
        return GetType().Name + "[ menuItem=" + (menuItem != null ? menuItem.toString() : "null") + ", x=" + transform.localPosition.x + ", y=" + transform.localPosition.y + "]";
    }

    /// <summary>
    /// Fills titleList but draws nothing; drawSprite shows it later. A blank title clears titleList
    /// and returns early, leaving showTitle as it was. If MAIN_BOOK_TITLE_LINE_NUM is neither 2 nor
    /// 3, the old titleList is kept but showTitle still becomes true.
    /// </summary>
    public void setTitle(String title)
    {
        if (StringUtils.isNullOrBlank(title))
        {
            // 타이틀이 없다
            this.titleList = null;
            return;
        }
        else
        {
            if (AppConfig.MAIN_BOOK_TITLE_LINE_NUM == 2)
            {
                // 타이틀을 반으로 자른다
                // 2줄 전용
                this.titleList = StringCutter.cutInHalfIfLong(title.Length > 26 ? title.Substring(0, 26) + "..." : title, 13);
            }
            else if (AppConfig.MAIN_BOOK_TITLE_LINE_NUM == 3)
            {
                // LineCutter gets the full, untruncated title along with 13 and 3; the lines it
                // returns become titleList.
                LineCutter lineCutter = new LineCutter(title, 13, 3); // 3줄 전용
                this.titleList = lineCutter.getLines();
            }
        }
        this.showTitle = true;
    }

    /// <summary>
    /// Throws ArgumentException for a null item before any state changes. The showTitle argument
    /// only decides whether setTitle runs; the showTitle field itself changes only inside setTitle.
    /// </summary>
    public void setMenu(MenuItem menuItem, bool showTitle)
    {
        if (menuItem == null)
        {
            throw new ArgumentException("menuItem is null.");
        }

        this.menuItem = menuItem;

        if (showTitle)
        {
            setTitle(menuItem.getTitle());
        }

        menuType = this.menuItem.getMenuType();
        // The word count is prepared only for ACTUALTEST items, and only when GameData holds a
        // last actual-test result; otherwise wordnumText and wordnumColor keep their earlier
        // values.
        if (menuType == MenuType.ACTUALTEST && GameData.lastResultMyCourse != null && GameData.lastResultMyCourse.getResultActual() != null)
        {
            int wordnum = GameData.lastResultMyCourse.getResultActual().getWordnum();
            // Counts above 100 are shown as 99+: 150 gives "99+", and 42 gives "42".
            wordnumText = ((wordnum > 100) ? "99+" : wordnum.ToString());
            wordnumColor = Libs.JColor.get(AppConfig.ACTUALTEST_WORDNUM_COLOR, Color.black);
        }

        if (this.menuItem != null)
        {
            if (CoverImageObject != null)
            {
                CoverImageObject.SetSprite(menuItem.getImage(),Loading);
            }

            // The series layout hides book info, the completion mark and progress, and leaves the
            // lock, Youtube and AR badges as they were.
            if (isSeries)
            {
                if (Lines != null)
                {
                    Lines.SetActive(menuItem.Shadow);
                }

                if (BookInfo != null)
                {
                    BookInfo.SetActive(false);
                }

                if (Complete != null)
                {
                    Complete.SetActive(false);
                }

                if (Progress != null)
                {
                    // The slider's parent is toggled, so the whole progress container appears or
                    // hides, not only the bar.
                    Progress.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {

                if (Lines != null)
                {
                    Lines.SetActive(menuItem.Shadow);
                }

                if (BookInfo != null)
                {
                    BookInfo.SetActive(true);
                }

                if (Lock != null)
                {
                    // Free items hide the lock badge. For other items, a price starting with '-'
                    // gets SprUnlock at a fixed 70x70 size, and any other price gets SprLock at
                    // native size; each variant has its own anchored offset.
                    if (menuItem.isFree())
                    {
                        Lock.gameObject.SetActive(false);
                    }
                    else
                    {
                        Lock.gameObject.SetActive(true);
                        if (!string.IsNullOrEmpty(menuItem.getPrice()) && menuItem.getPrice().IndexOf('-')==0)
                        {
                            Lock.sprite = SprUnlock;
                            Lock.rectTransform.sizeDelta = new Vector2(70, 70);
                            Lock.rectTransform.anchoredPosition = new Vector2(-7, 7);

                        }
                        else
                        {
                            Lock.sprite = SprLock;
                            Lock.SetNativeSize();
                            Lock.rectTransform.anchoredPosition = new Vector2(5, -5);
                        }
                    }
                }

                if (Youtube != null)
                {
                    Youtube.SetActive(menuItem.haveYoutube());
                }

                // A null AR level hides the AR badge. Otherwise the badge is shown and ARPoint
                // gets one decimal place, so 4 becomes "4.0" and 3.14 becomes "3.1".
                float? arl = menuItem.getArlevel();
                if (arl != null)
                {
                    if (AR != null)
                    {
                        AR.SetActive(true);
                    }

                    if (ARPoint != null)
                    {
                        ARPoint.text = ((float)menuItem.getArlevel()).ToString("F1");
                    }
                }
                else
                {
                    if (AR != null)
                    {
                        AR.SetActive(false);
                    }
                }

                // The rate selects one of three states: null hides both the mark and the progress,
                // 100 shows only the completion mark, and any other value hides the mark and shows
                // progress only when the value is above 0.
                int? pr = menuItem.getRate();
                if (pr == null)
                {
                    if (Complete != null)
                    {
                        Complete.SetActive(false);
                    }

                    if (Progress != null)
                    {
                        Progress.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (menuItem.getRate() == 100)
                    {
                        if (Complete != null)
                        {
                            Complete.SetActive(true);
                        }

                        if (Progress != null)
                        {
                            Progress.transform.parent.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (Complete != null)
                        {
                            Complete.SetActive(false);
                        }

                        if (Progress != null)
                        {
                            pr = menuItem.getRate();
                            if (pr <= 0)
                            {
                                Progress.transform.parent.gameObject.SetActive(false);
                            }
                            else
                            {
                                Progress.transform.parent.gameObject.SetActive(true);

                                // The rate is divided by 100 for the slider, so 45 becomes 0.45.
                                Progress.value = (float)menuItem.getRate() / 100;
                            }
                        }
                    }
                }
            }
        }
    }

    private void reCover(string reason)
    {
        menuItem.getCoverImage();
    }

    private void refreshCoverPosition(float? xx, float? yy)
    {
        if (menuItem.getCoverImageHalign() != Libs.Halign.LEFT)
        {
            if (menuItem.getCoverImageHalign() == Libs.Halign.RIGHT)
            {

            }
        }
        if (menuItem.getCoverImageValign() != Libs.Valign.TOP)
        {
            if (menuItem.getCoverImageValign() == Libs.Valign.BOTTOM)
            {

            }
        }
    }

    public void setScale(float scale)
    {
        transform.localScale = new Vector3(AppConfig.COURSE_POPUP_SCALE, AppConfig.COURSE_POPUP_SCALE, transform.localScale.z);
    }

    public bool isEnabled()
    {
        // Any non-null message, even an empty one, marks the tile disabled; setDisabledMsg(null)
        // enables it again.
        return disabledMsg == null;
    }

    public string getDisabledMsg()
    {
        return disabledMsg;
    }

    public void setDisabledMsg(string msg)
    {
        disabledMsg = msg;
    }

    public void drawSprite()
    {
        drawSprite(showTitle);
    }

    /// <summary>
    /// Writes titleList into Title with one entry per line, or clears the text when titles are off
    /// or none were set. Then, once an item is bound, it redraws the cover through Util.DrawObject.
    /// </summary>
    public void drawSprite(bool showTitle)
    {
        if (showTitle)
        {
            if (titleList != null)
            {
                Title.text = string.Join("\n", titleList.ToArray());
            }
            else
            {
                Title.text = "";
            }
        }
        else
        {
            Title.text = "";
        }

        if (this.menuItem != null)
        {
            Util.DrawObject(this.CoverImageObject, true);
        }
    }

    public bool hasSameImage(MainMenuItemObject obj)
    {
        // Returns false when obj is null or this item has no image; otherwise it compares the two
        // images with Equals. This tile's menuItem must already be set.
        return obj != null && this.menuItem.getImage() != null && this.menuItem.getImage().Equals(obj.menuItem.getImage());
    }

    public string getTitle()
    {
        if (this.menuItem == null)
        {
            return "";
        }
        return this.menuItem.getTitle();
    }

    private bool supportProgress()
    {
        return false;
    }

    /// <summary>
    /// Distance from 100: 30 gives 70, and 130 gives 30.
    /// </summary>
    static float convertProgress(float pro)
    {
        return Math.Abs(100.0f - pro);
    }

    private bool loadOK = false;

    public bool isLoadOK()
    {
        return loadOK;
    }

    public void initLoadOK()
    {
        loadOK = false;
    }

    LoadData loadData;

    public void setLoadData(LoadData loadData)
    {
        this.loadData = loadData;
    }

    public LoadData getLoadData()
    {
        return this.loadData;
    }

    bool loadedFromData = false;

    public bool isLoadedFromData()
    {
        return loadedFromData;
    }

    /// <summary>
    /// Acts only when loaded, clearing both loadedFromData and loadOK so that a later loadFromData
    /// returns OK again.
    /// </summary>
    public void unloadFromLoadData()
    {
        if (this.loadedFromData)
        {
            this.loadedFromData = false;
            this.initLoadOK();
        }
    }

    /// <summary>
    /// The first call marks the tile as loaded and returns OK; repeated calls return LOADED until
    /// unloadFromLoadData clears the flag.
    /// </summary>
    public SetImageResult loadFromData(long delay)
    {
        if (this.loadedFromData)
        {
            return SetImageResult.LOADED;
        }
        this.loadedFromData = true;
        return SetImageResult.OK;
    }

    public void onDownloadCompleted()
    {
        reCover("end of onDownloadCompleted");
    }

    public int getPageNum()
    {
        return IntegerUtils.getPage(Util.GetX(transform), Singleton<JContext>.Instance.width() );
    }
}
