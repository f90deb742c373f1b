/*
 * Describes an etymology media item by type, image URL and background-music duration, all kept as
 * text.
 */
using System;

public class ETY_multi{
	public String type;
	/// <summary>
	/// Private; only the three-argument constructor sets it, and callers read it through getImgUrl
	/// or getImgUrl_forService.
	/// </summary>
	String ETY_img_url;
	public String ETY_img_bgm_duration;

	public ETY_multi(){
	}

	public ETY_multi(String type, String eTY_img_url, String eTY_img_bgm_duration){
		this.type = type;
		this.ETY_img_url = eTY_img_url;
		this.ETY_img_bgm_duration = eTY_img_bgm_duration;
	}
	public String getImgUrl() {
		return this.ETY_img_url;
    }

	public String getImgUrl_forService() {
		return FlashXmlFunc.forService(this.ETY_img_url);
    }

	public String toString() {
		return this.type +"/"+ this.ETY_img_url +"/"+ this.ETY_img_bgm_duration;
	}
}
