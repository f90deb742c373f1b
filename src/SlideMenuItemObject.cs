/*
 * Renders one slide page. setMenu binds a MenuItem and sets up the title text and YouTube button.
 * loadFromLoadData later loads, once, the background image, the title strip and a composed text
 * image placed by vertical alignment. ShowTitle toggles the title and slides it in with a move
 * effect. SlideMenu sets the previous/next links as it adds items. setMenu and setLoadData must
 * both run before loadFromLoadData can do anything.
 */
using UnityEngine;
using Sprite = UnityEngine.Sprite;
using Libs;
using System.Collections.Generic;
using UnityEngine.UI;

public class SlideMenuItemObject : MonoBehaviour
{
    private const string TAG = "controls";
    public RawebImage BG = null;
    private MenuItem menuItem = null;

    private const string EFFECT_SHOW = "show";
    /// <summary>
    /// True only when setMenu was asked to show a title and the title is non-blank; it gates the
    /// title strip, ShowTitle and the title offsets in setImageText.
    /// </summary>
    private bool showTitle = false;

    private List<string> titleList = null;

    [Header("Title")]
    public UnityEngine.UI.Image TitleBG = null;
    public Text Title = null;

    /// <summary>
    /// The title starts at (90, 600) and the show effect moves it to (60, 600).
    /// </summary>
    private const float title_x0 = 90;
    private const float title_y0 = 600;
    private const float title_x1 = 60;
    private const float title_y1 = 600;
    private const float title_fontsize = 60;

    private const float titlebg_xgap = 0;
    private const float titlebg_height = 140;

    private float titleBG_ygapValue = 0f;
    /// <summary>
    /// Stores the gap and writes its negation to the strip's local y, so a positive gap moves the
    /// strip down.
    /// </summary>
    private float titleBG_ygap
    {
        set
        {
            titleBG_ygapValue = value;
            if (TitleBG != null)
            {
                Vector3 pos = TitleBG.rectTransform.localPosition;
                pos.y = -titleBG_ygapValue;
                TitleBG.rectTransform.localPosition = pos;
            }
        }
        get { return titleBG_ygapValue; }
    }

    [Header("Image Text")]
    public UnityEngine.UI.Image TextImage = null;
    private float textImage_xgap_value = 0f;
    private float textImage_ygap_value = 0f;
    private float textImage_xgap
    {
        set
        {
            textImage_xgap_value = value;
            if (TextImage != null)
            {
                Vector3 pos = TextImage.rectTransform.localPosition;
                pos.x = textImage_xgap_value;
                TextImage.rectTransform.localPosition = pos;
            }
        }
        get { return textImage_xgap_value; }
    }
    /// <summary>
    /// Writes the negated gap to local y; the getter returns the stored gap, so -= shifts the image
    /// relative to the last assigned gap.
    /// </summary>
    private float textImage_ygap
    {
        set
        {
            textImage_ygap_value = value;
            if (TextImage != null)
            {
                Vector3 pos = TextImage.rectTransform.localPosition;
                pos.y = -textImage_ygap_value;
                TextImage.rectTransform.localPosition = pos;
            }
        }
        get { return textImage_ygap_value; }
    }

    [Header("Youtube")]
    public Button YoutubePlay = null;

    public MenuItem getMenuItem()
    {
        return menuItem;
    }

    public override string ToString()
    {
        return GetType().Name + "[ menuItem=" + (menuItem != null ? menuItem.toString() : "") +
                ", x=" + Util.GetX(transform) +
				", y=" + Util.GetY(transform) + "]";
    }

