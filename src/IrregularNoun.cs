/*
 * Describes an irregular noun with its base and other form texts, its meaning and its
 * pronunciations.
 */
using System;

public class IrregularNoun{

    public int? IRN_idx;
    public String IRN_INF_text;
    public String IRN_text;
    public String IRN_meaning;

    public IRN_pronunciations IRN_pronunciations;

    public String toString(){
        return this.IRN_idx+"/"+this.IRN_INF_text+"/"+this.IRN_text+"/"+this.IRN_meaning+"/"+this.IRN_pronunciations;
    }   
    	
    /// <summary>
    /// Delegates to IRN_pronunciations, so the base-form sound counts too; with no pronunciation
    /// object the count is 0.
    /// </summary>
    public int getSoundSize(){
        if(this.IRN_pronunciations == null) return 0;
        return this.IRN_pronunciations.getSoundSize();
    }

	public Boolean hasSound(){
        return this.getSoundSize()>0;
	}

}
