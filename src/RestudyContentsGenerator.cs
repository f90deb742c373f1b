/*
 * Builds the restudy review script. For each word in list order it makes a NORMAL page and an
 * auto-piled NEXT page. The NORMAL page shows the entry, meaning and pictures, plus the two
 * morpheme parts for etymology words, and plays the pronunciation. It then moves to the same
 * word's NEXT page. That page adds the sentence and translation for other words, and a button to
 * the following word's NORMAL page, or to the next-page symbol after the last word. Words whose
 * test variable is "pass" are skipped. An empty list gives a dorlebex with no pages.
 */
using System;
using System.Collections.Generic;

public class RestudyContentsGenerator : DataGenerator {

    private TagWriterOptions options;
    private List<BasicWord> words;

    private const String PAGEID_ARROWS_ONLY = "restudy.arrows_only";

    public RestudyContentsGenerator(TagWriterOptions options, List<BasicWord> words){
        this.options = options;
        this.words = words;
    }

    private String getPageid(int seq, PageType pageType){
        // Wraps seq using Math.Abs of the remainder. With 3 words, seq 3 gives 0 and seq -1 gives
        // 1, because the remainder is -1. Non-NORMAL ids add the page type's value as a suffix.
        seq = Math.Abs(seq % words.Count);
        return "restudy." + Conf1.entry2line(words[seq].getEntry()) 
            + ((pageType == PageType.NORMAL)?"":"." + pageType.getValue());
    }

    private const bool suppportHistory = false;
    
    ///<inheritdoc/>
    public override string toGenInternal()
    {
        TagDorlebex tagDorlebex = new TagDorlebex("restudy");

        for(int i=0 ; i < words.Count; i++){
            toGen(i, tagDorlebex);
        }
        return new TagWriter(tagDorlebex).toGen();
    }

    private void toGen(int seq, TagDorlebex tagDorlebex){

        TagPage tagPage = new TagPage(getPageid(seq, PageType.NORMAL), PageType.NORMAL);
        if(makePageGen(tagPage, seq)) {
        	tagDorlebex.add(tagPage);
        }
        
        TagPage tagPage2 = new TagPage(getPageid(seq, PageType.NEXT), PageType.NEXT);
        if(makePageGen(tagPage2, seq)) {
        	tagDorlebex.add(tagPage2);
        }
    }

