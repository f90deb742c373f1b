/*
 * Holds a set of irregular verbs with an index and a review flag.
 */
using System;
using System.Collections.Generic;

public class IrregularVerbs{

    public bool? isReview;
    public int? irregularVerbs_idx;
    /// <summary>
    /// Starts empty, so isValid is false until at least one verb is added.
    /// </summary>
    public List<IrregularVerb> irregularVerb_List = new List<IrregularVerb>();

    public String toString(){
        return this.irregularVerbs_idx+"/"+this.irregularVerb_List;
    }   
    	
    public int getSize(){
        if(this.irregularVerb_List == null) return 0;
        return this.irregularVerb_List.Count;
    }

    public Boolean isValid(){
        return this.getSize()>0;
    }
}
