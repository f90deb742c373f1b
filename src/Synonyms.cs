/*
 * Groups synonym or antonym entries under an index and a review flag, with one point-up question.
 */
using System;
using System.Collections.Generic;

public class Synonyms{

    public bool? isReview;
    public int? synonyms_idx;
    /// <summary>
    /// Starts empty, so add works at once and hasSynonym stays false until the first add.
    /// </summary>
    public List<SynOrAnt> synonym_List = new List<SynOrAnt>();

    public SNA_PointUpChance pointUpChance;

	public String toString(){
        return this.synonyms_idx+"/"+this.synonym_List+"/"+this.pointUpChance;
	}   
    public int getSynonymSize() {
        if(this.synonym_List == null) return 0;
        return this.synonym_List.Count;
    }

    public void add(SynOrAnt obj){
        this.synonym_List.Add(obj);
        
	}

	public Boolean hasSynonym() {
        return this.getSynonymSize() > 0;
    }
}
