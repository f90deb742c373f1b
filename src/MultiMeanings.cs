/*
 * Groups the meanings of a word with root data, a type, a review flag and two kinds of point-up
 * question.
 */
using System;
using System.Collections.Generic;

public class MultiMeanings{

    public bool? isReview;
    public int? multiMeanings_idx;
    public int? root_idx;
    public String root_meaning;
    public String root_detail;
    public String root_nar;
    public String type;
    /// <summary>
    /// Not initialized, so getSize returns 0 and isValid returns false until a list is assigned.
    /// </summary>
    public List<MultiMeaning> multiMeaning_List;

    public MultiPointUpChance pointUpChance;
    public MultiPointUpChance2 pointUpChance2;

   
    public int getSize(){
        if(this.multiMeaning_List == null) return 0;
        return this.multiMeaning_List.Count;
    }

    public Boolean isValid(){
        return this.getSize()>0;
    }
}
