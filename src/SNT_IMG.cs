/// <summary>
/// Pairs an image index with a private URL, which is returned raw or mapped to a service path
/// through FlashXmlFunc.forService.
/// </summary>
public class SNT_IMG
{
    public int? SNT_IMG_idx;
    private string SNT_IMG_url;

    public SNT_IMG(int? sNT_IMG_idx, string sNT_IMG_url)
    {
        SNT_IMG_idx = sNT_IMG_idx;
        SNT_IMG_url = sNT_IMG_url;
    }

    public string getImgUrl()
    {
        return SNT_IMG_url;
    }

    public string getImgUrl_forService()
    {
        return FlashXmlFunc.forService(SNT_IMG_url);
    }

    public string toString()
    {
        return SNT_IMG_idx + "/" + SNT_IMG_url;
    }
}
