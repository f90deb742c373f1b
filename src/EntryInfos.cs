/*
 * Holds a dictionary entry's index, text, meaning, description and short meaning, with getters for
 * the text fields.
 */
using System;

/**
 * A class that handles intormation about EntryInfos.
 */
public class EntryInfos{
	/// <summary>
	/// Nullable, but both filled constructors take a plain int, so only the parameterless
	/// constructor leaves it null.
	/// </summary>
	public int? ENT_idx;
	public String ENT_text;
	public String ENT_meaning;
	public String ENT_description;
	public String ENT_shortMeaning;

	public EntryInfos(){
	}

	/// <summary>
	/// Chains to the five-argument constructor, leaving description and short meaning null.
	/// </summary>
	public EntryInfos(int ENT_idx, String ENT_text, String ENT_meaning) :this(ENT_idx , ENT_text, ENT_meaning, null, null){
	}

	public EntryInfos(int ENT_idx, String ENT_text, String ENT_meaning, String ENT_description, String ENT_shortMeaning){
		this.ENT_idx = ENT_idx;
		this.ENT_text = ENT_text;
		this.ENT_meaning = ENT_meaning;
		this.ENT_description = ENT_description;
		this.ENT_shortMeaning = ENT_shortMeaning;
	}
	public String toString() {
		// For new EntryInfos(3, "go", "move") this yields "3/go/move//", since the two null fields
		// become empty text.
		return this.ENT_idx +"/"+ this.ENT_text +"/"+ this.ENT_meaning +"/"+ this.ENT_description +"/"+ this.ENT_shortMeaning;
	}

	public String getEntText() {
		return this.ENT_text;
	}
	public String getEntMeaning() {
		return this.ENT_meaning;
	}
	public String getShortMeaning() {
		return this.ENT_shortMeaning;
	}
	public String getDescription() {
        return this.ENT_description;
	}

}
