/*
 * Holds everything needed to show one interactive image: its image paths plus optional layout,
 * text, click behaviour, timing and navigation settings. Each setting has a setter, and most have
 * a with-method that returns the same instance so calls can be chained. Some getters return a
 * default such as 0, 100 or DEFAULT when the setting is absent. List-valued settings are created
 * lazily by private make helpers, so those lists stay null until something is added. clone
 * rebuilds a new instance by copying or cloning the settings one at a time through the same
 * setters and add methods.
 */
using System;
using System.Collections.Generic;
using Libs;
using UnityEngine;

public class TagImage : Tag
{
    /// <summary>
    /// PairSound and Loaded are public fields that clone does not carry over to the copy.
    /// </summary>
    public TagSound PairSound;
    public bool Loaded;
    private List<ImagePath> image_paths;
    /// <summary>
    /// Nullable so that an unset angle can be told apart from an angle of zero; clone copies it
    /// only when it is set.
    /// </summary>
    private float? angle;
    private Align align; // ALIGN
    private int border; // BORDER
    private NextPage clickPage; // CLICK
    private List<string> clickMedias; // CLICK
    private Condition clickable; // CLICKABLE
    private string clickable_error; // CLICKABLE_ERROR
    private List<SetVar> clickSetvars; // CLICKSETVAR
    private Delay delay; // DELAY
    private List<Effect> effectList; // EFFECT
    private Extension extension; // EXTENSION
    private Font font; // FONT
    private List<Group> groupList; // GRPAHGROUP
    private string inputMode; // INPUT
    private NextPage inputNextPage; // INPUT_NEXT
    private Label label; // LABEL
    private Align labelAlign; // LABEL ALIGN
    private NextPage mediaNextPage; // MEDIA_NEXT
    private TextTitle msgbox; // MSGBOX
    private Position position; // POSITION
    private bool selected; // SELECTED
    private bool etyArrow; // Entity arrow
    /// <summary>
    /// Starts at zero and is not copied by clone, so a copy always starts at zero.
    /// </summary>
    private Vector2 revisionPos = Vector2.zero;

    public void setRevisionPos(Vector2 pos)
    {
        this.revisionPos = pos;
    }

    public Vector2 getRevisionPos()
    {
        return this.revisionPos;
    }

    public TagImage() : base()
    {
    }

    public TagImage(List<ImagePath> paths) : base()
    {
        // The given list is stored as is, so later changes made through either reference are seen
        // by both.
        this.image_paths = paths;
    }

    public TagImage(params ImagePath[] paths) : base()
    {
        // The capacity matches the argument count; unlike addImagePath, duplicates and nulls among
        // the arguments are kept.
        makeImagePaths(paths.Length);
        foreach (ImagePath path in paths)
        {
            image_paths.Add(path);
        }
    }

    public TagImage(params string[] paths) : base()
    {
        makeImagePaths(paths.Length);
        foreach (string path in paths)
        {
            // Each string is turned into an ImagePath through ImagePath.make before it is stored.
            image_paths.Add(ImagePath.make(path));
        }
    }

    public bool hasImagePath()
    {
        return image_paths != null && image_paths.Count > 0;
    }

    public void addImagePath(string path)
    {
        addImagePath(ImagePath.make(path));
    }

    public void addImagePath(ImagePath path)
    {
        // A list with room for ten is created only if none exists yet; an existing list is reused
        // and keeps its entries.
        makeImagePaths(10);
        // Null paths are ignored, and so are paths already present as judged by Equals.
        if (path != null && !image_paths.Contains(path))
        {
            image_paths.Add(path);
        }
    }

    /// <summary>
    /// All the make helpers follow this pattern: create the list on first need and return the same
    /// list afterwards. The length argument is only an initial capacity, not a limit.
    /// </summary>
    private List<ImagePath> makeImagePaths(int length)
    {
        if (image_paths == null)
        {
            image_paths = new List<ImagePath>(length);
        }
        return image_paths;
    }

    private List<Group> makeGroup(int length)
    {
        if (groupList == null)
        {
            groupList = new List<Group>(length);
        }
        return groupList;
    }

    private List<string> makeClickMedias(int length)
    {
        if (clickMedias == null)
        {
            clickMedias = new List<string>(length);
        }
        return clickMedias;
    }

