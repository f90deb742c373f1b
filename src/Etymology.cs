/*
 * Combines an etymology's parts with an optional summary; toString prints a null summary as empty
 * text.
 */
using System;
using System.Collections.Generic;

public class Etymology{
    public List<ETY_part> ety_parts = new List<ETY_part>();
    public ETY_summary ety_summary;
	public String toString() {
		return this.ety_parts+"/"+(this.ety_summary==null?"":this.ety_summary.ToString());
	}
}