    /// <summary>
    /// Sets up an auto-piled page that is passed over when incorrect_cnt is 0. It adds arrows to
    /// the history pages around the last word and a next button, and it always returns true. For
    /// example, with 4 words the arrows point to index 2 and to index 0, because 4 wraps.
    /// </summary>
    private bool makeAutopilePageGen(TagPage tagPage){
        tagPage.setAutoPile(true);
        
        tagPage.setAutoPassPage(Conf1.PAGEID_NEXT_SYMBOL
                , new Condition("incorrect_cnt", ConditionSign.EQUALS, "0"));
        
        int lastIdx = words.Count - 1;
        tagPage.addAll(Conf1.getLeftButton(getPageid(lastIdx - 1, PageType.HISTORY), (int)(1000 * options.getShortRate())));
        tagPage.addAll(Conf1.getRightButton(getPageid(lastIdx + 1, PageType.HISTORY), (int)(1000 * options.getShortRate())));
        tagPage.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, (int)(500 * options.getShortRate())));
        return true;
    }
    
    private bool makePageGen(TagPage tagPage, int seq){
    	
        BasicWord word = words[seq];
        
        int lastIdx = words.Count - 1;
        if(seq < 0 || seq > lastIdx)
            return false;

        // Both page types are skipped once the word's test variable is "pass". They skip to the
        // next word's NORMAL page, or to the next-page symbol for the last word.
        tagPage.setAutoPassPage(seq == lastIdx?Conf1.PAGEID_NEXT_SYMBOL:getPageid(seq + 1, PageType.NORMAL)
                , new Condition(Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value), ConditionSign.EQUALS, "pass"));
        
        if(tagPage.isNormalOrHistory()){
            tagPage.add(new TagImage("images/learning_bg.png"));
			tagPage.addAll(Conf1.getLogoAndBar("BasicTest Restudy"));
			
            // Etymology words are centred at x 500 from y 100. Other words are left-aligned at x
            // 100 from y 200, with their single picture on the right. The meaning sits 100 below
            // the entry.
            int languageCenter = word.isBasicEty()?500:100;
            int languageTop =  word.isBasicEty()?100:200;
            Libs.Halign align = word.isBasicEty()?Libs.Halign.CENTER:Libs.Halign.LEFT;
            tagPage.add(new TagText(word.getEntry()).withFont(100, "#FFFF00").addEffect(EffectType.FLOATING).withPosition(languageCenter, languageTop).addEffect(EffectType.FLOATING).withAlign(align));
            tagPage.add(new TagText(word.getMeaning()).withFont(75, "#eeeeee").addEffect(EffectType.FLOATING).withPosition(languageCenter, languageTop + 100).addEffect(EffectType.FLOATING).withAlign(align));
        }else if(tagPage.isNext()){
            // NEXT pages get no background or entry text of their own and are set to auto-pile.
            tagPage.setAutoPile(true);
        }

        if(tagPage.isNormalOrHistory()){
            // Etymology words show up to two pictures side by side at x 250 and x 750. A null url
            // leaves that slot empty.
            if(word.isBasicEty()){
                String imageUrl = word.getImageUrl_forService(0);
                if(imageUrl != null){
                    tagPage.add(new TagImage(imageUrl).addEffect(EffectType.FLOATING).withBorder(20).withPosition(new Position(250, 700 , 500 , 400)));
                }
                
                String imageUrl2 = word.getImageUrl_forService(1);
                if(imageUrl2 != null){
                    tagPage.add(new TagImage(imageUrl2).addEffect(EffectType.FLOATING).withBorder(20).withPosition(new Position(750, 700 , 500 , 400)));
                }                
            }else{//문장의 경우 단어 모양의 이미지가 없어 실제 사진 하나만 보여준다.
                String imageUrl = word.getImageUrl_forService(0);
                if(imageUrl != null){
                    tagPage.add(new TagImage(imageUrl).addEffect(EffectType.FLOATING).withBorder(20).withPosition(new Position(760, 300 , 500 , 500)));
                }
            }
        }
        
        TagSound tagSound = new TagSound();
		for(int i=0 ; i < word.getPronunciationSize() ; i++){
		    tagSound.addUrl(word.pronunciations[i].getProUrl_forService());
		}
        
        // On a NORMAL page, the end of the sound leads to the same word's NEXT page after 911
        // scaled by getShortRate. With no pronunciation urls, an auto-next after 912 goes to the
        // same page.
        if(tagPage.isNormal()){
            if(tagSound.hasUrls()){
            	tagSound.withStopNextPage(getPageid(seq, PageType.NEXT), (int)(911 * options.getShortRate()));
                tagPage.add(tagSound);
            }else{
                tagPage.add(new TagAutoNextPage(getPageid(seq, PageType.NEXT), (int)(912 * options.getShortRate())));//1ms 뒤에 noaudio 페이지로 넘어간다
            }
        }else if(tagPage.isHistory()){ //사용하지 않음
            if(tagSound.hasUrls()){
                tagPage.add(tagSound);
            }
        }
        
        if(word.isBasicEty()) {
            if(tagPage.isNormalOrHistory()) {
            	List<String> morPartList = EtymologyPartGenerator.getMorParts(word); 
				// The morpheme row is anchored at y 370. ety_top.png sits there, each part sits 20
				// above and its meaning 50 below, at EtymologyPartGenerator's tab x positions.
				// Indexes 0 and 1 are read, so the list must hold at least two parts.
				int topPosition = 370;
				
				tagPage.add(new TagImage("sys_images/ety_top.png").withPosition(new Position(500, topPosition)).addEffect(EffectType.FLOATING));
				for(int i = 0 ; i <= 1 ; i++) {
					tagPage.add(new TagText(morPartList[i]).withPosition(EtymologyPartGenerator.getTabTitlex(i), topPosition - 20)
						.withFont(80, "white", "#FFFF00").addEffect(EffectType.FLOATING));
					tagPage.add(new TagText(word.getEtyMorMeaning(i)).withPosition(EtymologyPartGenerator.getTabTitlex(i), topPosition + 50)
						.withAlign(Libs.Halign.CENTER)
						.withFont(50, "white", "#FFFF00").addEffect(EffectType.FLOATING));
				}
			} if(tagPage.isNext()){
				// The etymology NEXT page holds only the button. It points to the next word's
				// NORMAL page, or to the next-page symbol after the last word.
				tagPage.addAll(Conf1.getNextButton(options, seq < lastIdx?getPageid(seq + 1, PageType.NORMAL):Conf1.PAGEID_NEXT_SYMBOL, (int)(1000 * options.getShortRate())));
			}
        }else{
        	
            // Non-etymology words use their first sentence and its translation. Each tag stays
            // null when its text is missing and is then not shown.
            TagSound sentenceSoundTag   = new TagSound();
            TagText sentenceTextTag     = null;
            TagText sentenceTranlationTag = null;
			
	     	foreach(String soundUrl in word.getSentenceSoundList_forService()) {
		  		sentenceSoundTag.addUrl(soundUrl);
            }

            if(word.getSentence(0) != null){
                sentenceTextTag = new TagText(word.getSentence(0))
                        .withPosition(100, 650).withFont(50, "#FFFFFF", "#FFFF00").withAlign(Libs.Halign.LEFT).addEffect(EffectType.FLOATING);
            }
            if(word.getTranslation(0) != null){
                sentenceTranlationTag = new TagText(word.getTranslation(0))
                        .withPosition(100, 740).withFont(45, "#eeeeff", "#FFFF00").withAlign(Libs.Halign.LEFT).addEffect(EffectType.FLOATING);
            }
            
            if(tagPage.isNext()){
                //cue page
                //다음 버튼을 터치하도록 한다.
                if(sentenceSoundTag.hasUrls()) {
                	// The button waits 2000 scaled by getShortRate when the sentence has sound,
                	// and 1000 otherwise.
                	tagPage.addAll(Conf1.getNextButton(options, seq < lastIdx?getPageid(seq + 1, PageType.NORMAL):Conf1.PAGEID_NEXT_SYMBOL, (int)(2000 * options.getShortRate())));
                } else {
                	tagPage.addAll(Conf1.getNextButton(options, seq < lastIdx?getPageid(seq + 1, PageType.NORMAL):Conf1.PAGEID_NEXT_SYMBOL, (int)(1000 * options.getShortRate())));
                }
            }else if(tagPage.isHistory()){
                //history page
                if(sentenceSoundTag.hasUrls()){
                    tagPage.add(sentenceSoundTag);
                }
            }
            
            // The sentence and translation appear only on NEXT and history pages, left-aligned at
            // x 100 and y 650 and 740.
            if(tagPage.isNextOrHistory()){
            
                if(sentenceTextTag != null){
                    tagPage.add(sentenceTextTag);
                }
                if(sentenceTranlationTag != null){
                    tagPage.add(sentenceTranlationTag);
                }
            }
        }
        
        
        // History arrows reach the neighbouring words' history pages through the wrapping
        // getPageid.
        if(tagPage.isHistory()) {
        	tagPage.addAll(Conf1.getLeftButton(getPageid(seq - 1, PageType.HISTORY), (int)(1000 * options.getShortRate())));
        	tagPage.addAll(Conf1.getRightButton(getPageid(seq + 1, PageType.HISTORY), (int)(1000 * options.getShortRate())));
	    	tagPage.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, (int)(500 * options.getShortRate())));
        }
        return true;
    }
}