    private List<SetVar> makeClickSetvars(int length)
    {
        if (clickSetvars == null)
        {
            clickSetvars = new List<SetVar>(length);
        }
        return clickSetvars;
    }

    public List<ImagePath> getImagePaths()
    {
        return image_paths;
    }

    public ImagePath getImagePath(int idx = 0)
    {
        // A missing list or an out-of-range index yields null; the default index 0 gives the first
        // path.
        if (image_paths == null || idx < 0 || idx >= image_paths.Count)
        {
            return null;
        }
        return image_paths[idx];
    }

    // BORDER

    public int getBorder()
    {
        return border;
    }

    public void setBorder(int border)
    {
        this.border = border;
    }

    public TagImage withBorder(int border)
    {
        setBorder(border);
        return this;
    }

    // CLICK

    public NextPage getClickPage()
    {
        return clickPage;
    }

    public void setClickPage(NextPage clickPage)
    {
        this.clickPage = clickPage;
    }

    public void setClickPage(string pageid)
    {
        // These overloads wrap the page id, and optionally a delay, in a new NextPage.
        setClickPage(new NextPage(pageid));
    }

    public void setClickPage(string pageid, int delay)
    {
        setClickPage(new NextPage(pageid, delay));
    }

    public TagImage withClickPage(NextPage clickPage)
    {
        setClickPage(clickPage);
        return this;
    }

    public TagImage withClickPage(string pageid)
    {
        setClickPage(new NextPage(pageid));
        return this;
    }

    public TagImage withClickPage(string pageid, int delay)
    {
        setClickPage(new NextPage(pageid, delay));
        return this;
    }

    public void setClickMedias(List<string> urls)
    {
        // Replaces the list reference outright, so any duplicates in the given list are kept.
        this.clickMedias = urls;
    }

    public void setClickMedias(params string[] urls)
    {
        // Appends to any existing list instead of replacing it, and makes no duplicate check,
        // unlike addClickMedia.
        makeClickMedias(urls.Length);
        foreach (string url in urls)
        {
            clickMedias.Add(url);
        }
    }

    public void addClickMedia(string url)
    {
        makeClickMedias(10);
        // Null urls and urls already listed are skipped, so adding "a" twice leaves a single
        // entry.
        if (url != null && !clickMedias.Contains(url))
        {
            clickMedias.Add(url);
        }
    }

    public bool hasClickMedias()
    {
        return clickMedias != null && clickMedias.Count > 0;
    }

    public List<string> getClickMedias()
    {
        return this.clickMedias;
    }

    public string getClickMedia(int idx)
    {
        if (clickMedias == null || idx < 0 || idx >= clickMedias.Count)
        {
            return null;
        }
        return clickMedias[idx];
    }

    public int getClickMediaSize()
    {
        // Reports 0 when no click media list has been created.
        if (clickMedias == null)
        {
            return 0;
        }
        return clickMedias.Count;
    }

    // CLICKABLE

    public void setClickable(Condition condition)
    {
        clickable = condition;
    }

    public void setClickable(string var, ConditionSign sign, string value)
    {
        // Builds the Condition from the variable, sign and value so the caller does not have to.
        setClickable(new Condition(var, sign, value));
    }

    public void setClickableError(string error)
    {
        clickable_error = error;
    }

    public Condition getClickable()
    {
        return clickable;
    }

    public string getClickableError()
    {
        return clickable_error;
    }

    public void setSelected(bool selected)
    {
        this.selected = selected;
    }

    public bool getSelected()
    {
        return this.selected;
    }

    public void setEtyArrow(bool arrow)
    {
        this.etyArrow = arrow;
    }

    public bool getEtyArrow()
    {
        return this.etyArrow;
    }

    // CLICKSETVAR

    public void setClickSetVars(List<SetVar> setvars)
    {
        clickSetvars = setvars;
    }

    /// <summary>
    /// No duplicate check: each call appends a new SetVar, even for a variable already listed.
    /// </summary>
    public void addClickSetvar(string var, string value)
    {
        makeClickSetvars(10);
        clickSetvars.Add(new SetVar(var, value));
    }

