/*
 * Pairs a sound index with a private sentence-sound URL for a synonym or antonym example sentence.
 */
using System;

public class SNA_SNT_sound{
    public int? SNA_SNT_sound_idx;
    /// <summary>
    /// Private; set only through the constructor and read via getSntSoundUrl or
    /// getSntSoundUrlForService.
    /// </summary>
    String SNA_SNT_sound_url;

	public SNA_SNT_sound(int? SNA_SNT_sound_idx, String SNA_SNT_sound_url){
        this.SNA_SNT_sound_idx = SNA_SNT_sound_idx;
        this.SNA_SNT_sound_url = SNA_SNT_sound_url;
	}

    public String getSntSoundUrl() {
        return SNA_SNT_sound_url;
    }

    public String getSntSoundUrlForService() {
        return FlashXmlFunc.forService(SNA_SNT_sound_url);
    }
	public String toString() {
        return this.SNA_SNT_sound_idx+"/"+this.SNA_SNT_sound_url;
    }
}
