/*
 * Describes one humor image by index, layout, title, image URL and background-music URL, with each
 * URL readable raw or through FlashXmlFunc.forService.
 */
using System;

/**
 * A class that handles intormation about humor.
 */

public class Humor_image{
	public int? humor_image_idx;
	public int? humor_layout;
	public String humor_image_url;
	public String humor_image_title;
	public String humor_bgm_url;
	public String getImageUrl(){
		return this.humor_image_url;
	}
	public String getImageUrlForService(){
		return FlashXmlFunc.forService(this.humor_image_url);
	}
	public String getBgmUrl(){
		return this.humor_bgm_url;
	}
	public String getBgmUrlForService(){
		return FlashXmlFunc.forService(this.humor_bgm_url);
	}
	public String toString(){
		// Only the index and image URL are printed; layout, title and the music URL are left out.
		return this.humor_image_idx+"/"+this.humor_image_url;
	}
}
