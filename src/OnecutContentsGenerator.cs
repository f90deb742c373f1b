/*
 * Builds the one-cut sentence script for one word and writes it as one dorlebex. It uses the
 * word's sentences in order, capped by getMaxConCnt when that is positive. For each sentence it
 * makes three pages: a main page, an auto-piled "next" page and a "his" page. Playback chains
 * through them: each main page's sound ends on its own next page, and a middle next page's sound
 * ends on the following sentence's main page. The last next page stops and shows the translation,
 * the arrow buttons and the exit button. The arrows walk the his pages, which wrap around at both
 * ends.
 */
using System;
using System.Collections.Generic;

public class OnecutContentsGenerator : DataGenerator {

    private TagWriterOptions options;
    private BasicWord word;
	
	public OnecutContentsGenerator(TagWriterOptions options, BasicWord word){
		this.options = options;
		this.word = word;
	}
	
	/// <summary>
	/// Out-of-range seq wraps: a value below 0 becomes lastSeq, and a value above lastSeq becomes
	/// 0. The id for lastSeq gets a ".LAST" suffix. For example, with lastSeq 2, seq -1 gives
	/// "onecut.&lt;line&gt;.2.LAST" and seq 3 gives "onecut.&lt;line&gt;.0". The his and next
	/// variants below follow the same rule.
	/// </summary>
	private String getPageid(int seq, int lastSeq){
		if(seq < 0) {
			seq = lastSeq;
	    } else if (seq > lastSeq) {
			seq = 0;
		}
		return "onecut." + Conf1.entry2line(word.getEntry()) + "." + seq.ToString() + (seq == lastSeq?".LAST":"");
	}
	
	private String getPageidHis(int seq, int lastSeq){
		if(seq < 0) {
			seq = lastSeq;
	    } else if (seq > lastSeq) {
			seq = 0;
		}
		return "onecut." + Conf1.entry2line(word.getEntry()) + ".his." + seq.ToString() + (seq == lastSeq?".LAST":"");
	}
	
	private String getPageidNext(int seq, int lastSeq){
		if(seq < 0) {
			seq = lastSeq;
	    } else if (seq > lastSeq) {
			seq = 0;
		}
		return "onecut." + Conf1.entry2line(word.getEntry()) + ".next." + seq.ToString() + (seq == lastSeq?".LAST":"");
	}
    