    public void addClickSetvar(string var, string value, string value2)
    {
        makeClickSetvars(10);
        clickSetvars.Add(new SetVar(var, value, value2));
    }

    public List<SetVar> getClickSetVars()
    {
        return clickSetvars;
    }

    // DELAY

    public Delay getDelay()
    {
        return delay;
    }

    public int getDelay_Start()
    {
        // With no delay set, both the start and the end read as 0.
        if (delay == null)
        {
            return 0;
        }
        return delay.getStart();
    }
    
    public int getDelay_End()
    {
        if (delay == null)
        {
            return 0;
        }
        return delay.getEnd();
    }

    public void setDelay(Delay delay)
    {
        this.delay = delay;
    }

    public void setDelay(int delayStart)
    {
        setDelay(new Delay(delayStart));
    }

    public void setDelay(int delayStart, int delayEnd)
    {
        setDelay(new Delay(delayStart, delayEnd));
    }

    public TagImage withDelay(float delay)
    {
        // The cast truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1; the result is
        // stored as a start-only Delay.
        return withDelay((int)delay);
    }

    public TagImage withDelay(int delay)
    {
        setDelay(delay);
        return this;
    }

    // FONT

    public Font getFont()
    {
        return font;
    }

    public string getFont_Color()
    {
        if (font == null)
        {
            return null;
        }
        return font.getColor();
    }

    public string getFont_Color2()
    {
        if (font == null)
        {
            return null;
        }
        return font.getColor2();
    }

    public int getFont_Size()
    {
        if (font == null)
        {
            // Without a font the size reads as 100, while both color getters return null.
            return 100;
        }
        return font.getSize();
    }

    public void setFont(Font font)
    {
        this.font = font;
    }

    public void setFont(int size)
    {
        setFont(new Font(size));
    }

    public void setFont(int size, string color)
    {
        setFont(new Font(size, color));
    }

    public void setFont(int size, string color, string color2)
    {
        setFont(new Font(size, color, color2));
    }

    public TagImage withFont(int size)
    {
        setFont(size);
        return this;
    }

    public TagImage withFont(int size, string color)
    {
        setFont(size, color);
        return this;
    }
    public TagImage withFont(int size, string color, string color2)
    {
        setFont(new Font(size, color, color2));
        return this;
    }

    // LABEL

    public void setLabel(Label label)
    {
        this.label = label;
    }

    public void setLabel(string text)
    {
        setLabel(new Label(text));
    }

    public void setLabel(string text, int x, int y)
    {
        setLabel(new Label(text, x, y));
    }

    public Label getLabel()
    {
        return label;
    }

    public int getLabel_X()
    {
        if (label == null)
        {
            return 0;
        }
        return label.getX();
    }

    public int getLabel_Y()
    {
        if (label == null)
        {
            return 0;
        }
        return label.getY();
    }

    public string getLabel_Text()
    {
        if (label == null)
        {
            return null;
        }
        return label.getText();
    }

    public TagImage withLabel(string text)
    {
        setLabel(text);
        return this;
    }

    public TagImage withLabel(string text, int x, int y)
    {
        setLabel(new Label(text, x, y));
        return this;
    }

    public void setLayer(int layerNum)
    {
        // Wraps the number in a new Layer and passes it to setLayer(Layer).
        setLayer(new Layer(layerNum));
    }

    // POSITION
    public Position getPosition()
    {
        return position;
    }

    public void setPosition(Position position)
    {
        this.position = position;
    }

    public void setPosition(int vx, int vy)
    {
        setPosition(new Position(vx, vy));
    }

    public void setPosition(int vx, int vy, string width, string height)
    {
        // The width and height strings are each handed to the MinMaxInt string constructor.
        setPosition(new Position(vx, vy, new MinMaxInt(width), new MinMaxInt(height)));
    }

    public void setPosition(int vx, int vy, MinMaxInt width, MinMaxInt height)
    {
        setPosition(new Position(vx, vy, width, height));
    }

    public void setPosition(int vx, int vy, MinMaxInt width, MinMaxInt height, bool isFull)
    {
        setPosition(new Position(vx, vy, width, height, isFull));
    }

    public TagImage withPosition(int vx, int vy)
    {
        setPosition(new Position(vx, vy));
        return this;
    }

