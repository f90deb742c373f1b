/*
 * Turns an AUTO_NEXT_PAGE line into a TagAutoNextPage by splitting the root value into sub-values:
 * the first names the target page and the second gives the delay. DorlebexReader builds this tag
 * as soon as the tag ends, even when it defers other readers.
 */
using System;

public class TagAutoNextPageReader : TagReader
{
    public TagAutoNextPageReader(string root)
        : base(root)
    {
    }

    public override string getTagName()
    {
        return "AUTO_NEXT_PAGE";
    }

    public override Tag loadTag()
    {
        String[] param = TagReader.toSubValues(getRoot());
        string page = getSubValue(param, 0);
        // DefaultInt.ZERO is passed as the fallback for a missing second sub-value.
        int delay = getSubValueInt(param, 1, DefaultInt.ZERO);

        TagAutoNextPage tag = new TagAutoNextPage(page, delay);
        this.loaded = true;
        return tag;
    }
}
