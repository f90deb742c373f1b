/*
 * Holds the source of a wise saying as a text and a detail.
 */
using System;

public class WIS_source{
    public String WIS_source_text;
    public String WIS_source_detail;

	public WIS_source(){}

    public WIS_source(String WIS_source_text, String WIS_source_detail) {
        this.WIS_source_text = WIS_source_text;
        this.WIS_source_detail = WIS_source_detail;
    }

	public String toString() {
        // Null parts print as empty text, so an instance made with the parameterless constructor
        // gives "/".
        return this.WIS_source_text+"/"+this.WIS_source_detail;
    }
}
