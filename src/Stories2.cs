using System;
using System.Collections.Generic;

/**
 * A class that handles intormation about stori.
 */
public class Stories2{

    public List<Story2> story_List = new List<Story2>();

    public int getSize(){
        // Returns 0 when the list has been set to null.
        if(this.story_List == null) return 0;
        return this.story_List.Count;
    }

    /// <summary>
    /// True only when at least one story exists.
    /// </summary>
    public Boolean isValid(){
        return this.getSize() > 0;
    }
}
