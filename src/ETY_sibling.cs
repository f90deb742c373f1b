/*
 * Holds a related word for an etymology part: index, text, meaning and a private sound URL, which
 * is read raw or through FlashXmlFunc.forService.
 */
using System;

public class ETY_sibling{
	public int? ETY_sibling_idx;
	public String ETY_sibling_text;
	public String ETY_sibling_meaning;
	/// <summary>
	/// Private and set only by the four-argument constructor; the parameterless constructor leaves
	/// it null, so hasSoundUrl returns false.
	/// </summary>
	String ETY_sibling_sound_url;

	public ETY_sibling(){
	}

	public ETY_sibling(int? eTY_sibling_idx, String eTY_sibling_text, String eTY_sibling_meaning, String eTY_sibling_sound_url){
		this.ETY_sibling_idx = eTY_sibling_idx;
		this.ETY_sibling_text = eTY_sibling_text;
		this.ETY_sibling_meaning = eTY_sibling_meaning;
		this.ETY_sibling_sound_url = eTY_sibling_sound_url;
	}
	public String toString() {
		// Null fields, including a null index, appear as empty text between the slashes.
		return this.ETY_sibling_idx +"/"+ this.ETY_sibling_text +"/"+  this.ETY_sibling_meaning +"/"+  this.ETY_sibling_sound_url;
	}
	public Boolean hasSoundUrl() {
		return this.ETY_sibling_sound_url != null;
	}
	public String getSoundUrl() {
		return this.ETY_sibling_sound_url;
	}
	public String getSoundUrl_forService() {
		return FlashXmlFunc.forService(this.ETY_sibling_sound_url);
	}
}
