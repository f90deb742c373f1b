/*
 * Pairs the index of an irregular noun's base-form pronunciation with its private sound URL.
 */
using System;

public class IRN_INF_pronunciation {
    public int IRN_INF_PRO_idx;
    /// <summary>
    /// Private; set only by the constructor and read through getProUrl or getProUrlForService.
    /// </summary>
    String IRN_INF_PRO_url;

    public IRN_INF_pronunciation(int IRN_INF_PRO_idx, String IRN_INF_PRO_url) {
        this.IRN_INF_PRO_idx = IRN_INF_PRO_idx;
        this.IRN_INF_PRO_url = IRN_INF_PRO_url;
    }

    public String getProUrl() {
        return IRN_INF_PRO_url;
    }

    public String getProUrlForService() {
        return FlashXmlFunc.forService(IRN_INF_PRO_url);
    }

    public String toString() {
        return IRN_INF_PRO_idx+"/"+IRN_INF_PRO_url;
    }
}
