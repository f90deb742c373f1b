/*
 * Holds one deeper-study sentence: review flag, two index fields, text, meaning, a list of sound
 * entries and a blank-count point-up object. DeeperSentence_sound keeps its URL private; the
 * constructor sets it and nothing changes it afterwards. That URL is read raw or through
 * FlashXmlFunc.forService.
 */
using System.Collections.Generic;

public class DeeperSentence
{
    public bool? isReview;
    public List<DeeperSentence_sound> SNT_sound_List = new List<DeeperSentence_sound>();
    public int? sentence_idx;
    public int? SNT_idx;
    public string SNT_text;
    public string SNT_meaning;
    public DeeperSentencePointUpChance pointUpChance;

    public string toString()
    {
        return sentence_idx + "/" + SNT_idx + "/" + SNT_text + "/" + SNT_meaning + "/" + SNT_sound_List;
    }

    /// <summary>
    /// A null sound list counts as 0 sounds, so hasSound is then false.
    /// </summary>
    public int getSoundSize()
    {
        if (SNT_sound_List == null) return 0;
        return SNT_sound_List.Count;
    }

    public bool hasSound()
    {
        return getSoundSize() > 0;
    }
}

public class DeeperSentencePointUpChance
{
    public int? blankNum;

    public string toString()
    {
        // A null blankNum prints as an empty string, because null concatenated with "" yields "".
        return blankNum + "";
    }
}
public class DeeperSentence_sound
{
    public int? SNT_sound_idx;
    private string SNT_sound_url;

    public DeeperSentence_sound(int? SNT_sound_idx, string SNT_sound_url)
    {
        this.SNT_sound_idx = SNT_sound_idx;
        this.SNT_sound_url = SNT_sound_url;
    }

    public string getSoundUrl()
    {
        return SNT_sound_url;
    }

    public string getSoundUrlForService()
    {
        return FlashXmlFunc.forService(SNT_sound_url);
    }

    public string toString()
    {
        return SNT_sound_idx + "/" + SNT_sound_url;
    }
}
