/*
 * Builds a TagMovie from a MOVIE line, using the root value as the movie URL and adding ID, DELAY,
 * LAYER, LOOP_NUM and MEDIA_NEXT_PAGE. The pick methods read single property values. loadTag
 * itself uses only pickUrl and pickLoopNum and converts the other properties through TagReader
 * helpers.
 */
using System;
using System.Text;

public class TagMovieReader : TagReader
{
    protected String url;

    public TagMovieReader(String root)
        : base(root)
    {
    }

    public string pickID()
    {
        return getValue("ID", 0);
    }

    public string pickDelay()
    {
        return getValue("DELAY");
    }

    public int pickLayer()
    {
        return getValueInt("DELAY", DefaultInt.FIVE);
    }

    public int pickLoopNum()
    {
        return getValueInt("LOOP_NUM", DefaultInt.ONE);
    }

    public string pickMediaNextPage()
    {
        return getValue("MEDIA_NEXT_PAGE", 0);
    }

    /// <summary>
    /// Second value of MEDIA_NEXT_PAGE as an int, with DefaultInt.ZERO passed as the fallback.
    /// </summary>
    public int pickMediaNextPage_Delay()
    {
        return getValueInt("MEDIA_NEXT_PAGE", 1, DefaultInt.ZERO);
    }

    public string pickUrl()
    {
        return root;
    }

    public override string getTagName()
    {
        return "MOVIE";
    }

    /// <summary>
    /// StringBuilder.Append adds nothing for a null string, so missing values leave only the
    /// separators.
    /// </summary>
    public override String ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(pickUrl()).Append(",");
        sb.Append(pickDelay()).Append(", ").Append(pickMediaNextPage());
        return sb.ToString();
    }

    public override Tag loadTag()
    {
        // makeFirst reduces the ID property to a single identifier.
        string id = TagReader.makeFirst(getValue("ID"));
        Delay delay = TagReader.makeDelay(getValue("DELAY"));
        Layer layer = TagReader.makeLayer(getValue("LAYER"));
        int loopNum = this.pickLoopNum();
        NextPage mediaNextPage = TagReader.makeNextPage(getValue("MEDIA_NEXT_PAGE"));
        TagMovie tag = new TagMovie(this.pickUrl());
        if (id != null)
        {
            tag.setID(id);
        }
        if (delay != null)
        {
            tag.setDelay(delay);
        }
        if (layer != null)
        {
            tag.setLayer(layer);
        }
        // The loop count is always set, unlike the optional values around it, because pickLoopNum
        // returns a plain int.
        tag.setLoopNum(loopNum);
        if (mediaNextPage != null)
        {
            tag.setMediaNextPage(mediaNextPage);
        }
        this.loaded = true;
        return tag;
    }
}
