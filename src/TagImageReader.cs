/*
 * Builds a TagImage from an IMAGE line. The root value becomes the list of image files, and each
 * known property is read and converted through TagReader's make helpers before any of them is
 * applied. A converted value is set only when present, so TagImage keeps its own defaults for
 * missing properties. CLICKABLE carries two values, a condition at index 0 and an error message at
 * index 1, and they are read separately.
 */
using System;
using System.Collections.Generic;

public class TagImageReader : TagReader
{
    public const string SPECIAL_RECORD = "$RECORD";
    public const string SPECIAL_RECORD_PLAY = "$RECORD_PLAY";

    public TagImageReader(String root)
        : base(root)
    {
    }

    public string pickClickable_error()
    {
        // Reads the second value of CLICKABLE (condition|message), index 1.
        return getValue("CLICKABLE", 1);
    }
    /// <summary>
    /// An empty string counts as absent, so the error message is set only when it has text.
    /// </summary>
    public bool isValidClickableError()
    {
        string val = pickClickable_error();
        return !(val == null || val.Equals(""));
    }

    public override string getTagName()
    {
        return "IMAGE";
    }

    public override Tag loadTag()
    {
        string id = getValue("ID");
        string bindId = getValue("BIND_ID");
        // The root value, which is the text of the tag line, is split into the image file list.
        string[] file = makeList(getRoot());
        Libs.Align align = TagReader.makeAlign(getValue("ALIGN"));
        float? angle = getValueFloat("ANGLE", DefaultInt.ZERO);
        // Reads the first value of BORDER, with DefaultInt.ZERO passed as the fallback.
        int? border = getValueInt("BORDER", 0, DefaultInt.ZERO);
        NextPage clickPage = TagReader.makeNextPage(getValue("CLICK_PAGE"));
        string[] clickMedias = TagReader.makeList(getValue("CLICK_MEDIAS"));
        // Only the condition part of CLICKABLE is read here; the message part goes through
        // pickClickable_error.
        Condition clickable = TagReader.makeCondition(getValue("CLICKABLE", 0));
        List<SetVar> clickSetvars = makeClickSetvarList(getValueList("CLICK_SETVAR"));
        bool selected = getValueBoolean("SELECTED");
        Delay delay = TagReader.makeDelay(getValue("DELAY"));
        Extension extension = TagReader.makeExtension(getValue("EXTENSION"));
        string inputMode = getValue("INPUT_MODE");
        NextPage inputNextPage = TagReader.makeNextPage(getValue("INPUT_NEXT_PAGE"));
        List<Effect> effectList = TagReader.makeEffectList(getValueList("EFFECT"));
        Font font = TagReader.makeFont(getValue("FONT"));
        List<Group> groupList = TagReader.makeGroupList(getValueList("GROUP"));
        Label label = TagReader.makeLabel(getValue("LABEL"));
        Libs.Align labelAlign = TagReader.makeAlign(getValue("LABEL_ALIGN"));
        Layer layer = TagReader.makeLayer(getValue("LAYER"));
        NextPage mediaNextPage = TagReader.makeNextPage(getValue("MEDIA_NEXT_PAGE"));
        TextTitle msgbox = TagReader.makeTextTitle(getValue("MSGBOX"));
        Position position = TagReader.makePosition(getValue("POSITION"));
        TagImage tag = new TagImage(file);
        if (id != null)
        {
            tag.setID(id);
        }
        if (bindId != null)
        {
            tag.setBindID(bindId);
        }
        if (align != null)
        {
            tag.setAlign(align);
        }
        if (angle != null)
        {
            tag.setAngle(angle);
        }
        // The null check lets the nullable border be cast to int.
        if (border != null)
        {
            tag.setBorder((int)border);
        }
        if (clickPage != null)
        {
            tag.setClickPage(clickPage);
        }
        if (clickMedias != null)
        {
            tag.setClickMedias(clickMedias);
        }
        if (clickable != null)
        {
            tag.setClickable(clickable);
        }
        // The error message is read from the properties again, apart from the condition read at
        // the top.
        if (isValidClickableError())
        {
            tag.setClickableError(pickClickable_error());
        }
        if (clickSetvars != null)
        {
            tag.setClickSetVars(clickSetvars);
        }
        // SELECTED is applied only when true, so a false value leaves TagImage's default
        // untouched.
        if (selected)
        {
            tag.setSelected(selected);
        }
        if (delay != null)
        {
            tag.setDelay(delay);
        }
        if (extension != null)
        {
            tag.setExtension(extension);
        }
        if (inputMode != null)
        {
            tag.setInputMode(inputMode);
        }
        if (inputNextPage != null)
        {
            tag.setInputNextPage(inputNextPage);
        }
        if (effectList != null)
        {
            tag.setEffectList(effectList);
        }
        if (font != null)
        {
            tag.setFont(font);
        }
        if (groupList != null)
        {
            // The fluent withGroupList is used as a setter here, and its return value is ignored.
            tag.withGroupList(groupList);
        }
        if (label != null)
        {
            tag.setLabel(label);
        }
        if (labelAlign != null)
        {
            tag.setLabelAlign(labelAlign);
        }
        if (layer != null)
        {
            tag.setLayer(layer);
        }
        if (mediaNextPage != null)
        {
            tag.setMediaNextPage(mediaNextPage);
        }
        if (msgbox != null)
        {
            tag.setMsgbox(msgbox);
        }
        if (position != null)
        {
            tag.setPosition(position);
        }
        // Sets the inherited loaded flag; DorlebexReader.tagRead skips readers whose isLoaded() is
        // true.
        this.loaded = true;
        return tag;
    }
}