    public TagImage withPosition(int vx, int vy, string width, string height)
    {
        setPosition(new Position(vx, vy, new MinMaxInt(width), new MinMaxInt(height)));
        return this;
    }

    public TagImage withPosition(int vx, int vy, MinMaxInt width, MinMaxInt height)
    {
        setPosition(new Position(vx, vy, width, height));
        return this;
    }

    public TagImage withPosition(int vx, int vy, MinMaxInt width, MinMaxInt height, bool isFull)
    {
        setPosition(new Position(vx, vy, width, height, isFull));
        return this;
    }

    // EFFECT

    private List<Effect> makeEffectList(int length)
    {
        if (effectList == null)
        {
            effectList = new List<Effect>(length);
        }
        return effectList;
    }

    public TagImage addEffect(Effect effect)
    {
        // Effects are appended in call order and duplicates are allowed; the list is created on
        // first use.
        makeEffectList(10).Add(effect);
        return this;
    }

    public TagImage addEffect(EffectType effectType, params string[] param)
    {
        return addEffect(new Effect(effectType, param));
    }

    public TagImage withEffect(Effect effect)
    {
        addEffect(effect);
        return this;
    }

    public TagImage withEffect(EffectType effectType, params string[] param)
    {
        addEffect(new Effect(effectType, param));
        return this;
    }

    public bool hasEffect(Effect effect)
    {
        // False when no effect list exists; otherwise Contains decides by Equals.
        return effectList != null && effectList.Contains(effect);
    }

    public bool hasEffect(EffectType effectType)
    {
        if (effectList == null)
        {
            return false;
        }
        // True as soon as any one effect has the given type; with no list at all the answer is
        // false.
        return effectList.FindIndex(effect => effect.getEffectType() == effectType) != -1;
    }

    public Effect getEffect(int idx)
    {
        if (effectList == null || idx < 0 || idx >= effectList.Count)
        {
            return null;
        }
        return effectList[idx];
    }

    public List<Effect> getEffectList()
    {
        return effectList;
    }
    public void setEffectList(List<Effect> list)
    {
        // Replaces the list reference outright, which drops any effects added before.
        this.effectList = list;
    }

    // ALIGN
    public void setAlign(Align align)
    {
        this.align = align;
    }

    public void setAlign(Halign align)
    {
        setAlign(new Align(align));
    }

    public void setAlign(Valign valign)
    {
        setAlign(new Align(valign));
    }

    public Align getAlign()
    {
        return align;
    }

    public Halign getAlign_Halign()
    {
        if (align == null)
        {
            // With no align set, both directions report DEFAULT rather than null.
            return Halign.DEFAULT;
        }
        return align.getHalign();
    }

    public Valign getAlign_Valign()
    {
        if (align == null)
        {
            return Valign.DEFAULT;
        }
        return align.getValign();
    }

    public TagImage withAlign(Align align)
    {
        setAlign(align);
        return this;
    }

    public TagImage withAlign(Halign halign)
    {
        setAlign(new Align(halign));
        return this;
    }

    public TagImage withAlign(Valign valign)
    {
        setAlign(new Align(valign));
        return this;
    }

    public TagImage withAlign(Halign halign, Valign valign)
    {
        setAlign(new Align(halign, valign));
        return this;
    }

    // ANGLE

    public float? getAngle()
    {
        return angle;
    }

    public void setAngle(float? angle)
    {
        this.angle = angle;
    }

    public TagImage withAngle(float angle)
    {
        setAngle(angle);
        return this;
    }

    // LABEL ALIGN
    public Align getLabelAlign()
    {
        return labelAlign;
    }

    public Halign getLabelAlign_halign()
    {
        // Unlike getAlign_Halign and getAlign_Valign, these return null when no label align is
        // set.
        if (labelAlign == null)
        {
            return null;
        }
        return labelAlign.getHalign();
    }

    public Valign getLabelAlign_valign()
    {
        if (labelAlign == null)
        {
            return null;
        }
        return labelAlign.getValign();
    }

    public void setLabelAlign(Align align)
    {
        labelAlign = align;
    }

    public void setLabelAlign(Halign halign)
    {
        setLabelAlign(new Align(halign));
    }

    public void setLabelAlign(Valign valign)
    {
        setLabelAlign(new Align(valign));
    }

