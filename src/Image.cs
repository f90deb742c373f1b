/// <summary>
/// Holds an image's index, optional sequence number and URL, and maps the URL to a service path
/// through FlashXmlFunc.forService.
/// </summary>
public class Image
{
    public int? IMG_idx;
    public int? IMG_seq;
    public string IMG_url;

    public Image()
    {
    }

    public Image(int IMG_idx, string IMG_url)
        : this(IMG_idx, null, IMG_url)
    {
    }

    public Image(int? IMG_idx, int? IMG_seq, string IMG_url)
    {
        this.IMG_idx = IMG_idx;
        this.IMG_seq = IMG_seq;
        this.IMG_url = IMG_url;
    }

    public string getImgUrl()
    {
        return this.IMG_url;
    }

    public string getImgUrl_forService()
    {
        return FlashXmlFunc.forService(IMG_url);
    }

    /// <summary>
    /// Joins the fields with "/", leaving out the sequence when it is null. Index 3 with URL
    /// "a.png" gives "3/a.png", and with sequence 2 gives "3/2/a.png".
    /// </summary>
    public string toString()
    {
        return IMG_idx + (IMG_seq != null ? "/" + IMG_seq : "") + "/" + IMG_url;
    }
}
