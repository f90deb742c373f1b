/*
 * Builds a TagConfig from the ALERT, AUTO_PASS_PAGE, AUTO_PILE and DELETE properties of a CONFIG
 * line. Alert, auto-pass page and delete list are set only when present, so TagConfig keeps its
 * own values for any that are missing.
 */
using System;
using System.Collections.Generic;

public class TagConfigReader : TagReader
{


    public TagConfigReader(String root)
        : base(root)
    {
    }

    public override string getTagName()
    {
        return "CONFIG";
    }

    public override Tag loadTag()
    {
        TextTitle alert = TagReader.makeTextTitle(getValue("ALERT"));
        AutoPassPage autoPassPage = TagReader.makeAutoPassPage(getValue("AUTO_PASS_PAGE"));
        bool autoPile = getValueBoolean("AUTO_PILE");
        List<string> deleteList = this.getValueList("DELETE");
        TagConfig tagConfig = new TagConfig();
        if (alert != null)
        {
            tagConfig.setAlert(alert);
        }
        if (autoPassPage != null)
        {
            tagConfig.setAutoPassPage(autoPassPage);
        }
        // Unlike the other settings, auto-pile is always written, so TagConfig's own starting
        // value never survives.
        tagConfig.setAutoPile(autoPile);
        if (deleteList != null)
        {
            tagConfig.setDeleteList(deleteList);
        }
        this.loaded = true;
        return tagConfig;
    }
}
