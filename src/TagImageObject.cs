/*
 * Renders one image tag of a learning page as a Unity UI element, and can make it clickable as a
 * button or a toggle. Init stores the tag model, sets up the label and starts an asynchronous
 * sprite load. The load callback, after waiting for a paired sound if there is one, runs SetImage.
 * SetImage picks the look from the sprite name, scales and positions the element, adds the tag's
 * effects, wires the click handlers and finally sets loaded. Clicks go to doClick for buttons or
 * doToggle for toggles. These play click media through readyAndPlay, write player variables, run
 * zoom or bulge effects and schedule the next page. Finished effects report back through
 * onEffectStop. Floating waits on loaded, and release, loadResources and readyAndPlay all lock the
 * inherited lockObject.
 */
using Libs;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sprite = UnityEngine.Sprite;
using UnityEngine.UI;

/**
<image sys_id="top_bar" src="sys_images/top_bar.png" h_align="center" pos_x="500" pos_y="75" tap="link:jtest"/>
*/
public class TagImageObject : TagObject, JEffectListener
{
    /// <summary>
    /// Tag passed to every Log.d call in this class.
    /// </summary>
    public const string TAG = "TagImageObj";

    /// <summary>
    /// Page model behind this object. Init sets it and release clears it, and getTag, ToString and
    /// the pick methods return null or defaults once it is cleared.
    /// </summary>
    public TagImage tagImage;
    string pageName;
    /// <summary>
    /// Sprite used for the pressed or checked state. It is either frame 1 of the current image
    /// (button effect) or the sprite of the tag's second image path.
    /// </summary>
    Sprite frame;

    /// <summary>
    /// Main graphic. SetImage sizes and colours it, and it is the targetGraphic of any Button or
    /// Toggle added.
    /// </summary>
    public UnityEngine.UI.Image Image;
    /// <summary>
    /// Backdrop that is activated only when the tag has a border and is scaled to sit around the
    /// image.
    /// </summary>
    public UnityEngine.UI.Image White;
    /// <summary>
    /// Overlay used as the toggle's check graphic, or as the icon holder for quiz sprites. Its
    /// children are shown or hidden together with the checked state.
    /// </summary>
    public UnityEngine.UI.Image Toggled;

    /// <summary>
    /// Set at the very end of SetImage. WaitLoad polls it so that floating starts only after the
    /// layout is done.
    /// </summary>
    bool loaded;
    string defaultLabel;
    /// <summary>
    /// Checked state of a button that has set-vars. doClick flips it on every click, and it chooses
    /// between a set-var's first and second value.
    /// </summary>
    bool check;

    /// <summary>
    /// Creates the list on first use, so unusedList stays null until something is added.
    /// </summary>
    private void addUnused(object obj)
    {
        if (unusedList == null)
        {
            unusedList = new List<object>();
        }
        unusedList.Add(obj);
    }

    override
    public Tag getTag()
	{
        return this.tagImage;
	}

    /// <summary>
    /// Clears the model under lockObject, so it cannot change midway through loadResources or
    /// readyAndPlay, which take the same lock. The media callback in readyAndPlay checks the field
    /// and returns once it is null.
    /// </summary>
    public override void release()
    {
        lock (this.lockObject)
        {
            base.release();
            this.tagImage = null;
            this.pageName = null;
        }
    }

    /// <summary>
    /// Read-only access to the recording-extension flags that Init sets from the tag's extension.
    /// </summary>
    public bool IsExtensionRecordListen()
    {
        return isExtensionRecordListen;
    }
    public bool IsExtensionRecordShadowing()
    {
        return isExtensionRecordShadowing;
    }
    public bool IsExtensionRecordStart()
    {
        return isExtensionRecordStart;
    }
    public bool IsExtensionRecordPlay()
    {
        return isExtensionRecordPlay;
    }
    public bool IsExtensionRecordSave()
    {
        return isExtensionRecordSave;
    }
    public bool IsExtensionRecordFinal()
    {
        return isExtensionRecordFinal;
    }

    /// <summary>
    /// One flag per recording extension type. Init tests each against the tag's extension and they
    /// stay false when the tag has none. doToggle and doClick skip click media when the listen flag
    /// is set.
    /// </summary>
    bool isExtensionRecordListen;
    bool isExtensionRecordShadowing;
    bool isExtensionRecordStart;
    bool isExtensionRecordPlay;
    bool isExtensionRecordSave;
    bool isExtensionRecordFinal;
    /// <summary>
    /// Set by the BUTTON effect. The pressed sprite then comes from frame 1 of the current image
    /// and not from a second image path.
    /// </summary>
    bool isEffectButton;

    /// <summary>
    /// AudioSource for click media. readyAndPlay adds it on the first clip that loads and reuses it
    /// after that, and stopPlayer stops it.
    /// </summary>
    AudioSource mplayer;
    /// <summary>
    /// Set in Init for image paths containing "/bg_".
    /// </summary>
    bool cannotClick;

    /// <summary>
    /// Name of the timer effect whose end makes onEffectStop move to the tag's input next page.
    /// </summary>
    const string EFFECT_INPUT = "inputnext";

    /// <summary>
    /// Shuttle effect state. The params give the outward move, ox/oy is the laid-out position to
    /// return to and speed is passed to both moves.
    /// </summary>
    bool isEffectShuttle;
    float shuttle_ox;
    float shuttle_oy;
    SignedFloat shuttle_paramx;
    SignedFloat shuttle_paramy;
    float shuttle_speed;
    /// <summary>
    /// Move-effect names that onEffectStop matches to flip the image frame when a shuttle move
    /// ends.
    /// </summary>
    public const string EFFECT_NAME_SHUTTLE_GO = "shuttle_go";
    public const string EFFECT_NAME_SHUTTLE_COME = "shuttle_come";

    /// <summary>
    /// Frame-animation settings parsed from the FRAME_ANI effect. Missing params default to motion
    /// 0, speed 1, 10 loops and wait 0.
    /// </summary>
    bool isEffectAnimation;
    int animation_motion;
    float animation_frame_speed;
    int animation_loop_cnt;
    int animation_wait;

    public const string EFFECT_NAME_BLINK = "blink";

    /// <summary>
    /// Base x scale for the zoom-audio effect. It is captured on the first zoom click (0 means not
    /// captured yet), so repeated clicks zoom from the original scale and do not compound.
    /// </summary>
    float scaleox;

    bool clicked;

    List<object> unusedList;

    /// <summary>
    /// toBeNext and floating are nullable caches, filled on the first call to getToBeNext and
    /// isFloating.
    /// </summary>
    bool movieReplay;
    bool translated;
    bool? toBeNext;
    bool? floating;

