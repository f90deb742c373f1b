/*
 * Describes a story with an index, a title, a layout, a review flag, a list of episodes and a
 * point-up question.
 */
using System;
using System.Collections.Generic;

/**
 * A class that handles intormation about stori.
 */
public class Story2{

    public bool? isReview;
    public int? story2_idx;
    public String story2Title;
    public String story2Layout;
    /// <summary>
    /// Not initialized; getEpisodeSize and hasEpisodes treat null as empty, giving 0 and false.
    /// </summary>
    public List<Episode> episode_List;
    public Stories2PointUpChance pointUpChance;

    public String toString(){
        return this.story2_idx+"/"+this.story2Title+"/"+this.story2Layout+"/"+this.episode_List.ToString()+"/"+this.pointUpChance;
    }

    public int getEpisodeSize() {
        if(this.episode_List == null) return 0;
        return this.episode_List.Count;
	}

	public Boolean hasEpisodes() {
        return this.getEpisodeSize()>0;
	}

	/// <summary>
	/// Appends to episode_List as it stands, so a list must be assigned first.
	/// </summary>
	public void add(Episode obj){
        this.episode_List.Add(obj);
        
	}
}
