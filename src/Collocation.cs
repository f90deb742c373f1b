/*
 * Holds one collocation sentence: a type code matching the SNT_TYPE constants, an index, text,
 * meaning, and lists of sounds and images. The index accessors check bounds and return null
 * instead of indexing out of range.
 */
using System.Collections.Generic;

public class Collocation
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

    public int getImgSize()
    {
        if (SNT_IMGs == null) return 0;
        return SNT_IMGs.Count;
    }

    public int getSoundSize()
    {
        if (SNT_sounds == null) return 0;
        return SNT_sounds.Count;
    }

    /// <summary>
    /// Returns null for a null list, negative i, or i at or past Count; with two sounds, i 1 gives
    /// the second sound's getUrlForService and i 2 gives null.
    /// </summary>
    public string getSoundUrl_forService(int i)
    {
        if (SNT_sounds == null || i < 0 || SNT_sounds.Count <= i) return null;
        return SNT_sounds[i].getUrlForService();
    }

    public string getImgUrl_forService(int i)
    {
        if (SNT_IMGs == null || i < 0 || SNT_IMGs.Count <= i) return null;
        return SNT_IMGs[i].getImgUrl_forService();
    }

    /// <summary>
    /// The two lists are concatenated as List objects, not as their elements.
    /// </summary>
    public string toString()
    {
        return SNT_type + "/" +
                SNT_idx + "/" +
                SNT_text + "/" +
                SNT_meaning + "/" +
                SNT_sounds + "/" +
                SNT_IMGs;
    }

}