    /// <summary>
    /// Must run before anything else. tagImage must be non-null, because its label fields are read
    /// at once. The method returns this for chaining, but most setup happens later in SetImage,
    /// once the sprite arrives.
    /// </summary>
    public TagImageObject Init(TagImage tagImage, string pageName, System.DateTime pageStartTime)
    {
        this.tagImage = tagImage;
        this.pageName = pageName;

        // The label is placed at the tag's label point, converted to screen units and lowered by
        // 2. Its colour falls back to white when the tag's font colour cannot be resolved.
        setLabelFont(getRealx(tagImage.getLabel_X()), getRealy(tagImage.getLabel_Y()) - 2, JColor.get(tagImage.getFont_Color(), JColor.WHITE), getRealFontSize(tagImage.getFont_Size()), tagImage.getLabel_Text(), tagImage.getLabelAlign_halign());
        this.defaultLabel = tagImage.getLabel_Text();

        if (this.tagImage != null && this.tagImage.isValid())
        {
            if (this.tagImage.getImagePath().getPath().IndexOf("/bg_") >= 0)
            {
                this.cannotClick = true;
            }
        }

        ImagePath imgpath = this.tagImage.getImagePath();

        // Each extension type is tested separately, so every type that equals the tag's extension
        // gets its flag set.
        Extension record = tagImage.getExtension();
        if (record != null)
        {
            if (record.equals(ExtensionType.RECORD_LISTEN))
            {
                this.isExtensionRecordListen = true;
            }
            if (record.equals(ExtensionType.RECORD_SHADOWING))
            {
                this.isExtensionRecordShadowing = true;
            }
            if (record.equals(ExtensionType.RECORD_START))
            {
                this.isExtensionRecordStart = true;
            }
            if (record.equals(ExtensionType.RECORD_PLAY))
            {
                this.isExtensionRecordPlay = true;
            }
            if (record.equals(ExtensionType.RECORD_SAVE))
            {
                this.isExtensionRecordSave = true;
            }
            if (record.equals(ExtensionType.RECORD_FINAL))
            {
                this.isExtensionRecordFinal = true;
            }
        }

        // The load is tied to this page, with a start time of the page start plus delay_start
        // milliseconds; a delay of 1500 gives a time 1.5 seconds after the page start. When the
        // tag has a paired sound, it marks itself loaded and waits for the sound, so that the
        // image is not shown ahead of it.
        Scenegleton<ResManager>.Instance.getJSpriteFromDynamic(imgpath.getPath(), true, pageName, pageStartTime.AddMilliseconds(this.tagImage.getDelay_Start()), false,
            delegate (Sprite sprite)
            {
                if (tagImage == null) return;
                if (tagImage.PairSound != null)
                {
                    tagImage.Loaded = true;
                    StartCoroutine(WaitPairSound(tagImage.PairSound, sprite, imgpath));
                }
                else
                {
                    SetImage(sprite, imgpath);
                }
            }
        );
        return this;
    }

    /// <summary>
    /// Polls every frame until the paired sound reports Loaded and then lays the image out. If the
    /// sound never loads, SetImage never runs and loaded stays false.
    /// </summary>
    IEnumerator WaitPairSound(TagSound pairSound, Sprite sprite, ImagePath imgpath)
    {
        yield return new WaitUntil(() => pairSound.Loaded);
        SetImage(sprite, imgpath);
    }

