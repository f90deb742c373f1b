/*
 * Builds the basic-test intro page: a sound with a next-page stop, the background, a logo and bar,
 * a delayed title image, and a setvar of incorrect_cnt to "+0".
 */
using UnityEngine;

/**
 * BasicTest의 인트로
 */
public class BasicTestBeginGenerator : DataGenerator {
	private TagWriterOptions options;
	
	public BasicTestBeginGenerator(TagWriterOptions options) {
		this.options = options;
	}

	override
	public string toGenInternal() {
		TagPage page = new TagPage("basictest_begin*");
		
		//        <sound src="01/voice_004.mp3" move_next="$PAGEID_NEXT_SYMBOL$">
		page.add(new TagSound(new string[] { options.isShort() ? "sys_audios/effect_tick2.mp3" : "sys_audios/voice_basic_test.mp3" }).withStopNextPage("$PAGEID_NEXT_SYMBOL$"));
		
		//        <image src="images/learning_bg.png" />
		page.add(new TagImage(new string[] { "images/learning_bg.png" }));
		
		page.addAll(Conf1.getLogoAndBar("BasicTest Intro"));
		
		//        <image src="sys_images/basic_test_title.png" delay="300" />
		page.add(new TagImage(new string[] { "sys_images/basic_test_title.png" }).withDelay((int)(300 * options.getShortRate())));
		
		//		<setvar name="incorrect_cnt" value="+0" />
		page.add(new TagSetVar("incorrect_cnt", "+0"));

		return new TagWriter(page).toGen();
	}
}
