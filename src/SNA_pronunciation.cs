/*
 * Pairs a synonym or antonym pronunciation index with a private URL, returned raw or through
 * FlashXmlFunc.forService.
 */
using System;

public class SNA_pronunciation {
    public int? SNA_PRO_idx;
    /// <summary>
    /// Private; assigned only by the constructor.
    /// </summary>
    String SNA_PRO_url;

    public SNA_pronunciation(int? SNA_PRO_idx, String SNA_PRO_url) {
        this.SNA_PRO_idx = SNA_PRO_idx;
        this.SNA_PRO_url = SNA_PRO_url;
    }

    public String getProUrl() {
        return SNA_PRO_url;
    }

    public String getProUrlForService() {
        return FlashXmlFunc.forService(SNA_PRO_url);
    }

    public String toString() {
        return SNA_PRO_idx+"/"+SNA_PRO_url;
    }
}