    /// <summary>
    /// Lays out the element from the loaded sprite. Its size must be final before the min/max
    /// scaling, positioning and border steps, because they all read Image.rectTransform.sizeDelta.
    /// The movement effects must come after positioning, because they capture the final position as
    /// their end point.
    /// </summary>
    void SetImage(Sprite sprite, ImagePath imgpath)
    {
        Vector2 revise = Vector2.zero;

        // The name is split on '_': "quiz_answer" gives ["quiz","answer"] and takes the quiz
        // branch. "quiz_good" and "quiz_oops" are left out here and fall through to the exact-name
        // switch.
        string[] s = sprite.name.Split('_');
        bool isQuiz = s.Length > 1 && s[0] == "quiz" && s[1] != "good" && s[1] != "oops";
        bool isEty = s.Length > 1 && s[0] == "ety";
        // A quiz sprite becomes a 400x80 sliced rounded square. The sprite itself moves to Toggled
        // as an icon 160 left of centre, and "answer" uses the quiz_correct icon instead.
        // "incorrect" gets one colour, "item" keeps the current colour and every other suffix gets
        // a second colour.
        if (isQuiz)
        {
            Image.sprite = Resources.Load<Sprite>("images/rounded_sqaure1");
            Image.type = UnityEngine.UI.Image.Type.Sliced;
            Image.rectTransform.sizeDelta = new Vector2(400, 80);
            if (s[1] != "item")
            {
                Image.color = s[1] == "incorrect" ? new Color(0.996f, 0.4f, 0.4f) : new Color(0.255f, 0.647f, 0.922f);
            }
            Toggled.gameObject.SetActive(true);
            Toggled.sprite = s[1] == "answer" ? Resources.Load<Sprite>("sys_images/quiz_correct") : sprite;
            Toggled.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            Toggled.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            // The icon takes its native size before it is moved, so the -160 offset applies to a
            // correctly sized rect.
            Toggled.SetNativeSize();
            Toggled.rectTransform.transform.localPosition = new Vector3(-160, 0);
        }
        else if (isEty)
        {
            // Ety sprites are not drawn. Image is cleared and the shape is built from solid
            // rectangles and RawImage children.
            switch (s[1])
            {
                case "box":
                    Image.sprite = null;
                    Image.color = new Color(0.114f, 0.114f, 0.114f);
                    Image.rectTransform.sizeDelta = new Vector2(724, 110);
                    revise = tagImage.getRevisionPos();
                    break;
                case "arrow":
                    Image.sprite = null;
                    Image.color = Color.white;
                    if (tagImage.getEtyArrow())
                    {
                        Image.rectTransform.sizeDelta = new Vector2(1, 40);
                        Image.rectTransform.localPosition = new Vector3(-190, 0, 0);
                        var line = Util.MakeComponent<RawImage>("line", Image.transform);
                        line.color = Image.color;
                        line.rectTransform.sizeDelta = new Vector2(1, 40);
                        line.rectTransform.localPosition = new Vector3(380, 0, 0);
                    }
                    else Image.rectTransform.sizeDelta = new Vector2(1, 30);
                    revise = tagImage.getRevisionPos();
                    break;
                // Builds a bracket. There is a 241-wide top line, and a centre stem of height 53
                // at y -26 that spans about -52.5 to 0.5 and so meets the 380-wide bottom line at
                // -53. Drops of height 39 at ±190, centred at -72, hang from the bottom line's
                // ends.
                default:
                    Image.sprite = null;
                    Image.color = new Color(0.667f, 0.667f, 0.667f);
                    Image.rectTransform.sizeDelta = new Vector2(241, 1);

                    var center = Util.MakeComponent<RawImage>("center", Image.transform);
                    center.color = Image.color;
                    center.rectTransform.sizeDelta = new Vector2(1, 53);
                    center.rectTransform.localPosition = new Vector3(0, -26, 0);

                    var bottom = Util.MakeComponent<RawImage>("bottom", Image.transform);
                    bottom.color = Image.color;
                    bottom.rectTransform.sizeDelta = new Vector2(380, 1);
                    bottom.rectTransform.localPosition = new Vector3(0, -53, 0);

                    var left = Util.MakeComponent<RawImage>("left", Image.transform);
                    left.color = Image.color;
                    left.rectTransform.sizeDelta = new Vector2(1, 39);
                    left.rectTransform.localPosition = new Vector3(-190, -72);

                    var right = Util.MakeComponent<RawImage>("right", Image.transform);
                    right.color = Image.color;
                    right.rectTransform.sizeDelta = new Vector2(1, 39);
                    right.rectTransform.localPosition = new Vector3(190, -72);

                    // Variants of the bracket: "top" takes the tag's revision offset and shows the
                    // label only with the ety arrow flag, "first" is raised 135, and
                    // "left"/"right" add coloured boxes under their side and the centre and are
                    // raised 240.
                    switch (s[1])
                    {
                        case "top":
                            revise = tagImage.getRevisionPos();
                            Label.enabled = tagImage.getEtyArrow();
                            break;
                        case "first":
                            Vector3 v = Image.rectTransform.localPosition;
                            v.y += 135;
                            Image.rectTransform.localPosition = v;
                            break;

                        case "left":
                            var left_box = Util.MakeComponent<RawImage>("left_box", Image.transform);
                            left_box.color = new Color(0.254902f, 0.1372549f, 0.1411765f);
                            left_box.rectTransform.sizeDelta = new Vector2(340, 133);
                            left_box.rectTransform.localPosition = new Vector3(-192, -158);

                            var left_center = Util.MakeComponent<RawImage>("center_box", Image.transform);
                            left_center.color = left_box.color;
                            left_center.rectTransform.sizeDelta = new Vector2(724, 298);
                            left_center.rectTransform.localPosition = new Vector3(0, -373, 0);

                            Vector3 vleft = Image.rectTransform.localPosition;
                            vleft.y += 240;
                            Image.rectTransform.localPosition = vleft;
                            break;

                        case "right":
                            var right_box = Util.MakeComponent<RawImage>("right_box", Image.transform);
                            right_box.color = new Color(0.08627451f, 0.2f, 0.1568628f);
                            right_box.rectTransform.sizeDelta = new Vector2(340, 133);
                            right_box.rectTransform.localPosition = new Vector3(192, -158);

                            var right_center = Util.MakeComponent<RawImage>("center_box", Image.transform);
                            right_center.color = right_box.color;
                            right_center.rectTransform.sizeDelta = new Vector2(724, 298);
                            right_center.rectTransform.localPosition = new Vector3(0, -373, 0);

                            Vector3 vright = Image.rectTransform.localPosition;
                            vright.y += 240;
                            Image.rectTransform.localPosition = vright;
                            break;
                    }
                    break;
            }
        }
        else
        {
            // Every other sprite is matched by its full name.
            switch (sprite.name)
            {
                case "top_bar":
                    Image.gameObject.SetActive(false);
                    break;
                // Title sprites become a black 560x150 block. The text comes from this switch and
                // is shown bold at size 64 in the label.
                case "precheck_title":
                case "guess_and_check_title":
                case "basic_test_title":
                    string text = "";
                    switch (sprite.name)
                    {
                        case "precheck_title":
                            text = "Pre-Check";
                            break;
                        case "guess_and_check_title":
                            text = "Guess & Check";
                            break;
                        case "basic_test_title":
                            text = "Basic Test";
                            break;
                    }
                    Image.rectTransform.sizeDelta = new Vector2(560, 150);
                    Image.color = Color.black;
                    Label.text = text;
                    Label.fontSize = 64;
                    Label.fontStyle = FontStyle.Bold;
                    break;
                // Card sprites become a black 350x80 block. Horizontal fitting is turned off and
                // best fit is on, with the label sized to the block, so long text shrinks inside
                // the card instead of widening it.
                case "precheck_card":
                case "precheck_card_transparent":
                    Image.sprite = null;
                    Image.color = Color.black;
                    Image.rectTransform.sizeDelta = new Vector2(350, 80);
                    ContentSizeFitter[] components = Label.GetComponents<ContentSizeFitter>();
                    for (int i = 0; i < components.Length; i++)
                    {
                        components[i].horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    }
                    Label.resizeTextForBestFit = true;
                    Label.rectTransform.sizeDelta = Image.rectTransform.sizeDelta;
                    break;
                // Ordinary images use the sprite at native size, with the motion and frame taken
                // from the image path. Fixed offsets are used for sound_icon and okbutton, and the
                // tag's revision offset for everything else.
                default:
                    this.Image.sprite = sprite;
                    Singleton<SpriteManager>.Instance.SetMotion(this.Image, imgpath.getMotion());
                    Singleton<SpriteManager>.Instance.SetFrame(this.Image, imgpath.getFrame(), true);
                    this.Image.SetNativeSize();
                    if (sprite.name == "sound_icon")
                    {
                        revise = new Vector2(89.6f, 55f);
                    }
                    else if (sprite.name == "okbutton")
                    {
                        revise = new Vector2(540f, 84f);
                    }
                    else
                    {
                        revise = tagImage.getRevisionPos();
                    }
                    break;
            }
        }

        // Adds a show effect when delay_start is positive and a hiding effect when delay_end is
        // positive. Both are keyed by the image path.
        if (tagImage.isValid())
        {
            if (tagImage.getDelay_Start() > 0)
            {
                Singleton<EffectManager>.Instance.AddEffect<ShowEffect>(this.gameObject).Init(tagImage.getImagePath().getPath(), tagImage.getDelay_Start());
            }
            if (tagImage.getDelay_End() > 0)
            {
                Singleton<EffectManager>.Instance.AddEffect<HidingEffect>(this.gameObject).Init(tagImage.getImagePath().getPath(), tagImage.getDelay_End(), 100d);
            }

        }
        // Falls back to 500,500 when the tag gives no position.
        Position pos = tagImage.getPosition();
        if (pos == null)
        {
            pos = new Position(500, 500);
        }

        MinMaxInt height = pos.getHeight();
        MinMaxInt width = pos.getWidth();

        // Height limits go through getRealy, and a missing limit skips its check. The scale is
        // limit divided by current height: min 200 on a 100-high image gives 2. black_50t changes
        // its rect height instead of the transform scale, so the max check then sees the new
        // height. Other sprites keep their rect, so the max check sees the unscaled height.
        int? min = height == null || !height.getMin().HasValue ? null : (int?)getRealy(height.getMin().Value);
        int? max = height == null || !height.getMax().HasValue ? null : (int?)getRealy(height.getMax().Value);
        float scale = 1;
        if (min != null && min.Value > 0 && this.Image.rectTransform.sizeDelta.y < min.Value)
        {
            scale = min.Value / this.Image.rectTransform.sizeDelta.y;
            if (sprite.name == "black_50t")
            {
                this.Image.rectTransform.sizeDelta = new Vector2(this.Image.rectTransform.sizeDelta.x, this.Image.rectTransform.sizeDelta.y * scale);
            }
            else
            {
                Util.SetScaleY(transform, scale);
            }
        }
        if (max != null && max.Value > 0 && this.Image.rectTransform.sizeDelta.y > max.Value)
        {
            scale = max.Value / this.Image.rectTransform.sizeDelta.y;
            if (sprite.name == "black_50t")
            {
                this.Image.rectTransform.sizeDelta = new Vector2(this.Image.rectTransform.sizeDelta.x, this.Image.rectTransform.sizeDelta.y * scale);
            }
            else
            {
                Util.SetScaleY(transform, scale);
            }
        }

        // Same limits for width, converted with getRealx and applied to the x axis.
        int? min_w = width == null ? null : width.getMin() == null ? null : (int?)getRealx(width.getMin().Value);
        int? max_w = width == null ? null : width.getMax() == null ? null : (int?)getRealx(width.getMax().Value);
        float scale_w = 1;
        if (min_w != null && min_w.Value > 0 && this.Image.rectTransform.sizeDelta.x < min_w.Value)
        {
            scale_w = min_w.Value / this.Image.rectTransform.sizeDelta.x;
            if (sprite.name == "black_50t")
            {
                this.Image.rectTransform.sizeDelta = new Vector2(this.Image.rectTransform.sizeDelta.x * scale_w, this.Image.rectTransform.sizeDelta.y);
            }
            else
            {
                Util.SetScaleX(transform, scale_w);
            }

        }
        if (max_w != null && max_w.Value > 0 && this.Image.rectTransform.sizeDelta.x > max_w.Value)
        {
            scale_w = max_w.Value / this.Image.rectTransform.sizeDelta.x;
            if (sprite.name == "black_50t")
            {
                this.Image.rectTransform.sizeDelta = new Vector2(this.Image.rectTransform.sizeDelta.x * scale_w, this.Image.rectTransform.sizeDelta.y);
            }
            else
            {
                Util.SetScaleX(transform, scale_w);
            }
        }

        // Unless the position is marked full, both axes take the smaller scale to keep the aspect
        // ratio: x 0.5 with y 2 becomes 0.5 on both. A full position keeps the two axis scales as
        // set.
        if (!pos.IsFull())
        {
            float scale_max = System.Math.Min(transform.localScale.x, transform.localScale.y);
            Util.SetScaleXY(transform, scale_max, scale_max);
        }

        // Each axis is shifted by the alignment's direction value times half the scaled size, and
        // the revise offset is added. With direction 1, width 200 and scale 0.5, x moves by 50.
        Util.SetLocalPosition(transform, getRealx(pos.getX()) - this.tagImage.getAlign_Halign().getDirection() * this.Image.rectTransform.sizeDelta.x * transform.localScale.x / 2 + revise.x, getRealy(pos.getY()) - this.tagImage.getAlign_Valign().getDirection() * this.Image.rectTransform.sizeDelta.y * transform.localScale.y / 2 + revise.y);

        // The border size is the scaled image plus the converted border on each axis: a 200x100
        // image at scale 1 with a converted border of 10 gives 210x110. White is a child, so its
        // scale is divided by this object's scale.
        if (tagImage.getBorder() > 0)
        {
            White.gameObject.SetActive(true);
            White.sprite = Scenegleton<ResManager>.Instance.systemWhite;
            White.SetNativeSize();
            int w = (int)(this.Image.rectTransform.sizeDelta.x * transform.localScale.x + (int)getRealBorder(tagImage.getBorder()));
            int h = (int)(this.Image.rectTransform.sizeDelta.y * transform.localScale.y + (int)getRealBorder(tagImage.getBorder()));
            Util.SetScaleXY(White.transform, w / White.rectTransform.sizeDelta.x / transform.localScale.x, h / White.rectTransform.sizeDelta.y / transform.localScale.y);
        }

        // animationIdx becomes 0 only when the tag has at least four image paths; otherwise it
        // keeps its -1 default.
        if (tagImage.getImagePaths().Count >= 4)
        {
            animationIdx = 0;
        }


        if (tagImage.getEffectList() != null)
        {
            // Each effect is tested against every type, so one entry can start several of the
            // branches below.
            foreach (Effect ef in tagImage.getEffectList())
            {
                if (ef != null)
                {
                    if (ef.equals(EffectType.BUTTON))
                    {
                        isEffectButton = true;
                    }

                    if (ef.equals(EffectType.BLINK))
                    {
                        Singleton<EffectManager>.Instance.AddEffect<BlinkEffect>(this.gameObject).Init(EFFECT_NAME_BLINK, 20, 60, 30);
                    }
                    if (ef.equals(EffectType.SHUTTLE))
                    {
                        this.isEffectShuttle = true;
                        this.shuttle_paramx = SignedFloat.parse(ef.getParam(1));
                        this.shuttle_paramy = SignedFloat.parse(ef.getParam(2));
                        this.shuttle_speed = StringUtils.parseInt(ef.getParam(3), 1);
                    }
                    // The frame loop runs on the Image's own GameObject, not on this object, and
                    // starts from the motion given in param 1.
                    if (ef.equals(EffectType.FRAME_ANI))
                    {
                        isEffectAnimation = true;
                        animation_motion = StringUtils.parseInt(ef.getParam(1), 0);
                        animation_frame_speed = StringUtils.parseFloat(ef.getParam(2), 1);
                        animation_loop_cnt = StringUtils.parseInt(ef.getParam(3), 10);
                        animation_wait = StringUtils.parseInt(ef.getParam(4), 0);

                        Singleton<SpriteManager>.Instance.SetMotion(this.Image, animation_motion);
                        Singleton<EffectManager>.Instance.AddEffect<FrameLoopEffect>(this.Image.gameObject).Init("frame", animation_frame_speed, animation_loop_cnt, animation_wait);
                    }
                    if (ef.equals(EffectType.SHUTTLE))
                    {
                        this.isEffectShuttle = true;
                        this.shuttle_paramx = SignedFloat.parse(ef.getParam(1));
                        this.shuttle_paramy = SignedFloat.parse(ef.getParam(2));
                        this.shuttle_speed = StringUtils.parseInt(ef.getParam(3), 1);
                    }
                    // MOVE_FROM params are offsets that SignedFloat resolves against the final
                    // laid-out position. The object jumps to the resolved start and a MoveEffect
                    // brings it back to the laid-out x,y, after the wait time in param 4.
                    if (ef.equals(EffectType.MOVE_FROM))
                    {
                        SignedFloat from_X = SignedFloat.parse(ef.getParam(1));
                        SignedFloat from_Y = SignedFloat.parse(ef.getParam(2));
                        int speed = StringUtils.parseInt(ef.getParam(3), 1);
                        float wait_time = StringUtils.parseFlo(ef.getParam(4), 0f);
                        if (from_X != null && from_Y != null)
                        {
                            float to_X = from_X.caculate(Util.GetX(this.transform));
                            float to_Y = from_Y.caculate(Util.GetY(this.transform));
                            float getX = Util.GetX(this.transform);
                            float getY = Util.GetY(this.transform);
                            Util.SetLocalPosition(this.transform, to_X, to_Y);
                            Singleton<EffectManager>.Instance.AddEffect<MoveEffect>(this.gameObject).Init("move_from", getX, getY, speed, wait_time);
                        }
                    }
                    // As MOVE_FROM, but params 3 and 4 also set a start scale relative to the
                    // current scale, and ZoomMoveEffect animates both position and scale back.
                    if (ef.equals(EffectType.ZOOM_MOVE_FROM))
                    {
                        SignedFloat from_X = SignedFloat.parse(ef.getParam(1));
                        SignedFloat from_Y = SignedFloat.parse(ef.getParam(2));
                        SignedFloat zoom_X = SignedFloat.parse(ef.getParam(3));
                        SignedFloat zoom_Y = SignedFloat.parse(ef.getParam(4));
                        int speed = StringUtils.parseInt(ef.getParam(5), 1);
                        if (from_X != null && from_Y != null)
                        {
                            float to_X = from_X.caculate(Util.GetX(this.transform));
                            float to_Y = from_Y.caculate(Util.GetY(this.transform));
                            float zoom_scalex = zoom_X.caculate(this.transform.localScale.x);
                            float zoom_scaley = zoom_Y.caculate(this.transform.localScale.y);
                            float getX = Util.GetX(this.transform);
                            float getY = Util.GetY(this.transform);
                            float scalex = this.transform.localScale.x;
                            float scaley = this.transform.localScale.y;
                            Util.SetLocalPosition(this.transform, to_X, to_Y);
                            Util.SetScaleXY(this.transform, zoom_scalex, zoom_scaley);
                            print("zoom_move_from.from_X=" + from_X);
                            print("zoom_move_from.from_Y=" + from_Y);
                            print("zoom_move_from.getX()=" + Util.GetX(this.transform));
                            print("zoom_move_from.getY()=" + Util.GetY(this.transform));
                            print("zoom_move_from.getScalex()=" + this.transform.localScale.x);
                            print("zoom_move_from.getScaley()=" + this.transform.localScale.y);

                            Singleton<EffectManager>.Instance.AddEffect<ZoomMoveEffect>(this.gameObject).Init("zoom_move_from", getX, getY, scalex, scaley, speed);
                        }
                    }
                }
            }
            // The angle is applied after the move effects, and only inside the branch that runs
            // when the tag has an effect list.
            float? angle = tagImage.getAngle();
            if (angle != null)
            {
                Util.SetAngle(this.transform, angle.Value);
            }


            // The shuttle origin is recorded last, so the come-back move returns to the final
            // laid-out position.
            if (isEffectShuttle)
            {
                this.shuttle_ox = Util.GetX(this.transform);
                this.shuttle_oy = Util.GetY(this.transform);
            }
        }
        // A Toggle is added when there are set-vars, and a Button when there is only a click
        // target (media next page, click media or click page).
        List<SetVar> setvar_list = tagImage.getClickSetVars();
        bool isToggle = setvar_list != null && setvar_list.Count > 0;
        if (isToggle || tagImage.getMediaNextPage() != null || tagImage.getClickMedias() != null || tagImage.getClickPage() != null)
        {
            Selectable select;
            if (isToggle)
            {
                Toggle toggle = this.gameObject.AddComponent<Toggle>();
                select = toggle;
            }
            else
            {
                Button btn = this.gameObject.AddComponent<Button>();
                select = btn;

            }
            select.targetGraphic = this.Image;
            select.transition = Selectable.Transition.None;
            // With the button effect, the pressed sprite is frame 1 of the current image.
            if (isEffectButton)
            {
                this.frame = Singleton<SpriteManager>.Instance.GetFrameSprite(this.Image, 1);
                SetButton(select, frame);
            }
            else if (tagImage.getImagePath(1) != null)
            {
                Scenegleton<ResManager>.Instance.getJSpriteFromDynamic(tagImage.getImagePath(1).getPath(), true, this.pageName, System.DateTime.Now, false,
                    delegate (Sprite spr)
                    {
                        this.frame = spr;
                        if (isToggle)
                        {
                            if (tagImage.getSelected())
                            {
                                foreach (SetVar var in setvar_list)
                                {
                                    TagPlayer.getInstance().setVar(var.getVar(), var.getValue());
                                }
                            }
                        }
                        SetButton(select, frame, tagImage.getSelected());
                    }
                    );
            }
            else
            {
                // With no pressed sprite, the element reacts to clicks but shows no sprite swap.
                SetButton(select, null);
            }
        }
        else if (imgpath.getPath().Contains("sound_icon"))
        {
            AudioSource audioSource = null;

            Button btn = this.gameObject.AddComponent<Button>();
            btn.transition = Selectable.Transition.None;

            bool soundSetted = false;
            btn.onClick.AddListener(() => {
                if (!soundSetted)
                {
                    List<TagObject> list = new List<TagObject>(Screenton<ScreenLearn>.Instance.LearnObjects.GetComponentsInChildren<TagObject>());
                    int lastPaindingIndex = list.FindLastIndex(((TagObject tagObj) =>
                    {
                        if (tagObj is TagImageObject == false) return false;
                        TagImage ti = (tagObj as TagImageObject).getTagImage();
                        if (ti == null) return false;
                        return ti.getClickPage() != null;
                    }));
                    int thisIndex = list.IndexOf(this);
                    // With the list [icon, sound, page image], the last index is 2 and this index
                    // is 0, so the search from index 1 finds the sound. FindLastIndex gives -1
                    // when no image has a click page, and the test then fails.
                    if (thisIndex < lastPaindingIndex && list[lastPaindingIndex].gameObject.activeSelf)
                    {
                        soundSetted = true;
                        int soundIndex = list.FindIndex(thisIndex + 1, tagObj => tagObj is TagSoundObject);
                        if (soundIndex != -1) audioSource = list[soundIndex].GetComponent<AudioSource>();
                    }
                }

                if (soundSetted && audioSource != null)
                {
                    print(audioSource.clip.name);
                    audioSource.Play();
                }
            });
        }

        // Set only after all layout and wiring, so WaitLoad does not release a floating effect
        // early.
        loaded = true;
    }

