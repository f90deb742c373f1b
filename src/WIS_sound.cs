/*
 * Pairs a wise-saying sound index with a private URL, which callers get raw or through
 * FlashXmlFunc.forService.
 */
using System;

public class WIS_sound{
    public int? WIS_sound_idx;
    /// <summary>
    /// Private; set only by the constructor.
    /// </summary>
    String WIS_sound_url;


	public WIS_sound(int? WIS_sound_idx, String WIS_sound_url){
        this.WIS_sound_idx = WIS_sound_idx;
        this.WIS_sound_url = WIS_sound_url;
	}

    public String getSoundUrl() {
        return WIS_sound_url;
    }

    public String getSoundUrlForService() {
        return FlashXmlFunc.forService(WIS_sound_url);
    }
    public String toString() {
        return this.WIS_sound_idx+"/"+this.WIS_sound_url;
    }
}
