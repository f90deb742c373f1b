/*
 * Turns a word's collocations into pages, up to three per collocation. A normal page shows the
 * picture and plays the first sound. A next page plays the remaining sounds and cycles the text
 * and meaning. Unless stops are disabled, a history page allows browsing with left and right
 * buttons. makePageGen fills each page by its type and decides whether it is kept.
 */
using UnityEngine;
using System;

public class CollocationsContentsGenerator : DataGenerator {

	TagWriterOptions options;
	BasicWord word;

	public CollocationsContentsGenerator(TagWriterOptions options, BasicWord word){
		this.options = options;
		this.word = word;
	}

	/// <summary>
	/// Out-of-range numbers wrap: with lastSeq 2, seq 3 becomes 0 and -1 becomes 2, and the last
	/// one gets ".LAST". The history and next ids wrap the same way.
	/// </summary>
	string getPageid(int seq, int lastSeq){
		if(seq > lastSeq) seq = 0;
		if(seq < 0) seq = lastSeq;		
		return "collocations." + Conf1.entry2line(word.getEntry()) + "." + seq 
			+ ((seq == lastSeq)?".LAST":"");
	}
	string getPageidHis(int seq, int lastSeq){
		if(seq > lastSeq) seq = 0;
		if(seq < 0) seq = lastSeq;		
		return "collocations." + Conf1.entry2line(word.getEntry()) + ".his." + seq 
			+ ((seq == lastSeq)?".LAST":"");
	}
	string getPageidNext(int seq, int lastSeq){
		if(seq > lastSeq) seq = 0;
		if(seq < 0) seq = lastSeq;		
		return "collocations." + Conf1.entry2line(word.getEntry()) + ".next." + seq 
			+ ((seq == lastSeq)?".LAST":"");
	}

	public override string toGenInternal(){
		if(word.getCollocationSize() == 0){
			return null;
		}

		TagDorlebex dorlebex = new TagDorlebex("collocations");
		int maxConCnt = word.getCollocationSize();
		// A positive option maximum caps the count; zero or less keeps every collocation.
		if(options.getMaxConCnt() >0) 
			maxConCnt = Math.Min(maxConCnt, options.getMaxConCnt());
		int lastSeq = maxConCnt -1;
		for(int i=0; i<maxConCnt; i++){
			Collocation collocation = word.collocations[i];

			TagPage nextPage = new TagPage(getPageid(i, lastSeq), PageType.NORMAL);
			// getEntryidx() must have a value here, and the page is skipped once the word's pass
			// flag is "pass".
			nextPage.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", 
				new Condition(Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value), ConditionSign.EQUALS, "pass"));
				
			if(makePageGen(nextPage, collocation, i, lastSeq))
				dorlebex.add(nextPage);

			TagPage nextPage2 = new TagPage(getPageidNext(i, lastSeq), PageType.NEXT); // teacher
			if(makePageGen(nextPage2, collocation, i, lastSeq))
				dorlebex.add(nextPage2);