    ///<inheritdoc/>
	public override string toGenInternal(){
		// A word with no sentences produces no script at all; callers get null instead of an empty
		// dorlebex.
		if(word.getSentenceSize() == 0){
			return null;
		}

		TagDorlebex tagDorlebex = new TagDorlebex("onecut");
		
		int max = word.getSentenceSize();
		// A positive cap limits the sentences used: 7 sentences with a cap of 3 make pages for
		// sentences 0 to 2 only. Zero or below means no cap.
		if(options.getMaxConCnt() > 0) {
			max = Math.Min(max, options.getMaxConCnt());
		}
		
		int lastSeq = max - 1;
		for(int i = 0 ; i < max ; i++){
		    Sentence sentence = word.sentences[i];
		    
		    TagPage tagPage = new TagPage(getPageid(i, lastSeq));
			// Once the word's test variable is "pass", the main page is skipped to the skip
			// symbol.
			tagPage.setAutoPassPage(Conf1.PAGEID_SKIPTO_SYMBOL, new Condition(
		        Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value), ConditionSign.EQUALS, "pass")); 
	        TagPage tagPage1 = new TagPage(getPageidNext(i, lastSeq));
			tagPage1.setAutoPile(true);
			TagPage tagPage2 = new TagPage(getPageidHis(i, lastSeq));
			
			tagPage.add(new TagImage("images/learning_bg.png"));
			tagPage2.add(new TagImage("images/learning_bg.png"));
			//audio 
			TagSound tagSound   = new TagSound();
			if(word.sentences[i].SNT_sounds != null){
				for(int j=0 ; j < sentence.SNT_sounds.Count; j++){
			        tagSound.addUrl(sentence.SNT_sounds[j].getUrlForService());
				}
			}
			// The copies are taken before withStopNextPage is applied. The next and his pages
			// therefore get the same urls without the main page's next-page target.
			TagSound tagSound1 = tagSound.clone() as TagSound;
			TagSound tagSound2 = tagSound.clone() as TagSound;
			// The delay is 512 scaled by getShortRate, so a rate of 0.5 gives 256.
			tagPage.add(tagSound.withStopNextPage(getPageidNext(i, lastSeq), (int)(512 * options.getShortRate())));

			// With one sentence no his pages are written. This next page therefore shows only the
			// translation and the exit button, and the sound is not added again.
			if(max == 1){//문장이 한문장이라 넘어서면(auto pass) 버튼을 터치해야 되기 때문에..
				//자신이 plie된 것이라 action 없는 page를 pile해도 됨.
		    	tagPage1.addAll(Conf1.getTranslation(word.sentences[i].SNT_meaning, options.IsFloating()?(int)(1000 * options.getShortRate()):0));
		    	tagPage1.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, options.IsFloating()?(int)(1000 * options.getShortRate()):0));
			}else if(i == lastSeq){
				// When there are several sentences, the last one replays its sound and waits.
				// Unless withoutStop is set, it adds the translation and arrows to the his pages
				// for i - 1 and i + 1, where i + 1 wraps to 0. The exit button is always added.
				tagPage1.add(tagSound1);
				if (!options.isWithoutStop()) {
					tagPage1.addAll(Conf1.getTranslation(word.sentences[i].SNT_meaning, options.IsFloating()?(int)(1000 * options.getShortRate()):0));
					tagPage1.addAll(Conf1.getLeftButton(getPageidHis(i - 1, lastSeq), options.IsFloating()?(int)(1000 * options.getShortRate()):0));
					tagPage1.addAll(Conf1.getRightButton(getPageidHis(i + 1, lastSeq), options.IsFloating()?(int)(1000 * options.getShortRate()):0));
				}
				tagPage1.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, options.IsFloating()?(int)(1000 * options.getShortRate()):0));
			}else{
			    // Middle sentences move on automatically to the next sentence's main page when the
			    // sound stops.
			    tagPage1.add(tagSound1.withStopNextPage(getPageid(i + 1, lastSeq), (int)(501 * options.getShortRate())));
			}

			tagPage2.add(tagSound2);
			if (!options.isWithoutStop()) {
				// His page delays are always 1000 scaled by getShortRate. The next page, by
				// contrast, uses 0 when floating is off.
				tagPage2.addAll(Conf1.getTranslation(word.sentences[i].SNT_meaning, (int)(1000 * options.getShortRate())));
				tagPage2.addAll(Conf1.getLeftButton(getPageidHis(i - 1, lastSeq), (int)(1000 * options.getShortRate())));
				tagPage2.addAll(Conf1.getRightButton(getPageidHis(i + 1, lastSeq), (int)(1000 * options.getShortRate())));
			}
			tagPage2.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, (int)(1000 * options.getShortRate())));

			// Only the first image is used, and it goes on the main and his pages.
			if(sentence.getImgSize() > 0){
			    TagImage tagImage = new TagImage(sentence.SNT_IMGs[0].getImgUrl_forService()).
				    withBorder(20).
				    withPosition(new Position(500, 550 , 700, 700, false));
				if (options.IsFloating()) {
					tagImage = tagImage.addEffect(EffectType.FLOATING);
				}
				
				tagPage.add(tagImage);
				tagPage2.add(tagImage);
			}

			// The text goes only to the next and his pages. A one-element list shows the whole
			// sentence at y 100. Two or more elements show the first two at y 50 and 130. A null
			// list shows no text.
			List<String> list = StringCutter.cutInHalfIfLong(sentence.SNT_text, 45);
			if(list != null){
				if(list.Count == 1){
					TagText tagText = new TagText(sentence.SNT_text)
						.withPosition(500, 100)
						.withAlign(Libs.Halign.CENTER)
						.withFont(70, "#FFFFFF", "#FFFF00");
					if (options.IsFloating()) {
						tagText = tagText.addEffect(EffectType.FLOATING);
					}
					tagPage1.add(tagText);
					tagPage2.add(tagText);
				}else if(list.Count >= 2){
					TagText tagText = new TagText(list[0])
						.withPosition(500, 50)
						.withAlign(Libs.Halign.CENTER)
						.withFont(70, "#FFFFFF", "#FFFF00");
					if (options.IsFloating()) {
						tagText = tagText.addEffect(EffectType.FLOATING);
					}
					TagText tagText2 = new TagText(list[1])
						.withPosition(500, 130)
						.withAlign(Libs.Halign.CENTER)
						.withFont(70, "#FFFFFF", "#FFFF00");
					if (options.IsFloating()) {
						tagText2 = tagText2.addEffect(EffectType.FLOATING);
					}
					tagPage1.add(tagText);
					tagPage2.add(tagText);
					tagPage1.add(tagText2);
					tagPage2.add(tagText2);
				}
			}

			tagDorlebex.add(tagPage);
			tagDorlebex.add(tagPage1);
			// His pages are written only when the arrows that reach them exist, that is, with more
			// than one sentence and withoutStop off.
			if(max > 1 && !options.isWithoutStop())
				tagDorlebex.add(tagPage2);
		}

		return new TagWriter(tagDorlebex).toGen();
	}
}