    /// <summary>
    /// Applies only to tags with the FLOATING effect, and defers the base behaviour until SetImage
    /// has finished.
    /// </summary>
    override
    protected void Floating(NextPageInfo nextPageInfo)
    {
        if (isFloating())
        {
            StartCoroutine(WaitLoad(nextPageInfo));
        }
    }

    IEnumerator WaitLoad(NextPageInfo nextPageInfo)
    {
        yield return new WaitUntil(() => loaded);
        base.Floating(nextPageInfo);
    }

    /// <summary>
    /// Static, so a single list is shared by every instance.
    /// </summary>
    static List<Toggle> toggles = new List<Toggle>();
    /// <summary>
    /// Finishes click wiring once the pressed or checked sprite is known. Toggles use Toggled as
    /// the check graphic, and buttons get a sprite swap on press. For toggles, isOn is set before
    /// the listener is added, so the initial state does not call doToggle.
    /// </summary>
    void SetButton(Selectable select, Sprite sprite, bool check = false)
    {
        if (select is Toggle)
        {
            Toggle toggle = select as Toggle;
            toggle.toggleTransition = Toggle.ToggleTransition.None;
            if (sprite != null)
            {
                Toggled.gameObject.SetActive(true);
                Toggled.transform.localPosition = Vector3.zero;
                // Quiz check sprites become a coloured sliced square stretched over the element,
                // with the sprite as an icon child 160 left of centre. The icon stays hidden until
                // the toggle is checked.
                if (sprite.name == "quiz_correct" || sprite.name == "quiz_incorrect")
                {
                    Toggled.sprite = Resources.Load<Sprite>("images/rounded_sqaure1");
                    Toggled.type = UnityEngine.UI.Image.Type.Sliced;
                    Toggled.color = sprite.name == "quiz_correct" ? new Color(0.255f, 0.647f, 0.922f) : new Color(0.996f, 0.4f, 0.4f);
                    Toggled.rectTransform.anchorMin = new Vector2(0.0f, 0.0f);
                    Toggled.rectTransform.anchorMax = new Vector2(1f, 1f);
                    Toggled.rectTransform.offsetMin = new Vector2(0, 0);
                    Toggled.rectTransform.offsetMax = new Vector2(0, 0);
                    UnityEngine.UI.Image img = Util.MakeComponent<UnityEngine.UI.Image>(sprite.name, Toggled.transform);
                    img.sprite = sprite;
                    img.SetNativeSize();
                    img.rectTransform.transform.localPosition = new Vector3(-160, 0);
                    img.gameObject.SetActive(false);
                }
                else if (sprite.name == "precheck_card_selected")
                {
                    Toggled.sprite = Resources.Load<Sprite>("sys_images/precheck_card_selected3");
                }
                else
                {
                    Toggled.sprite = sprite;
                }
                toggle.graphic = Toggled;
                // The label is moved after Toggled so that it is drawn on top of the check
                // overlay, and this object is moved last so that it is drawn above its siblings.
                Label.transform.SetAsLastSibling();
            }
            transform.SetAsLastSibling();
            toggle.isOn = check;

            // A preselected toggle shows Toggled's children now, as doToggle would on checking.
            if (check)
            {
                for (int i = 0; i < Toggled.transform.childCount; i++)
                {
                    Toggled.transform.GetChild(i).gameObject.SetActive(true);
                }
            }

            toggle.onValueChanged.AddListener(doToggle);

        }
        else
        {
            if (sprite != null)
            {
                select.transition = Selectable.Transition.SpriteSwap;
                SpriteState state = new SpriteState();
                state.pressedSprite = sprite;
                select.spriteState = state;
            }
            Button btn = select as Button;
            if (isEffectShuttle)
            {
                btn.onClick.AddListener(this.onKeyProcessing);
            }
            btn.onClick.AddListener(this.doClick);
        }
    }

