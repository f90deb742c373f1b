/*
 * Keeps the overall meaning of an etymology and its narration URL, which callers get raw or
 * through FlashXmlFunc.forService.
 */
using System;

public class ETY_summary{
	public String ETY_summary_meaning;
	/// <summary>
	/// Private; only the two-argument constructor assigns it, so the parameterless constructor
	/// leaves it null.
	/// </summary>
	String ETY_summary_narration_url;

	public ETY_summary(){
	}

	public ETY_summary(String eTY_summary_meaning, String eTY_summary_narration_url){
		this.ETY_summary_meaning = eTY_summary_meaning;
		this.ETY_summary_narration_url = eTY_summary_narration_url;
	}
	public String toString() {
		return this.ETY_summary_meaning +"/"+ this.ETY_summary_narration_url;
	}
	public String getNarrationUrl() {
		return this.ETY_summary_narration_url;
	}
	public String getNarrationUrl_forService() {
		return FlashXmlFunc.forService(this.ETY_summary_narration_url);
	}

}
