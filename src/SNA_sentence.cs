/*
 * Holds the example sentence for a synonym or antonym: its text, its meaning and a list of sound
 * entries.
 */
using System;
using System.Collections.Generic;

public class SNA_sentence{
    public String SNA_SNT_text;
    public String SNA_SNT_meaning;
    /// <summary>
    /// Starts empty under both constructors, so add can be called right away and getSoundSize
    /// starts at 0.
    /// </summary>
    public List<SNA_SNT_sound> SNA_SNT_sound_List = new List<SNA_SNT_sound>();

	public SNA_sentence(){}

    /// <summary>
    /// Sets only the text and meaning; sounds are added afterwards with add.
    /// </summary>
    public SNA_sentence(String SNA_SNT_text, String SNA_SNT_meaning) {
        this.SNA_SNT_text = SNA_SNT_text;
        this.SNA_SNT_meaning = SNA_SNT_meaning;
    }

    public String toString(){
        return this.SNA_SNT_text+"/"+this.SNA_SNT_meaning+"/"+this.SNA_SNT_sound_List;
    }   

    public int getSoundSize() {
        if(this.SNA_SNT_sound_List == null) return 0;
        return this.SNA_SNT_sound_List.Count;
	}

	public Boolean hasSound() {
        return this.getSoundSize()>0;
	}
    
	public void add(SNA_SNT_sound obj){
        this.SNA_SNT_sound_List.Add(obj);
        
	}
}
