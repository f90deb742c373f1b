/*
 * Builds a text tag from a TEXT line whose root holds the text to display. The pick* accessors
 * read single properties or columns for direct use. loadTag turns ID, BIND_ID, ALIGN, every EFFECT
 * entry, DELAY, FONT, LAYER and POSITION into value objects through the base make* helpers. Each
 * value is applied only when its property is present, and loadTag then sets loaded.
 */
using Libs;
using System.Collections.Generic;

public class TagTextReader : TagReader
{
    public TagTextReader(string text) : base(text)
    {
    }

    public TagTextReader(string text, List<Property> list) : base(text, list)
    {
    }

    /// <summary>
    /// The argument is not read; the reader starts with a null root and an empty property list.
    /// </summary>
    public TagTextReader(TagImageReader tagImage) : base(null)
    {
    }

    /// <summary>
    /// The new reader gets its own text but shares this reader's property list object, so a
    /// property added to either is seen by both.
    /// </summary>
    public TagTextReader clone(string text)
    {
        return new TagTextReader(text, this.getList());
    }

    public string pickID()
    {
        return this.getValue("ID", 0);
    }

    public string pickDelay()
    {
        return this.getValue("DELAY");
    }

    public int pickDelay_start()
    {
        return this.getValueInt("DELAY", 0, DefaultInt.ZERO);
    }

    public int pickDelay_end()
    {
        return this.getValueInt("DELAY", 1, DefaultInt.ZERO);
    }

    public Font pickFont()
    {
        return makeFont(this.getValue("FONT"));
    }

    public string pickPosition()
    {
        return this.getValue("POSITION");
    }

    public int pickPosition_x()
    {
        return this.getValueInt("POSITION", 0, DefaultInt.FIVE_HUNDRED);
    }

    public int pickPosition_y()
    {
        return this.getValueInt("POSITION", 1, DefaultInt.FIVE_HUNDRED);
    }

    /// <summary>
    /// Unlike makeAlign, this does not retry the columns in swapped order when neither is
    /// recognised.
    /// </summary>
    public Align pickAlign()
    {
        return new Align(Halign.getOrDefault(this.getValue("ALIGN", 0)), Valign.getOrDefault(this.getValue("ALIGN", 1)));
    }

    public Halign pickHalign()
    {
        return this.pickAlign().getHalign();
    }

    public Valign pickValign()
    {
        return this.pickAlign().getValign();
    }

    /// <summary>
    /// This defaults to DefaultInt.ONE, whereas loadTag leaves the layer unset when LAYER is
    /// missing.
    /// </summary>
    public int pickLayer()
    {
        return this.getValueInt("LAYER", DefaultInt.ONE);
    }

    public string pickEffect()
    {
        return this.getValue("EFFECT", 0);
    }

    public string pickEffect_Param1()
    {
        return this.getValue("EFFECT", 1);
    }

    public string pickEffect_Param2()
    {
        return this.getValue("EFFECT", 2);
    }

    public string pickEffect_Param3()
    {
        return this.getValue("EFFECT", 3);
    }

    public string pickText()
    {
        return this.getRoot();
    }

    public override string getTagName()
    {
        return "TEXT";
    }

    public override Tag loadTag()
    {
        string id = this.getValue("ID");
        string bindID = this.getValue("BIND_ID");
        // Only the first column of root becomes the text, so anything after a pipe or backslash is
        // dropped.
        string line = makeFirst(this.getRoot());
        Align align = makeAlign(this.getValue("ALIGN"));
        // Every EFFECT property is used in the order added; with none, the list is null and no
        // effects are set.
        List<Effect> effectList = makeEffectList(this.getValueList("EFFECT"));
        Delay delay = makeDelay(this.getValue("DELAY"));
        Font font = makeFont(this.getValue("FONT"));
        Layer layer = makeLayer(this.getValue("LAYER"));
        Position position = makePosition(this.getValue("POSITION"));
        TagText tag = new TagText(line);
        if (id != null)
        {
            tag.setID(id);
        }
        if (bindID != null)
        {
            tag.setBindID(bindID);
        }
        if (align != null)
        {
            tag.setAlign(align);
        }
        if (effectList != null)
        {
            tag.setEffectList(effectList);
        }
        if (delay != null)
        {
            tag.setDelay(delay);
        }
        if (font != null)
        {
            tag.setFont(font);
        }
        if (layer != null)
        {
            tag.setLayer(layer);
        }
        if (position != null)
        {
            tag.setPosition(position);
        }
        this.loaded = true;
        return tag;
    }
}
