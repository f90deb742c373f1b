/// <summary>
/// Pairs a sound index with a private URL, which is returned raw or mapped through
/// FlashXmlFunc.forService to a path under CONTENTS_DIR.
/// </summary>
public class SNT_sound
{
    public int? SNT_sound_idx;
    private string SNT_sound_url;

    public SNT_sound(int? SNT_sound_idx, string SNT_sound_url)
    {
        this.SNT_sound_idx = SNT_sound_idx;
        this.SNT_sound_url = SNT_sound_url;
    }

    public string getUrl()
    {
        return SNT_sound_url;
    }

    public string getUrlForService()
    {
        return FlashXmlFunc.forService(SNT_sound_url);
    }

    public string toString()
    {
        return SNT_sound_idx + "/" + SNT_sound_url;
    }
}