			if(!options.isWithoutStop()){
				TagPage nextPage3 = new TagPage(getPageidHis(i, lastSeq), PageType.HISTORY); //history
				if(makePageGen(nextPage3, collocation, i, lastSeq))
					dorlebex.add(nextPage3);
			}			
		}
		return new TagWriter(dorlebex).toGen();
	}
	/// <summary>
	/// Normal and next pages are always kept; history pages are kept only when there is more than
	/// one collocation.
	/// </summary>
	bool makePageGen(TagPage tagPage, Collocation collocation, int seq, int lastSeq){
		if(tagPage.isNext()) {
			tagPage.setAutoPile(true);
		}

		if(tagPage.isNormalOrHistory()) {
			tagPage.add(new TagImage("images/learning_bg.png"));
		}

		TagSound normalSound = new TagSound();
		TagSound nextSound = new TagSound();
		TagSound hisSound = new TagSound();

		// The first sound plays on the normal page and the rest on the next page. The history page
		// gets every sound, including the first.
		if(collocation.SNT_sounds!=null){
			for(int i=0; i< collocation.SNT_sounds.Count; i++) {				
				if(i==0)
					normalSound.addUrl(collocation.SNT_sounds[i].getUrlForService());
				else
					nextSound.addUrl(collocation.SNT_sounds[i].getUrlForService());

					hisSound.addUrl(collocation.SNT_sounds[i].getUrlForService());
			}
		}	

		if(tagPage.isNormal()){
			tagPage.add(normalSound.withStopNextPage(getPageidNext(seq, lastSeq), (int)(150* options.getShortRate())));
		}else if(tagPage.isNext()) { // for teacher

			// A single collocation leads to the next page symbol. On the last of several, buttons
			// appear after 3000 times getShortRate(). Otherwise the sound leads to the following
			// normal page after 1200 times the rate.
			if(lastSeq == 0) {
				nextSound.withStopNextPage("$PAGEID_NEXT_SYMBOL$");
			}else if(seq == lastSeq) {

				if(!options.isWithoutStop()){
					tagPage.addAll(Conf1.getLeftButton(getPageidHis(seq - 1, lastSeq), (int)(3000 * options.getShortRate())));
					tagPage.addAll(Conf1.getRightButton(getPageidHis(seq + 1, lastSeq), (int)(3000 * options.getShortRate())));
				}
				tagPage.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(3000 * options.getShortRate())));
			} else {
				nextSound.withStopNextPage(getPageid(seq + 1, lastSeq), (int)(1200 * options.getShortRate()));
			}
			tagPage.add(nextSound);
		}else if(tagPage.isHistory() ) {
			tagPage.add(hisSound);

			if(!options.isWithoutStop()){
				// Floating mode delays the buttons by 1200 times getShortRate(); otherwise they
				// show at once.
				tagPage.addAll(Conf1.getLeftButton(getPageidHis(seq - 1, lastSeq), options.IsFloating()? (int)(1200 * options.getShortRate()):0));
				tagPage.addAll(Conf1.getRightButton(getPageidHis(seq + 1, lastSeq), options.IsFloating()? (int)(1200 * options.getShortRate()):0));
			}

			tagPage.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", options.IsFloating()? (int)(1200 * options.getShortRate()):0));
		}


		if(collocation.getImgSize() > 0){
			
			TagImage tagIMG = new TagImage(
				collocation.SNT_IMGs[0].getImgUrl_forService()
			).withBorder(30).withPosition(new Position(500, 500, 940, 940, false));
			if(options.IsFloating())
				tagIMG = tagIMG.addEffect(EffectType.FLOATING);
			
			if(tagPage.isNormalOrHistory()) {
				tagPage.add(tagIMG);
			}

		}

		// 영어 뜻을 보여주는 부분
		if(tagPage.isNextOrHistory()) {
			TagImage tagBg = new TagImage("sys_images/black_40t.png").withPosition(new Position(500, 90, 940, 160, true));
			if(options.IsFloating())			
				tagBg = tagBg.addEffect(EffectType.FLOATING);
			tagPage.add(tagBg);

			// Text, meaning and text again take turns at one spot: at a rate of 1, the text spans
			// 0 to 1500, the meaning 1600 to 2500, and the text returns at 2600.
			TagText tagWord = new TagText(collocation.SNT_text)
				.withDelay(0, (int)(1500 * options.getShortRate()))
					.withPosition(500, 90)
					.withFont(100, "white", "#FFFF00");
			if(options.IsFloating())
				tagWord = tagWord.addEffect(EffectType.FLOATING);
			tagPage.add(tagWord);

			tagPage.add(new TagText(collocation.SNT_meaning)
				.withDelay((int)(1600 * options.getShortRate()), (int)(2500 * options.getShortRate()))
				.withPosition(500, 90)
				.withFont(100, "white", "#FFFF00")
			);

			tagPage.add(new TagText(collocation.SNT_text)
				.withDelay((int)(2600 * options.getShortRate()))
				.withPosition(500, 90)
				.withFont(100, "white", "#FFFF00")
			);
		}

		return tagPage.isNormalOrNext() || (tagPage.isHistory() && lastSeq > 0);
	}
}