    public TagImage getTagImage()
	{
        return this.tagImage;
	}

    /// <summary>
    /// Returns null once the model has been released.
    /// </summary>
    override
    public string ToString()
    {
        if (this.tagImage == null)
        {
            return null;
        }
        return this.tagImage.ToString();
    }

    /// <summary>
    /// Stops the click-media source, ignoring InvalidOperationException, and then stops every
    /// audio-delay effect on this object. Nothing is stopped while no AudioSource has been created,
    /// including effects started for video.
    /// </summary>
    override
    public void stopPlayer()
    {
        if (this.mplayer != null)
        {
            try
            {
                if (this.mplayer.isPlaying)
                {
                    this.mplayer.Stop();
                }
            }
            catch (System.InvalidOperationException)
            {
            }

            List<JEffect> effects = Singleton<EffectManager>.Instance.GetEffectList(this.gameObject);
            foreach (JEffect effect in effects)
            {
                if (effect is AudioPlayDelayEffect)
                {
                    effect.stop(null);
                }
            }
        }
    }

    /// <summary>
    /// Chooses the shuttle direction from the current image frame. Frame 0 starts the outward move
    /// and plays the first media, and frame 1 moves back to the origin and plays the second.
    /// onEffectStop changes the frame when each move ends, so the next click goes the other way.
    /// </summary>
    public void onKeyProcessing()
    {
        if (Singleton<SpriteManager>.Instance.GetFrame(this.Image) == 0)
        {
            JEffect effectMove = Singleton<EffectManager>.Instance.AddEffect<MoveEffect>(this.gameObject).Init(EFFECT_NAME_SHUTTLE_GO, this.shuttle_paramx, this.shuttle_paramy, this.shuttle_speed, 0).withListener(this);

            this.triggerToBindList(effectMove);
            this.readyAndPlay(PlayOrder.FIRST);
        }
        else if (Singleton<SpriteManager>.Instance.GetFrame(this.Image) == 1)
        {
            // The return target is built from the stored origin and the current position, so the
            // move ends exactly at the laid-out point.
            JEffect effectMove = Singleton<EffectManager>.Instance.AddEffect<MoveEffect>(this.gameObject).Init(EFFECT_NAME_SHUTTLE_COME, SignedFloat.parse(this.shuttle_ox, Util.GetX(this.transform)), SignedFloat.parse(this.shuttle_oy, Util.GetY(this.transform)), this.shuttle_speed, 0).withListener(this);
            this.triggerToBindList(effectMove);
            this.readyAndPlay(PlayOrder.SECOND);
        }
    }

