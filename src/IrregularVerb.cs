/*
 * Describes an irregular verb by type, index, meaning, its three form texts and its
 * pronunciations.
 */
using System;

public class IrregularVerb{

    public String irvType;
    public int? IRV_idx;
    public String IRV_meaning;
    public String IRV_INF_text;
    public String IRV_PAS_text;
    public String IRV_PAP_text;

    public IRV_pronunciations IRV_pronunciations;

    public String toString(){
        return this.IRV_idx+"/"+this.IRV_meaning+"/"+this.IRV_INF_text+"/"+this.IRV_PAS_text+"/"+this.IRV_PAP_text+"/"+this.IRV_pronunciations;
    }   
    	
    /// <summary>
    /// Returns the pronunciation list's count, or 0 when there is no pronunciation object or its
    /// list is still null.
    /// </summary>
    public int getSoundSize() {
        if(this.IRV_pronunciations == null) return 0;
        return this.IRV_pronunciations.getSoundSize();
	}

	public Boolean hasSound() {
        return this.getSoundSize()>0;
	}

}
