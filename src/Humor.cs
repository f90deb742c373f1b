/*
 * Holds one humor item's review flag, index and image list. getHumorSize counts images, with 0 for
 * a null list, and hasHumor is true when that count is above zero.
 */
using System.Collections.Generic;

public class Humor
{
    public bool? isReview;
    public int? humor_idx;
    public List<Humor_image> humorImage_List = new List<Humor_image>();

    public string toString()
    {
        return humor_idx + "/" + humorImage_List;
    }

    public int getHumorSize()
    {
        if (humorImage_List == null) return 0;
        return humorImage_List.Count;
    }

    public bool hasHumor()
    {
        return getHumorSize() > 0;
    }
}