    public void setLabelAlign(Halign halign, Valign valign)
    {
        setLabelAlign(new Align(halign, valign));
    }

    public TagImage withLabelAlign(Align align)
    {
        setLabelAlign(align);
        return this;
    }

    public TagImage withLabelAlign(Halign halign)
    {
        setLabelAlign(new Align(halign));
        return this;
    }

    public TagImage withLabelAlign(Valign valign)
    {
        setLabelAlign(new Align(valign));
        return this;
    }

    public TagImage withLabelAlign(Halign halign, Valign valign)
    {
        setLabelAlign(new Align(halign, valign));
        return this;
    }

    // INPUT
    public void setInputMode(string inputMode)
    {
        this.inputMode = inputMode;
    }

    public string getInputMode()
    {
        return inputMode;
    }

    public TagImage withInputMode(string inputMode)
    {
        setInputMode(inputMode);
        return this;
    }

    // INPUT NEXT
    public NextPage getInputNextPage()
    {
        return inputNextPage;
    }

    public void setInputNextPage(NextPage inputNextPage)
    {
        this.inputNextPage = inputNextPage;
    }

    public void setInputNextPage(string pageid, int delay)
    {
        setInputNextPage(new NextPage(pageid, delay));
    }

    public TagImage withInputNextPage(NextPage inputNextPage)
    {
        setInputNextPage(inputNextPage);
        return this;
    }

    public TagImage withInputNextPage(string pageid, int delay)
    {
        setInputNextPage(new NextPage(pageid, delay));
        return this;
    }

    // EXTENSION
    public void setExtension(Extension extension)
    {
        this.extension = extension;
    }

    public Extension getExtension()
    {
        return extension;
    }

    public TagImage withExtension(Extension extension)
    {
        setExtension(extension);
        return this;
    }

    // GRPAHGROUP

    public List<Group> getGroupList()
    {
        return groupList;
    }

    public Group getGroup(int idx)
    {
        if (groupList == null || idx < 0 || idx >= groupList.Count)
        {
            return null;
        }
        return groupList[idx];
    }

    public TagImage addGroup(Group group)
    {
        // Groups are appended in call order without a duplicate check.
        makeGroup(10).Add(group);
        return this;
    }

    public TagImage addGroup(string groupName, params string[] param)
    {
        // The group name and parameters are wrapped in a new Group before it is appended.
        makeGroup(10).Add(new Group(groupName, param));
        return this;
    }

    public void setGroupList(List<Group> groupList)
    {
        this.groupList = groupList;
    }

    // MEDIA_NEXT

    public NextPage getMediaNextPage()
    {
        return mediaNextPage;
    }

    public void setMediaNextPage(NextPage nextPage)
    {
        this.mediaNextPage = nextPage;
    }

    public void setMediaNextPage(string pageid)
    {
        setMediaNextPage(new NextPage(pageid));
    }

    public void setMediaNextPage(string pageid, int delay)
    {
        setMediaNextPage(new NextPage(pageid, delay));
    }

    public void setMediaNextPage(string pageid, int delay, string targetGroup)
    {
        setMediaNextPage(new NextPage(pageid, delay, targetGroup));
    }

    public TagImage withMediaNextPage(string page)
    {
        setMediaNextPage(page);
        return this;
    }

    public TagImage withMediaNextPage(string page, int delay)
    {
        setMediaNextPage(page, delay);
        return this;
    }

    // MSGBOX

    public TextTitle getMsgbox()
    {
        return msgbox;
    }

    public void setMsgbox(TextTitle msgbox)
    {
        this.msgbox = msgbox;
    }

    public TagImage withMsgBox(TextTitle msgbox)
    {
        setMsgbox(msgbox);
        return this;
    }

    // WITHERS

    public TagImage withFont(Font font)
    {
        setFont(font);
        return this;
    }

    public TagImage withLabel(Label label)
    {
        setLabel(label);
        return this;
    }

    public TagImage withPosition(Position position)
    {
        setPosition(position);
        return this;
    }

    public TagImage withLayer(int layerNum)
    {
        setLayer(layerNum);
        return this;
    }

    public TagImage withLayer(Layer layer)
    {
        setLayer(layer);
        return this;
    }

