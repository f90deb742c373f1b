/*
 * Holds one sentence's type, index, text and meaning along with its sound and image lists. It
 * offers null-safe counts and index-checked URL lookups, each passing the stored URL through that
 * item's forService mapping.
 */
using System;
using System.Collections.Generic;


public class Sentence
{
    public const int SNT_TYPE_SNT1 = 1;
    public const int SNT_TYPE_ONE = 2;
    public const int SNT_TYPE_SNT2 = 3;
    public int? SNT_type;
    public int? SNT_idx;
    public string SNT_text;
    public string SNT_meaning;
    public List<SNT_sound> SNT_sounds = new List<SNT_sound>();
    public List<SNT_IMG> SNT_IMGs = new List<SNT_IMG>();

    public string toString()
    {
        // The two lists print as their type names, not their contents.
        return SNT_type + "/" + SNT_idx + "/" + SNT_text + "/" + SNT_meaning + "/" + SNT_sounds + "/" + SNT_IMGs;
    }

    public int getImgSize()
    {
        return (SNT_IMGs == null) ? 0 : SNT_IMGs.Count;
    }

    public int getSoundSize()
    {
        return (SNT_sounds == null) ? 0 : SNT_sounds.Count;
    }

    public bool hasSound()
    {
        return getSoundSize() > 0;
    }

    public bool hasImage()
    {
        return getImgSize() > 0;
    }

    public string getFirstImageUrl_forService()
    {
        if (SNT_IMGs != null && SNT_IMGs.Count > 0)
        {
            return SNT_IMGs[0].getImgUrl_forService();
        }

        return null;
    }

    /// <summary>
    /// A negative or out-of-range index gives null rather than throwing.
    /// </summary>
    public string getSoundUrl_forService(int i)
    {
        if (SNT_sounds != null && i >= 0 && i < SNT_sounds.Count)
        {
            return SNT_sounds[i].getUrlForService();
        }

        return null;
    }

    public string getImgUrl_forService(int i)
    {
        if (SNT_IMGs != null && i >= 0 && i < SNT_IMGs.Count)
        {
            return SNT_IMGs[i].getImgUrl_forService();
        }

        return null;
    }
}
