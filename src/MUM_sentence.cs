/*
 * Holds an example sentence's text, meaning and sound list for one meaning of a word.
 */
using System;
using System.Collections.Generic;

public class MUM_sentence{

    public String MUM_SNT_text;
    public String MUM_SNT_meaning;
    /// <summary>
    /// Not initialized, so getSoundSize returns 0 and hasSound returns false until a list is
    /// assigned.
    /// </summary>
    public List<MUM_SNT_sound> MUM_SNT_sound_List;

    public String toString(){
        return this.MUM_SNT_text+"/"+this.MUM_SNT_meaning+"/"+this.MUM_SNT_sound_List;
    }   

    public int getSoundSize() {
        if(this.MUM_SNT_sound_List == null) return 0;
        return this.MUM_SNT_sound_List.Count;
	}

	public Boolean hasSound() {
        return this.getSoundSize()>0;
	}

}
