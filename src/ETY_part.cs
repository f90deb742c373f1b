/*
 * Groups one etymology part: its info, its sibling words, its Chinese-character data and its
 * media.
 */
using System;
using System.Collections.Generic;

public class ETY_part{
    /// <summary>
    /// Starts non-null, so getEntry returns null only if this field is cleared or ety_text is
    /// unset.
    /// </summary>
    public ETY_infos ety_infos = new ETY_infos();
    public List<ETY_sibling> ety_siblings = new List<ETY_sibling>();
    public ETY_chineses ety_chineses;
    public ETY_multi ety_multi;

	public String getEntry() {
		if(this.ety_infos == null) return null;
		return this.ety_infos.ety_text;
	}
	public String toString() {
		// Null parts become empty text, but every slash is kept, so the result always has four
		// slots.
		return (this.ety_infos==null?"":this.ety_infos.ToString())+"/"+(this.ety_chineses==null?"":this.ety_chineses.ToString())+"/"+(this.ety_multi==null?"":this.ety_multi.ToString())+"/"+this.ety_siblings;
	}
}