    // CLICKMEDIA
    public TagImage withClickMedia(string url)
    {
        addClickMedia(url);
        return this;
    }

    public TagImage withGroupList(List<Group> groupList)
    {
        // Stores the list directly, as setGroupList does, and replaces any groups added before.
        this.groupList = groupList;
        return this;
    }

    public override string ToString()
    {
        // Shows the image paths joined by commas.
        return typeof(TagImage).Name + " [urls=" + string.Join(",", image_paths) + "]";
    }

    /// <summary>
    /// The copy is built through the public setters and add methods. Nested settings that have a
    /// clone method are cloned. Effects, groups and the extension are the same objects in both
    /// instances. Fields not handled here, such as clickable_error, msgbox, etyArrow, revisionPos
    /// and the public fields, keep their defaults in the copy.
    /// </summary>
    public override object clone()
    {
        TagImage tag = new TagImage();
        // Paths go through addImagePath, so nulls and duplicates are dropped. An empty source list
        // leaves the copy's list null, because nothing is added to it.
        if (image_paths != null)
        {
            foreach (ImagePath path in image_paths)
            {
                tag.addImagePath(path);
            }
        }
        if (ID != null)
        {
            tag.setID(ID);
        }
        if (bindID != null)
        {
            tag.setBindID(bindID);
        }
        if (align != null)
        {
            tag.setAlign(align.clone());
        }
        if (angle != null)
        {
            // The nullable float is a value type, so the copy gets its own value.
            tag.setAngle(angle);
        }
        tag.setBorder(border);
        if (clickable != null)
        {
            tag.setClickable(clickable.clone());
        }
        if (clickMedias != null)
        {
            // addClickMedia drops duplicates, so a source list of "a","a" becomes just "a" in the
            // copy.
            foreach (string clickMedia in clickMedias)
            {
                tag.addClickMedia(clickMedia);
            }
        }
        if (clickPage != null)
        {
            tag.setClickPage(clickPage.clone());
        }
        // Set directly on the copy's field rather than through setSelected.
        tag.selected = this.selected;
        if (clickSetvars != null)
        {
            foreach (SetVar setVar in clickSetvars)
            {
                // Each SetVar is rebuilt from its three parts, so the copy holds new SetVar
                // objects.
                tag.addClickSetvar(setVar.getVar(), setVar.getValue(), setVar.getValue2());
            }
        }
        if (delay != null)
        {
            tag.setDelay(delay.clone());
        }
        // A non-null but empty effect list is not carried over, and the copy's list then stays
        // null.
        if (effectList != null && effectList.Count > 0)
        {
            foreach (Effect effect in effectList)
            {
                tag.addEffect(effect);
            }
        }
        if (extension != null)
        {
            // The same Extension object ends up shared by both instances.
            tag.setExtension(getExtension());
        }
        if (font != null)
        {
            tag.setFont(font.clone());
        }
        // As with effects, an empty group list leaves the copy's list null, and each group object
        // is shared rather than cloned.
        if (groupList!= null && groupList.Count > 0)
        {
            foreach (Group group in groupList)
            {
                tag.addGroup(group);
            }
        }
        if (inputMode != null)
        {
            tag.setInputMode(inputMode);
        }
        if (inputNextPage != null)
        {
            tag.setInputNextPage(inputNextPage.clone());
        }
        if (label != null)
        {
            tag.setLabel(label.clone());
        }
        if (labelAlign != null)
        {
            tag.setLabelAlign(labelAlign.clone());
        }
        if (layer !=null)
        {
            tag.setLayer(layer.clone());
        }
        if (mediaNextPage !=null)
        {
            tag.setMediaNextPage(mediaNextPage.clone());
        }
        if (position != null)
        {
            tag.setPosition(position.clone());
        }
        return tag;
    }

    public override bool isValid()
    {
        return image_paths != null && image_paths.Count > 0;
    }

    /// <summary>
    /// Stricter than the overload above: the index must be in range, the entry must be non-null and
    /// its path must be non-null.
    /// </summary>
    public bool isValid(int idx)
    {
        return image_paths != null && idx >= 0 && idx < image_paths.Count && image_paths[idx] != null && image_paths[idx].getPath() != null;
    }
}
