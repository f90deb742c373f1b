using System;
using System.Collections.Generic;

/**
 * A class that handles intormation about humor.
 */
public class Humors{

    public List<Humor> humor_List = new List<Humor>();

    /// <summary>
    /// Returns 0 when the list has been set to null, so callers never need a null check.
    /// </summary>
    public int getSize(){
        if(this.humor_List == null) return 0;
        return this.humor_List.Count;
    }

    /// <summary>
    /// True only when at least one humor entry is present.
    /// </summary>
    public Boolean isValid(){
        return this.getSize() > 0;
    }

}