    /// <summary>
    /// Throws ArgumentException for a null item. Example: a title of "   " trims to empty, so the
    /// title stays hidden even when showTitle is true.
    /// </summary>
    public void setMenu(MenuItem menuItem, bool showTitle)
    {
        if (menuItem == null)
        {
            throw new System.ArgumentException("menuItem is null.");
        }
        this.menuItem = menuItem;
        this.showTitle = (showTitle && menuItem != null &&
                    !(menuItem.getTitle() == null || menuItem.getTitle().Trim().Equals("")));

        if (this.showTitle)
        {
            if (menuItem.getTitle() != null)
            {
                Title.gameObject.SetActive(true);
                Util.SetLocalPosition(Title.transform, title_x0, title_y0);
                Title.color = JColor.WHITE;
                Title.fontSize = (int)title_fontsize;
                Title.alignment = TextAnchor.MiddleLeft;
                Title.text = menuItem.getTitle();
            }
            else
            {
                Title.gameObject.SetActive(false);
            }
        }

        if (menuItem.haveYoutube())
        {
            YoutubePlay.gameObject.SetActive(true);
            // The play button is active only for items with YouTube content, placed at the
            // screen's width and height coordinates.
            Util.SetLocalPosition(YoutubePlay.transform, JContext.Instance.width(), JContext.Instance.height());
        }
        else
        {
            YoutubePlay.gameObject.SetActive(false);
        }
    }

    private SlideMenuItemObject previous = null;
    private SlideMenuItemObject next = null;

    public void setPrevious(SlideMenuItemObject previous)
    {
        this.previous = previous;
    }

    public void setNext(SlideMenuItemObject next)
    {
        this.next = next;
    }

    public SlideMenuItemObject getNext()
    {
        return next;
    }

    public bool hasSameImage(SlideMenuItemObject obj)
    {
        // Returns false when either side has no menu item or this item has no image.
        return (obj != null && menuItem != null && obj.menuItem != null && menuItem.getImage() != null && menuItem.getImage().Equals(obj.menuItem.getImage()));
    }

    /// <summary>
    /// Returns "" with no menu item; otherwise the item's title, which may be null.
    /// </summary>
    public string getTitle()
    {
        if (menuItem == null)
        {
            return "";
        }
        else
        {
            return menuItem.getTitle();
        }
    }

    /// <summary>
    /// Does nothing unless the title is shown. The strip spans the screen width at 140 high; on a
    /// 720 high screen the gap is (720 - 140) / 2 = 290, so its local y is -290.
    /// </summary>
    public void setTitleBackground(Sprite background)
    {
        if (showTitle)
        {
            TitleBG.gameObject.SetActive(true);
            TitleBG.sprite = background;
            TitleBG.rectTransform.sizeDelta = new Vector2(JContext.Instance.width(), titlebg_height);
            titleBG_ygap = (JContext.Instance.height() - titlebg_height) * 0.5f;
        }
    }

