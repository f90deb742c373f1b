/*
 * Stores the text, meaning and narration data of one etymology part, and offers its narration URL
 * either raw or passed through FlashXmlFunc.forService.
 */
using System;

public class ETY_infos{
	public String ety_text;
	public String ety_meaning;
	/// <summary>
	/// Private and set only by the four-argument constructor, so the parameterless constructor
	/// leaves it null and hasNarrationUrl returns false.
	/// </summary>
	String ety_narration_url;
	public int? ety_narration_duration;

	public ETY_infos(){
	}

	public ETY_infos(String ety_text, String ety_meaning, String ety_narration_url, int? ety_narration_duration){
		this.ety_text = ety_text;
		this.ety_meaning = ety_meaning;
		this.ety_narration_url = ety_narration_url;
		this.ety_narration_duration = ety_narration_duration;
	}

	public Boolean hasNarrationUrl() {
		return this.ety_narration_url != null;
	}
	public String getNarrationUrl() {
		return this.ety_narration_url;
	}
	public String getNarrationUrl_forService() {
		return FlashXmlFunc.forService(this.ety_narration_url);
	}

	public String toString() {
		// Null fields are not skipped here; they become empty text between the slashes.
		return this.ety_text +"/"+ this.ety_meaning +"/"+ this.ety_narration_url +"/"+ this.ety_narration_duration; 
	}
}