    /// <summary>
    /// Handles a toggle value change. It plays random click media unless the tag is a listen
    /// recording or a shuttle, writes set-var values (the first value when checked, the second when
    /// unchecked) and shows or hides Toggled's children. It then runs a bulge or zoom effect and,
    /// when the tag has a click page, schedules that page.
    /// </summary>
    void doToggle(bool check)
    {
        if (!isExtensionRecordListen)
        {
            if (!isEffectShuttle && tagImage.getClickMedias() != null)
            {
                readyAndPlay(PlayOrder.RANDOM);
            }
        }

        List<SetVar> setvar_list = tagImage.getClickSetVars();
        if (setvar_list != null && setvar_list.Count > 0)
        {
            string pathx;
            if (check)
            {
                pathx = tagImage.getImagePath(1) != null ? tagImage.getImagePath(1).getPath() : null;
                for (int i = 0; i < Toggled.transform.childCount; i++)
                {
                    Toggled.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            else
            {
                // Image path 0 is assumed to exist. pathx is used only in the log line.
                pathx = tagImage.getImagePath(0).getPath();
                for (int i = 0; i < Toggled.transform.childCount; i++)
                {
                    Toggled.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            Log.d(TAG, "tagImage.path=" + pathx);
            if (setvar_list != null)
            {
                foreach (SetVar setvar in setvar_list)
                {
                    TagPlayer.getInstance().setVar(setvar.getVar(), check ? setvar.getValue() : setvar.getValue2());
                }
            }
        }
        if (hasEffect(EffectType.BULDING))
        {
            Singleton<EffectManager>.Instance.AddEffect<MyBulgingEffect>(this.gameObject).Init(EffectType.BULDING.getName());
        }
        else if (hasEffect(EffectType.ZOOM_AUDIO))
        {
            Singleton<EffectManager>.Instance.RemoveEffect(this.gameObject, EffectType.ZOOM_AUDIO.getName());
            // With a base scale of 0.8, the zoom goes to 0.92. When the click audio ends,
            // onEffectStop zooms back to scaleox.
            if (scaleox == 0)
            {
                scaleox = transform.localScale.x;
            }
            Singleton<EffectManager>.Instance.AddEffect<MyZoomSimpleEffect>(this.gameObject).Init(EffectType.ZOOM_AUDIO.getName(), (scaleox * 1.15f) , true);
        }

        // Every toggle on the learn screen is disabled before the page change is scheduled, so no
        // further choice can be made.
        if (tagImage.getClickPage() != null)
        {
            foreach (Toggle toggle in Screenton<ScreenLearn>.Instance.LearnObjects.GetComponentsInChildren<Toggle>())
            {
                toggle.enabled = false;
            }
            TagPlayer.getInstance().setNextPageInfo(new NextPageInfo(tagImage.getClickPage().getPageid(), getToBeNext().Value));
        }
    }

    System.DateTime lastKeyPressedTime = System.DateTime.Now;
    /// <summary>
    /// -1 means there is no frame animation index. SetImage sets 0 for tags with four or more image
    /// paths.
    /// </summary>
    float animationIdx = -1;

    /// <summary>
    /// Handles a button click. If the tag's clickable condition is valid, fails and has an error
    /// text, that text is shown as a toast. Otherwise the rest runs only when there is no input
    /// mode and the condition is absent, invalid or passes. A failing condition without an error
    /// text does nothing.
    /// </summary>
    void doClick()
    {
        if (this.tagImage == null) return;

        Log.d(TAG, "============");
        this.lastKeyPressedTime = System.DateTime.Now;

        bool result = TagPlayer.getInstance().isOK(this.tagImage.getClickable());

        if (this.tagImage.getClickable() != null && this.tagImage.getClickable().isValid() && (!result) && this.tagImage.getClickableError() != null)
        {
            Scenegleton<NativePlugin>.Instance.Toast(this.tagImage.getClickableError());
        }
        else if (this.tagImage.getInputMode() == null)
        {
            if ((this.tagImage.getClickable() == null || (!this.tagImage.getClickable().isValid())) || result)
            {
                TextTitle msgbox = this.tagImage.getMsgbox();
                // A click-media list that starts with "TRANSLATION" and has at least three entries
                // shows entry 2 as an overlay on the first click only. The overlay is a dark
                // 1000x200 backdrop with floating text whose '^'-marked parts are coloured
                // #FFFF00. The left/right buttons are moved last to stay clickable above it.
                if (tagImage.getClickMediaSize() >= 3 && tagImage.getClickMedia(0) == "TRANSLATION")
                {
                    if (!translated)
                    {
                        translated = true;

                        TagImageObject[] bType = System.Array.FindAll(Screenton<ScreenLearn>.Instance.LearnObjects.GetComponentsInChildren<TagImageObject>(), (obj => obj.Image.sprite != null && (obj.Image.sprite.name == "leftbutton" || obj.Image.sprite.name == "rightbutton")));

                        // Both overlay objects go into TransObjects, so that a later click-page
                        // click can destroy them.
                        Screenton<ScreenLearn>.Instance.TransObjects.Add(TagObject.makeInstance(new TagImage(new string[] { "sys_images/bg_black_50.png" }).withPosition(new Position(500, 500, 1000, 200, true)), pageName, System.DateTime.Now).gameObject);
                        TagObject tagT = TagObject.makeInstance(new TagText(tagImage.getClickMedia(2).SetColorTag('^', "#FFFF00")).withPosition(500, 500).withAlign(Halign.CENTER).withFont(60).addEffect(EffectType.FLOATING),pageName, System.DateTime.Now);
                        Screenton<ScreenLearn>.Instance.TransObjects.Add(tagT.gameObject);
                        (tagT as TagTextObject).Label.color = Color.white;

                        for (int i = 0; i < bType.Length; i++)
                        {
                            bType[i].transform.SetAsLastSibling();
                        }
                    }
                }
                else
                {
                    // An .mp4 click media with a media next page records the movie-to-page
                    // pairing, fetches the video and plays it as a MOVIE effect that reports back
                    // to onEffectStop. If the video path comes back null, nothing plays.
                    string url = tagImage.getClickMedia(0);
                    if (url != null && url.ToLower().EndsWith(".mp4") && tagImage.getMediaNextPage() != null)
                    {
                        Singleton<MovieNameStorage>.Instance.setMovieName(url, tagImage.getMediaNextPage().getPageid());
                        Log.d(TAG, "Click Video : url=" + url);
                        Scenegleton<ResManager>.Instance.getVideo(url, delegate (string videoPath)
                        {
                            if (videoPath != null)
                            {
                                Singleton<EffectManager>.Instance.AddEffect<AudioPlayDelayEffect>(this.gameObject).Init(url, videoPath, 0, true, "MOVIE", Singleton<MovieNameStorage>.Instance.getMovieName()).withListener(this);
                            }
                        }
                        );
                    }
                    else
                    {
                        if (!isExtensionRecordListen)
                        {
                            if (!isEffectShuttle && tagImage.getClickMedias() != null)
                            {
                                readyAndPlay(PlayOrder.RANDOM);
                            }
                        }

                        List<SetVar> setvar_list = tagImage.getClickSetVars();
                        if (setvar_list != null && setvar_list.Count > 0)
                        {
                            // The button keeps its own checked state here: the first click writes
                            // each set-var's first value, the next click writes the second value,
                            // and so on.
                            check = !check;
                            string pathx;
                            if (check)
                            {
                                pathx = tagImage.getImagePath(1).getPath();
                            }
                            else
                            {
                                pathx = tagImage.getImagePath(0).getPath();
                            }
                            Log.d(TAG, "tagImage.path=" + pathx);
                            if (setvar_list != null)
                            {
                                foreach (SetVar setvar in setvar_list)
                                {
                                    TagPlayer.getInstance().setVar(setvar.getVar(), check ? setvar.getValue() : setvar.getValue2());
                                }
                            }
                        }
                        if (hasEffect(EffectType.BULDING))
                        {
                            Singleton<EffectManager>.Instance.AddEffect<MyBulgingEffect>(this.gameObject).Init(EffectType.BULDING.getName());
                        }
                        else if (hasEffect(EffectType.ZOOM_AUDIO))
                        {
                            Singleton<EffectManager>.Instance.RemoveEffect(this.gameObject, EffectType.ZOOM_AUDIO.getName());
                            if (scaleox == 0)
                            {
                                scaleox = transform.localScale.x;
                            }
                            Singleton<EffectManager>.Instance.AddEffect<MyZoomSimpleEffect>(this.gameObject).Init(EffectType.ZOOM_AUDIO.getName(), (scaleox * 1.15f), true);
                        }

                        // Before moving to the click page, any translation overlay is destroyed
                        // and the list is cleared, so that it does not carry over to the next
                        // page.
                        if (tagImage.getClickPage() != null)
                        {
                            if (Screenton<ScreenLearn>.Instance.TransObjects.Count > 0)
                            {
                                for (int i = 0; i < Screenton<ScreenLearn>.Instance.TransObjects.Count; i++)
                                {
                                    DestroyImmediate(Screenton<ScreenLearn>.Instance.TransObjects[i]);
                                }
                                Screenton<ScreenLearn>.Instance.TransObjects.Clear();
                            }
                            TagPlayer.getInstance().setNextPageInfo(new NextPageInfo(tagImage.getClickPage().getPageid(), getToBeNext().Value));
                        }
                    }
                }
            }
        }

        Log.d(TAG, "var.studycheck.cnt=" + TagPlayer.getInstance().getVarInt("var.studycheck.cnt", 0));
        // clicked is reset on every path through doClick, including the toast and no-op paths.
        clicked = false;
    }

    /// <summary>
    /// Preloads every non-null image path of the tag under the lock, with no callback. This only
    /// warms the resource manager's cache.
    /// </summary>
    public override void loadResources()
    {
        lock (this.lockObject)
        {
            for (int i = 0; i < tagImage.getImagePaths().Count; i++)
            {
                if (tagImage.getImagePath(i) != null)
                {
                    Scenegleton<ResManager>.Instance.getJSpriteFromDynamic(tagImage.getImagePath(i).getPath(), true, pageName, System.DateTime.Now, true, null);
                }
            }
        }
    }

    /// <summary>
    /// Computed once from the BUTTON_LEFT effect and passed as the second argument of every
    /// NextPageInfo built from a click page.
    /// </summary>
    bool? getToBeNext()
    {
        if (!toBeNext.HasValue)
        {
            toBeNext = hasEffect(EffectType.BUTTON_LEFT);
        }
        return toBeNext;
    }

    override
    public List<Effect> pickEffectList()
    {
        return tagImage.getEffectList();
    }

    /// <summary>
    /// Computed once from the FLOATING effect. Floating and WaitLoad depend on it.
    /// </summary>
    override
    public bool isFloating()
    {
        if (!floating.HasValue)
        {
            floating = hasEffect(EffectType.FLOATING);
        }
        return floating.Value;
    }

    /// <summary>
    /// Reacts to the end of effects started with this object as listener, matching on effect type
    /// and name. Every case returns false.
    /// </summary>
    public bool onEffectStop(JEffect jeffect, string command)
    {
        Log.d(TAG, "effect_stopped  (jeffect=" + jeffect.getName() + ")");
        // When the clicking timer ends, image 0 is restored and a 300 clickaction timer follows.
        // That timer's end applies the variables and page.
        if (jeffect is TimerEffect && jeffect.getName().Equals("clicking"))
        {
            Scenegleton<ResManager>.Instance.getJSpriteFromDynamic(tagImage.getImagePath(0).getPath(), true, this.pageName, System.DateTime.Now, false,
                delegate (Sprite sprite)
                {
                    this.Image.sprite = sprite;
                }
            );
            Singleton<EffectManager>.Instance.AddEffect<TimerEffect>(this.gameObject).Init("clickaction", 300d).withListener(this);
        }
        else if (jeffect is TimerEffect && jeffect.getName().Equals("clickaction"))
        {
            List<SetVar> setvar_list = this.tagImage.getClickSetVars();
            if (setvar_list != null && setvar_list.Count > 0)
            {
                Scenegleton<ResManager>.Instance.getJSpriteFromDynamic(tagImage.getImagePath(0).getPath(), true, this.pageName, System.DateTime.Now, false,
                    delegate (Sprite sprite)
                    {
                        this.Image.sprite = sprite;
                    }
                );
                if (setvar_list != null)
                {
                    foreach (SetVar var in setvar_list)
                    {
                        TagPlayer.getInstance().setVar(var.getVar(), var.getValue());
                    }
                }
            }
            else
            {
                Scenegleton<ResManager>.Instance.getJSpriteFromDynamic(tagImage.getImagePath(0).getPath(), true, this.pageName, System.DateTime.Now, false,
                    delegate (Sprite sprite)
                    {
                        this.Image.sprite = sprite;
                    }
                );

                if (setvar_list != null)
                {
                    foreach (SetVar var in setvar_list)
                    {
                        TagPlayer.getInstance().setVar(var.getVar(), var.getValue2());
                    }
                }
            }

            if (this.tagImage.getClickPage() != null)
            {
                TagPlayer.getInstance().setNextPageInfo(new NextPageInfo(this.tagImage.getClickPage().getPageid(), getToBeNext().Value));
            }
        }
        else if (jeffect is TimerEffect && jeffect.getName().Equals(EFFECT_INPUT))
        {
            if (this.tagImage.getInputNextPage() != null)
            {
                TagPlayer.getInstance().setNextPageInfo(new NextPageInfo(this.tagImage.getInputNextPage(), true));
            }
        }
        else if (jeffect is AudioPlayDelayEffect)
        {
            if (hasEffect(EffectType.ZOOM_AUDIO))
            {
                Singleton<EffectManager>.Instance.RemoveEffect(this.gameObject, EffectType.ZOOM_AUDIO.getName());
                Singleton<EffectManager>.Instance.AddEffect<MyZoomSimpleEffect>(this.gameObject).Init(EffectType.ZOOM_AUDIO.getName(), scaleox, false);
            }
        }
        else if (jeffect is MyZoomSimpleEffect)
        {
            if (!(jeffect as MyZoomSimpleEffect).isZoomIn())
            {
                Debug.Log("EFFECT STOP");
            }
        }
        else if (jeffect.hasName(EFFECT_NAME_SHUTTLE_GO))
        {
            print("EFFECT_NAME_SHUTTLE_GO end");
            Singleton<SpriteManager>.Instance.SetFrame(this.Image, 1f, true);
        }
        else if (jeffect.hasName(EFFECT_NAME_SHUTTLE_COME))
        {
            print("EFFECT_NAME_SHUTTLE_COME end");
            Singleton<SpriteManager>.Instance.SetFrame(this.Image, 0f, true);
        }

        return false;
    }

    override
    public string pickID()
    {
        if (this.tagImage == null)
        {
            return null;
        }
        return this.tagImage.getID();
    }

    override
    public string pickBindID()
    {
        if (this.tagImage == null)
        {
            return null;
        }
        return this.tagImage.getBindID();
    }

    /// <summary>
    /// Returns 0 when there is no layer. A layer that is present is assumed to carry a number.
    /// </summary>
    override
    public int pickLayer()
    {
        if (this.tagImage == null || tagImage.getLayer() == null)
        {
            return 0;
        }
        return tagImage.getLayer().getLayerNum().Value;
    }

    public string pickInputMode()
    {
        if (this.tagImage == null)
        {
            return null;
        }
        return this.tagImage.getInputMode();
    }

    /// <summary>
    /// Only the tag's first group counts.
    /// </summary>
    public Group pickGroup()
    {
        if (this.tagImage == null)
        {
            return null;
        }
        return this.tagImage.getGroup(0);
    }

    /// <summary>
    /// False when there is no group or the group has no name. Otherwise it is an exact,
    /// case-sensitive name match.
    /// </summary>
    public bool isInGroup(string groupName)
    {
        Group group = this.pickGroup();
        if (group == null || group.getName() == null)
        {
            return false;
        }
        return group.getName().Equals(groupName);
    }

    /// <summary>
    /// Plays with zero delay as an effect that reports to this object, so onEffectStop can undo the
    /// zoom when the audio ends.
    /// </summary>
    public void play(AudioSource mplayer, string url)
    {
        Singleton<EffectManager>.Instance.AddEffect<AudioPlayDelayEffect>(this.gameObject).Init(url, mplayer, 0).withListener(this);
    }

    /// <summary>
    /// RANDOM picks any click media, and FIRST, SECOND and THIRD ask for index 0, 1 and 2 where the
    /// list is long enough.
    /// </summary>
    enum PlayOrder : int
    {
        RANDOM = 0,
        FIRST = 1,
        SECOND = 2,
        THIRD = 3
    }

    /// <summary>
    /// Picks a click-media index, clears the current clip, then loads the chosen clip and plays it.
    /// With no click media it does nothing. The lock covers only the choice and the request; the
    /// load callback runs later, outside it.
    /// </summary>
    void readyAndPlay(PlayOrder playOrder)
    {
        lock (lockObject)
        {
            int mediaIdx = 0;
            int num = tagImage.getClickMediaSize();
            if (num > 0)
            {
                // The translation layout always plays entry 1, whatever order was asked for.
                // Otherwise RANDOM draws uniformly from 0 to num-1, SECOND falls back to 0 with
                // one entry, and THIRD falls back to the last entry: with num 2 it gives 1. FIRST
                // keeps 0.
                if (tagImage.getClickMedia(0) == "TRANSLATION" && num >= 3)
                {
                    mediaIdx = 1;
                }
                else if (playOrder == PlayOrder.RANDOM)
                {
                    mediaIdx = UnityEngine.Random.Range(0, num);
                }
                else if (playOrder == PlayOrder.SECOND)
                {
                    mediaIdx = (num >= 2 ? 1 : 0);
                }
                else if (playOrder == PlayOrder.THIRD)
                {
                    mediaIdx = (num >= 3 ? 2 : num - 1);
                }

                // The old clip is cleared first, so that the previous sound cannot be replayed
                // while the new one loads.
                if (mplayer != null)
                {
                    mplayer.clip = null;
                }

                Scenegleton<ResManager>.Instance.getMediaPlayerFromDynamic(tagImage.getClickMedia(mediaIdx), true, pageName, System.DateTime.Now,
                   delegate (AudioClip mplayer)
                   {
                       // The callback's parameter shadows the field. this.mplayer is the shared
                       // AudioSource, added on the first clip that loads, and the callback returns
                       // at once if the model was released in the meantime.
                       if (tagImage == null) return;
                       if (mplayer != null)
                       {
                           if (this.mplayer == null)
                           {
                               this.mplayer = this.gameObject.AddComponent<AudioSource>();
                           }
                           this.mplayer.clip = mplayer;
                           this.play(this.mplayer, tagImage.getClickMedia(mediaIdx));
                       }
                   }
               );
            }
        }
    }
}