    public void setImageText(string text, string styles, int? version, string imageName)
    {
        SlideStyles slideStyles = new SlideStyles(styles);
        // "<br>" is rewritten only when the style's newline is "<br/>".
        if (slideStyles.getNewLine().Equals("<br/>"))
        {
            text = StringUtils.replaceAll(text, "<br>", slideStyles.getNewLine());
        }

        // Strips the extension for Resources.Load: "bg.png" loads "bg", and a name without a dot
        // is used as is.
        int delimI = slideStyles.getTextBg().LastIndexOf('.');

        Sprite textBackground = Resources.Load<Sprite>(delimI == -1 ? slideStyles.getTextBg() : slideStyles.getTextBg().Substring(0, delimI));

        ImageComposeResult result = ImageComposeUtils.compose(TextImage, version, textBackground, text, slideStyles);

        if (result != null)
        {
            GameObject composedFile = result.getFile();
            // COMPOSED needs a non-null object; LOADED uses Unity's object truth test, which is
            // also false for a destroyed object.
            if ((result.getResultCode() == ResultCode.COMPOSED && composedFile != null) ||
                    (result.getResultCode() == ResultCode.LOADED && composedFile))
            {
                Util.SetLocalPosition(composedFile.transform, JContext.Instance.width() * 0.5f, JContext.Instance.height() * 0.5f);

                // Recommendation lists are forced to top alignment with a fixed 120 gap; other
                // text is placed by its vertical alignment.
                if (AppComm.isRcmManList(text))
                {
                    slideStyles.setValign(Valign.TOP);
                    textImage_ygap = 120f;
                }
                else if (slideStyles.getValign() == Valign.TOP)
                {
                    // Example: a 400 high image on a 720 high screen gives 200 - 360 = -160,
                    // moving it up by 160.
                    textImage_ygap = (TextImage.rectTransform.sizeDelta.y * 0.5f) - (JContext.Instance.height() * 0.5f);
                }
                else if (slideStyles.getValign() == Valign.BOTTOM)
                {
                    // Same example gives 160, moving it down; with a title it becomes 160 - 141 =
                    // 19, keeping clear of the title strip.
                    textImage_ygap = (JContext.Instance.height() * 0.5f) - (TextImage.rectTransform.sizeDelta.y * 0.5f);
                    if (showTitle)
                    {
                        textImage_ygap -= 141f;
                    }
                }
                else if (slideStyles.getValign() == Valign.MIDDLE && showTitle)
                {
                    // Middle-aligned text moves 71 units further down to make room for a title.
                    textImage_ygap -= 71f;
                }
            }
            else if (result.getResultCode() == ResultCode.ERROR)
            {
                print(result.getMsg());
                Log.e(TAG, result.getMsg());
            }
        }
    }

    /// <summary>
    /// Has no effect unless the title is enabled. Showing it resets the title to its start point
    /// before adding the "show" move effect, so each page change replays the slide-in.
    /// </summary>
    public void ShowTitle(bool b)
    {
        if (showTitle)
        {
            if (b)
            {
                if (TitleBG != null) TitleBG.gameObject.SetActive(true);
                if (Title != null) { Title.gameObject.SetActive(true);

                    Util.SetLocalPosition(Title.transform, title_x0, title_y0);

                    Singleton<EffectManager>.Instance.AddEffect<MoveEffect>(Title.gameObject).Init(EFFECT_SHOW,
                                                                                                    title_x1, title_y1, 2, -0.05f);
                }
            }
            else
            {
                if (TitleBG != null) TitleBG.gameObject.SetActive(false);
                if (Title != null) Title.gameObject.SetActive(false);
            }
        }
    }

    private LoadData loadData = null;
    private bool loadedFromData = false;

    public void setLoadData(LoadData loadData)
    {
        this.loadData = loadData;
    }

    public bool isLoadedFromData()
    {
        return loadedFromData;
    }

    /// <summary>
    /// Returns true at once if already loaded. It returns false, without marking, when load data or
    /// the menu item is missing. The flag is set before the work, so the load runs at most once.
    /// </summary>
    public bool loadFromLoadData(long delay)
    {
        if (loadedFromData)
        {
            return true;
        }

        if (loadData == null )
        {
            return false;
        }

        if (menuItem == null)
        {
            return false;
        }

        loadedFromData = true;

        // A null or empty image name hides the background rather than loading it.
        if (!string.IsNullOrEmpty(menuItem.getImage()))
        {
            BG.gameObject.SetActive(true);
            BG.SetSprite(menuItem.getImage(), null);
        }
        else
        {
            BG.gameObject.SetActive(false);
        }

        setTitleBackground(loadData.titleBackground);

        // The text image is composed only when both the name and the text are non-blank; the image
        // name is the item's name plus ".png".
        if (menuItem.getName() != null && !(menuItem.getName().Trim().Equals("")) &&
                    menuItem.getText() != null && !(menuItem.getText().Trim().Equals("")))
        {
            setImageText(menuItem.getText(), menuItem.getStyles(), menuItem.getVer(), menuItem.getName() + ".png");
        }

        return true;
    }

    public void startPlayer()
    {
    }

    public void stopPlayer()
    {
    }
}
