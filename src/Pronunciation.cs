/// <summary>
/// Pairs a pronunciation index with a URL, which getProUrl_forService maps to a service path
/// through FlashXmlFunc.forService.
/// </summary>
public class Pronunciation
{
    public int? PRO_idx;
    public string PRO_url;

    public Pronunciation()
    {
    }

    public Pronunciation(int? PRO_idx, string PRO_url)
    {
        this.PRO_idx = PRO_idx;
        this.PRO_url = PRO_url;
    }

    public int? getProIdx()
    {
        return this.PRO_idx;
    }

    public string getProUrl()
    {
        return this.PRO_url;
    }

    public string getProUrl_forService()
    {
        return FlashXmlFunc.forService(PRO_url);
    }

    /// <summary>
    /// A null index prints as empty, giving "/url".
    /// </summary>
    public string toString()
    {
        return PRO_idx + "/" + PRO_url;
    }
}
