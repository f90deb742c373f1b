/*
 * Makes the single opening page of the precheck. Its sound ends by moving on to the next page: a
 * short tick in short mode, otherwise a voice prompt. The page also shows the background, the logo
 * bar and a title after 300 scaled by getShortRate. It resets correct_cnt and incorrect_cnt to 0,
 * and the quiz and end pages later count against these.
 */
using System.Collections.Generic;

public class PrecheckBeginGenerator : DataGenerator {

    private TagWriterOptions options;
    private List<BasicWord> words;
    
    public PrecheckBeginGenerator(TagWriterOptions options, List<BasicWord> words){
        this.options = options;
        this.words = words;
    }

    ///<inheritdoc/>
    public override string toGenInternal(){
		TagPage tagPage = new TagPage("precheck_begin");
        TagSound tagSound = new TagSound(options.isShort()?
		        "sys_audios/effect_tick2.mp3" : "sys_audios/voice_precheck.mp3");
		tagSound.withStopNextPage(Conf1.PAGEID_NEXT_SYMBOL);
		tagPage.add(tagSound);
		
		TagImage tagImage1 = new TagImage("images/learning_bg.png");
		tagPage.add(tagImage1);
		tagPage.addAll(Conf1.getLogoAndBar("Precheck Intro"));
		
		TagImage tagImage2 = new TagImage("sys_images/precheck_title.png").withDelay((int)(300 * options.getShortRate()));
		tagPage.add(tagImage2);

		//초기값 설정
		tagPage.add(new TagSetVar("correct_cnt", "0"));
		tagPage.add(new TagSetVar("incorrect_cnt", "0"));
		return new TagWriter(tagPage).toGen();
	}
}
