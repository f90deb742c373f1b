/*
 * Pairs a sound index with a private sentence-sound URL for a multi-meaning example sentence.
 */
using System;

public class MUM_SNT_sound{
    public int? MUM_SNT_sound_idx;
    /// <summary>
    /// Private; set only through the constructor and read via getSntSoundUrl or
    /// getSntSoundUrlForService.
    /// </summary>
    String MUM_SNT_sound_url;


	public MUM_SNT_sound(int? MUM_SNT_sound_idx, String MUM_SNT_sound_url){
        this.MUM_SNT_sound_idx = MUM_SNT_sound_idx;
        this.MUM_SNT_sound_url = MUM_SNT_sound_url;
	}

    public String getSntSoundUrl() {
        return MUM_SNT_sound_url;
    }

    public String getSntSoundUrlForService() {
        return FlashXmlFunc.forService(MUM_SNT_sound_url);
    }

    public String toString() {
        return this.MUM_SNT_sound_idx+"/"+this.MUM_SNT_sound_url;
    }
}
