/*
 * Holds one pronunciation of an irregular noun form as an index and a public URL, readable raw or
 * through FlashXmlFunc.forService.
 */
using System;

public class IRN_pronunciation {
    public int? IRN_PRO_idx;
    public String IRN_PRO_url;          	
    /// <summary>
    /// Leaves the index null, while the two-argument constructor always sets it from a plain int.
    /// </summary>
    public IRN_pronunciation() {}

    public IRN_pronunciation(int IRN_PRO_idx, String IRN_PRO_url) {
        this.IRN_PRO_idx = IRN_PRO_idx;
        this.IRN_PRO_url = IRN_PRO_url;
    }

    public String getProUrl() {
        return IRN_PRO_url;
    }

    public String getProUrlForService() {
        return FlashXmlFunc.forService(IRN_PRO_url);
    }

    public String toString() {
        return IRN_PRO_idx+"/"+IRN_PRO_url;
    }
}
