/*
 * Builds a sound tag from a SOUND line whose root lists sound URLs. loadTag applies ID, BIND_ID,
 * DELAY, LAYER and STOP_NEXT_PAGE only when each is present. The loop count is always set, using
 * DefaultInt.ONE when LOOP_NUM is missing or not an integer.
 */
using System;

public class TagSoundReader : TagReader
{
    public TagSoundReader(string root) : base(root)
    {
    }

    public int pickLoopNum()
    {
        return this.getValueInt("LOOP_NUM", DefaultInt.ONE);
    }

    public string[] pickUrls()
    {
        if (this.getRoot() == null)
        {
            return null;
        }
        // Splits on the same backslash and pipe characters as toSubValues, and the URLs are left
        // untrimmed.
        return this.getRoot().Split("\\|".ToCharArray());
    }

    public override string getTagName()
    {
        return "SOUND";
    }

    public override Tag loadTag()
    {
        string[] urls = this.pickUrls();
        string id = this.getValue("ID");
        string bindID = this.getValue("BIND_ID");
        Delay delay = makeDelay(this.getValue("DELAY"));
        Layer layer = makeLayer(this.getValue("LAYER"));
        int loopNum = this.getValueInt("LOOP_NUM", DefaultInt.ONE);
        NextPage stopNextPage = makeNextPage(this.getValue("STOP_NEXT_PAGE"));
        TagSound tag = new TagSound(urls);
        if (id != null)
        {
            tag.setID(id);
        }
        if (bindID != null)
        {
            tag.setBindID(bindID);
        }
        if (delay != null)
        {
            tag.setDelay(delay);
        }
        if (layer != null)
        {
            tag.setLayer(layer);
        }
        tag.setLoopNum(loopNum);
        if (stopNextPage != null)
        {
            tag.setStopNextPage(stopNextPage);
        }
        this.loaded = true;
        return tag;
    }
}
