/*
 * Describes a wise saying with its text, meaning, sounds, source, explanation, image and a
 * point-up question, and reports whether it has sounds and a non-blank source.
 */
using System;
using System.Collections.Generic;

public class WiseSaying{

    public bool? isReview;
    public int? wiseSaying_idx;
    public String WIS_text;
    public String WIS_meaning;
    /// <summary>
    /// Starts empty, so add works at once and hasSound stays false until the first sound is added.
    /// </summary>
    public List<WIS_sound> WIS_sound_List = new List<WIS_sound>();
    public WIS_source WIS_source;
    public String WIS_explanation;
    public String WIS_image_url;

    public WisePointUpChance pointUpChance;

    public String toString(){
        return this.wiseSaying_idx+"/"+this.WIS_text+"/"+this.WIS_meaning+"/"+this.WIS_sound_List+"/"+this.WIS_source+"/"+this.WIS_explanation+"/"+this.WIS_image_url+"/"+this.pointUpChance;
    }   
	
	public int getSoundSize(){
        if(this.WIS_sound_List == null) return 0;
        return this.WIS_sound_List.Count;
	}

	public void add(WIS_sound obj){
        this.WIS_sound_List.Add(obj);
		
	}

	public Boolean hasSound() {
        return this.getSoundSize()>0;
	}

	public Boolean hasSource(){
        // The checks run left to right and stop at the first false one, so a null source or null
        // text never reaches Trim; text made only of spaces, such as "  ", also gives false.
        return this.WIS_source!=null && this.WIS_source.WIS_source_text!=null && !(this.WIS_source.WIS_source_text.Trim().Equals(""));
	}

	public String getImageUrlForService(){
        return FlashXmlFunc.forService(this.WIS_image_url);
    }
}
