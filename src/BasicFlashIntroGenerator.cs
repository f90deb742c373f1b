/*
 * Builds a single intro page of background, title and subtitle text with one sound, and returns it
 * as tag text, or null when the options disable the intro.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * BasicTest의 인트로
 */
public class BasicFlashIntroGenerator : DataGenerator {
	private TagWriterOptions options;
	private string title;
	private string subtitle;

	public BasicFlashIntroGenerator(TagWriterOptions options, string title, string subtitle) {
		this.options = options;
		this.title = title;
		this.subtitle = subtitle;
	}

	override
	public string toGenInternal() { 
		// The check comes before the page is built, so with the intro off no page object or tags
		// are produced at all.
		if (this.options.isWithoutIntro()) return null;
		
		TagPage page = new TagPage("basic");
		
		//        <sound src="01/voice_004.mp3" move_next="$PAGEID_NEXT_SYMBOL$">
		page.add(new TagSound(new string[] { options.isShort() ? "sys_audios/effect_tick2.mp3" : "sys_audios/voice_basic.mp3" }).withStopNextPage("$PAGEID_NEXT_SYMBOL$"));
		
		//        <image src="images/learning_bg.png" />
		page.add(new TagImage(new string[] { "images/learning_bg.png" }));

		//        <text posx="500" posy="400" fontsize="70" color="#ffffff">설명문</text>
		page.add(new TagText(this.title).withPosition(500, 400).withFont(70, "white"));
		
		//        <text posx="500" posy="550" fontsize="50" color="#cccccc">설명문</text>
		page.add(new TagText(this.subtitle).withPosition(500, 550).withFont(50, "#cccccc"));
				
		return new TagWriter(page).toGen();
	}
	
}
