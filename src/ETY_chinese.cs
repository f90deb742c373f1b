/*
 * Holds one index, text and meaning triple for an etymology entry and renders it as slash-joined
 * text.
 */
using System;

public class ETY_chinese{
	public int? ety_chinese_idx;
	public String ety_chinese_text;
	public String ety_chinese_meaning;

	public ETY_chinese(){
	}

	public ETY_chinese(int? ety_chinese_idx, String ety_chinese_text, String ety_chinese_meaning){
		this.ety_chinese_idx = ety_chinese_idx;
		this.ety_chinese_text = ety_chinese_text;
		this.ety_chinese_meaning = ety_chinese_meaning;
	}
	/// <summary>
	/// Fields are joined with '/', and each null field adds empty text, so an unset instance gives
	/// "//".
	/// </summary>
	public String toString() {
		return this.ety_chinese_idx +"/"+ this.ety_chinese_text +"/"+ this.ety_chinese_meaning;
	}
}
