/*
 * Holds an irregular verb pronunciation's index and URL, and returns the URL raw or through
 * FlashXmlFunc.forService.
 */
using System;

public class IRV_pronunciation{
    public int? IRV_PRO_idx;
    public String IRV_PRO_url;

    public String getProUrl(){
        return IRV_PRO_url;
    }

    public String getProUrlForService(){
        return FlashXmlFunc.forService(IRV_PRO_url);
    }

    public String toString(){
        return this.IRV_PRO_idx+"/"+this.IRV_PRO_url;
    }      
}
