/*
 * Pairs an entry's info with its pronunciations for review, giving null-safe access to the entry
 * fields.
 */
using System;
using System.Collections.Generic;

public class ReviewWord{
    public List<Pronunciation> pronunciation_List = new List<Pronunciation>();
    public EntryInfos entryInfos = new EntryInfos();

	/// <summary>
	/// Returns empty text only when entryInfos is null; an entryInfos that exists but has no text
	/// still gives null.
	/// </summary>
	public String getEntry(){
        if(this.entryInfos == null){
            return ("");
        }
        return entryInfos.ENT_text;
	}
	/// <summary>
	/// Gives 0 when entryInfos is null, but null for the initial EntryInfos, whose index is unset.
	/// </summary>
	public int? getEntryidx(){
        if(this.entryInfos == null){
            return 0;
        }
        return entryInfos.ENT_idx;
	}
    public String getShortMeaning(){
        if(this.entryInfos == null){
            return "";
        }
        return entryInfos.ENT_shortMeaning;
    }


    public int getPronunciationSize(){
        if(this.pronunciation_List == null) return 0;
        return this.pronunciation_List.Count;
	}

	public Boolean hasPronunciation(){
        return this.getPronunciationSize()>0;
	}

	public void add(Pronunciation obj){
        this.pronunciation_List.Add(obj);
       
	}
}
