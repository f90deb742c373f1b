/*
 * Wraps an ETY_chinese with narration text, a narration URL and a duration, and exposes the URL
 * either raw or passed through FlashXmlFunc.forService.
 */
using System;

public class ETY_chineses{
	/// <summary>
	/// The only constructor always overwrites this initializer with its argument, which may be
	/// null.
	/// </summary>
	public ETY_chinese ety_chinese = new ETY_chinese();
	public String ety_chinese_narration;
	/// <summary>
	/// With no access modifier this is private, and the constructor is the only place it is set.
	/// </summary>
	String ety_chinese_narration_url;
	public int? ety_chinese_narraion_duration;

	public ETY_chineses(ETY_chinese ety_chinese, String ETY_chinese_narration, String ety_chinese_narration_url, int? ety_chinese_narraion_duration){
		this.ety_chinese = ety_chinese;
		this.ety_chinese_narration = ETY_chinese_narration;
		this.ety_chinese_narration_url = ety_chinese_narration_url;
		this.ety_chinese_narraion_duration = ety_chinese_narraion_duration;
	}
	public String toString() {
		// Each part after the first is added with its leading slash only when it is non-null, so
		// missing values leave no empty slots.
		return (this.ety_chinese==null?"":this.ety_chinese.ToString()) +
				(this.ety_chinese_narration==null?"":"/" + this.ety_chinese_narration) +
				(this.ety_chinese_narration_url==null?"":"/" + this.ety_chinese_narration_url) +
				(this.ety_chinese_narraion_duration==null?"":"/" + this.ety_chinese_narraion_duration);
	}
	public String getNarrationUrl() {
		return this.ety_chinese_narration_url;
    }
	public String getNarrationUrl_forService() {
		return FlashXmlFunc.forService(this.ety_chinese_narration_url);
    }
}
