/*
 * Holds a set of irregular nouns with an index and a review flag, and reports whether any noun is
 * present.
 */
using System;
using System.Collections.Generic;

public class IrregularNouns{

    public bool? isReview;
    public int? irregularNouns_idx;
    /// <summary>
    /// Not initialized, so getSize returns 0 and isValid returns false until a list is assigned.
    /// </summary>
    public List<IrregularNoun> irregularNoun_List;

    public String toString(){
        return this.irregularNouns_idx+"/"+this.irregularNoun_List;
    }   
    	
    public int getSize(){
        if(this.irregularNoun_List == null) return 0;
        return this.irregularNoun_List.Count;
    }

    public Boolean isValid(){
        return this.getSize()>0;
    }
}
