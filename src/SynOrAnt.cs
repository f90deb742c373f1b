/*
 * Describes a synonym or antonym with index, text, meaning, pronunciations and an example
 * sentence.
 */
using System;
using System.Collections.Generic;

public class SynOrAnt{
    public int? SNA_idx;
    public String SNA_text;
    public String SNA_meaning;

    public List<SNA_pronunciation> SNA_prounciation_List = new List<SNA_pronunciation>();
    /// <summary>
    /// Starts as an empty SNA_sentence, so hasSentence is true even when that sentence has no text,
    /// unless this field is set to null.
    /// </summary>
    public SNA_sentence SNA_sentence = new SNA_sentence();

	public String toString(){
        return this.SNA_idx+"/"+this.SNA_text+"/"+this.SNA_meaning+"/"+this.SNA_prounciation_List+"/"+this.SNA_sentence;
	}   
    public int getSoundSize() {
        if(this.SNA_prounciation_List == null) return 0;
        return this.SNA_prounciation_List.Count;
    }

	public Boolean hasSound() {
        return this.getSoundSize() > 0;
    }

	public Boolean hasSentence() {
        return this.SNA_sentence != null;
    }

    /// <summary>
    /// Appends to SNA_prounciation_List; duplicates are kept, and each one raises getSoundSize by
    /// one.
    /// </summary>
    public void add(SNA_pronunciation obj){
        this.SNA_prounciation_List.Add(obj);
        
	}
}
