/// <summary>
/// Holds a movie URL and an image URL under an index, each returned raw or mapped through
/// FlashXmlFunc.forService.
/// </summary>
public class SituatedLearning
{
    public int? SIT_idx;

    private string SIT_url;

    private string IMG_url;

    public SituatedLearning()
    {
    }

    public SituatedLearning(int? sIT_idx, string sIT_url, string iMG_url)
    {
        SIT_idx = sIT_idx;
        SIT_url = sIT_url;
        IMG_url = iMG_url;
    }

    public string getImageUrl()
    {
        return IMG_url;
    }

    public string getMovieUrl()
    {
        return SIT_url;
    }

    /// <summary>
    /// Only null counts as missing; an empty string counts as a URL.
    /// </summary>
    public bool hasImageUrl()
    {
        return IMG_url != null;
    }

    public string getImageUrl_forService()
    {
        return FlashXmlFunc.forService(IMG_url);
    }

    public bool hasMovieUrl()
    {
        return SIT_url != null;
    }

    /// <summary>
    /// After mapping, every ".swf" in the path becomes ".mp4", so "m/a.swf" gives
    /// "/CONTENTS/m/a.mp4".
    /// </summary>
    public string getMovieUrl_forService()
    {
        string url = FlashXmlFunc.forService(SIT_url);

        if (url == null)
        {
            return null;
        }

        return url.Replace(".swf", ".mp4");
    }

    public string toString()
    {
        return SIT_url + "/" + SIT_url + "/" + IMG_url;
    }
}
