/// <summary>
/// Holds one corner's index, text, optional COR_image and background music URL; the _forService
/// getters pass the raw URL, null included, to FlashXmlFunc.forService.
/// </summary>
public class Corner
{
    public int? COR_idx;
    public string COR_Text;
    public COR_image COR_image;
    public string COR_BGM_url;

    public string toString()
    {
        return COR_idx + "/" + COR_Text + "/" + COR_image + "/" + COR_BGM_url;
    }

    /// <summary>
    /// Null when the corner has no COR_image.
    /// </summary>
    public string getImgUrl()
    {
        if (COR_image == null) return null;
        return COR_image.COR_IMG_url;
    }

    public string getImgUrl_forService()
    {
        return FlashXmlFunc.forService(getImgUrl());
    }

    public string getCorBgmUrl()
    {
        return COR_BGM_url;
    }

    public string getCorBgmUrl_forService()
    {
        return FlashXmlFunc.forService(COR_BGM_url);
    }

}

/// <summary>
/// Image part of a corner: its URL and title, with raw and forService getters named getImgUrl and
/// getImageUrl_forService.
/// </summary>
public class COR_image
{
    public string COR_IMG_url;
    public string COR_IMG_title;

    public string getImgUrl()
    {
        return COR_IMG_url;
    }

    public string getImageUrl_forService()
    {
        return FlashXmlFunc.forService(COR_IMG_url);
    }

    public string toString()
    {
        return COR_IMG_url + "/" + COR_IMG_title;
    }
}
