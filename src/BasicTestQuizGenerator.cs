/*
 * Generates one basic-test question for a word as a group of pages: a question page, a correct
 * page, and two follow-up pages for each wrong choice. toGenInternal first calls initQuizItems,
 * which fills answerXY and wrongXY with labels and screen slots. The page builders then read those
 * fields, so that call must come first. Clicking a choice jumps to its result page, which updates
 * pass flags and counters before moving to the next page symbol.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicTestQuizGenerator : DataGenerator {
	TagWriterOptions options;
	BasicWord word;
	int roundnum;
	string entry;
	/// <summary>
	/// Must hold a value before toGenInternal runs, because the builders cast it to int and that
	/// cast throws on a null nullable int.
	/// </summary>
	int? entryidx;

	const int WRONG_CNT = 3;
	QuizItem answerXY;
	/// <summary>
	/// One entry per wrong choice in display order; when the word has fewer than three wrong
	/// choices, the trailing slots stay null and both the question and incorrect builders skip
	/// them.
	/// </summary>
	QuizItem[] wrongXY = new QuizItem[WRONG_CNT];

	public BasicTestQuizGenerator(TagWriterOptions options, BasicWord word, int roundnum){
		this.options = options;
		this.word = word;
		this.roundnum = roundnum;
		this.entry = word == null ? null : word.getEntry();
		this.entryidx = word == null ? null : word.getEntryidx();
	}
	/// <summary>
	/// The correct and incorrect page ids extend this id with suffixes, so choices on the question
	/// page can target them directly.
	/// </summary>
	string getPageid(){
		return "basictest.R" + roundnum + "." + Conf1.entry2line(entry);
	}
	string getPageidIncorrect(int nextidx){
		return "basictest.R" + roundnum + "." + Conf1.entry2line(entry) + ".incorrect." + nextidx;
	}
	string getPageidIncorrect2(int nextidx){
		return "basictest.R" + roundnum + "." + Conf1.entry2line(entry) + ".incorrect2." + nextidx;
	}
	string getPageidCorrect(){
		return "basictest.R" + roundnum + "." + Conf1.entry2line(entry) + ".correct";
	}
	/// <summary>
	/// Shared click lock: the question page sets it to "true", and each choice is clickable only
	/// while it is "true" and sets it to "false" on click, so only the first click counts.
	/// </summary>
	string getClickableVar(){
		return "test.clickable";
	}

	public void initQuizItemsOld(bool isKorean){
		int answeridx = Random.Range(0, WRONG_CNT); // 0,1,2 중에 1개

		bool answerInit = false;
		int quizIdx = -1;
		int wrongCnt = word.getWrongCnt(isKorean);
		if(wrongCnt>0){
			for(int r=0; r<wrongCnt && r< WRONG_CNT; r++){
				if(!answerInit) {
					if(answeridx<=r || r==wrongCnt-1){
						answerXY = getQuizItem(quizIdx++, isKorean?word.getShortmeaning():entry);
						answerInit = true;
					}
				}
				wrongXY[r] = getQuizItem(quizIdx++, word.getWrong(r, isKorean));
			}
		}
	}

	/// <summary>
	/// Puts the answer and up to three wrong choices into consecutive getQuizItem slots, with the
	/// answer at a random position among them. When answeridx equals r, the answer takes the slot
	/// before wrong choice r. If it never matches, the answer goes after the last wrong choice.
	/// Example: with three wrong choices and answeridx 1, wrong 0 takes slot 0, the answer slot 1,
	/// and wrongs 1 and 2 slots 2 and 3.
	/// </summary>
	public void initQuizItems(bool isKorean){
		int answeridx = Random.Range(0, WRONG_CNT +1); // 0,1,2,3 중에 1개

		bool answerInit = false;
		int quizIdx = 0;
		int wrongCnt = System.Math.Min( word.getWrongCnt(isKorean), 3);
		// With no wrong choices the answer is placed after the loop in the first slot.
		if(wrongCnt>0){
			for(int r=0; r<wrongCnt && r< WRONG_CNT; r++){
				if(!answerInit && answeridx == r) {
					answerXY = getQuizItem(quizIdx++, isKorean?word.getShortmeaning():entry);
					answerInit = true;
				}
				wrongXY[r] = getQuizItem(quizIdx++, word.getWrong(r, isKorean));

				// Example: with two wrong choices and answeridx 3, r never reaches 3, so after
				// wrong 1 fills slot 1 the answer goes into slot 2.
				if(!answerInit && r== wrongCnt -1){
					answerXY = getQuizItem(quizIdx++, isKorean?word.getShortmeaning():entry);
					answerInit = true;
				}
			}
		}
		if(!answerInit){
			answerXY = getQuizItem(quizIdx++, isKorean?word.getShortmeaning():entry);
			answerInit = true;
		}
	}

	/// <summary>
	/// Image words are quizzed with the entry and the non-Korean wrong choices; other words use the
	/// short meaning and the Korean wrong choices.
	/// </summary>
	public override string toGenInternal(){
		if(word.isBasicImage()){
			initQuizItems(false);
		}else {
			initQuizItems(true);
		}
		TagDorlebex dorlebex = new TagDorlebex("basicTestQuiz");

		TagPage questionGen = getQuestionGen();
		TagPage correctGen = getCorrectGen();
		List<TagPage> incorrectGen = getIncorrectGenList();

		dorlebex.add(questionGen);
		dorlebex.add(correctGen);
		dorlebex.addAll(incorrectGen);

		return new TagWriter(dorlebex).toGen();
	}

	TagPage getQuestionGen(){
		TagPage nextPage = new TagPage(getPageid());	

		// A word whose test pass flag already equals "pass" skips this question.
		nextPage.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", 
		                         new Condition(Conf1.getEntryTestPassVar(entry, (int)entryidx), ConditionSign.EQUALS, "pass"));

		nextPage.addAll(Conf1.getLogoAndBar("Basic Test " + ((roundnum==1)?"1st Round":"2nd Round")));
		TagImage bg = new TagImage("images/learning_bg.png");
		nextPage.add(bg);


		nextPage.addSetvar( getClickableVar(), "true");

		// Image words show their first image, while other words play every pronunciation and show
		// the entry text, matching the labels chosen in toGenInternal.
		if(word.isBasicImage()){
			if(word.getImageSize()>0){
				TagImage imgTag = new TagImage(
					word.images[0].getImgUrl_forService()
				).withPosition(new Position(500, 300, 500, 500, false)) // 위치 값을 300까지
				 .addEffect(EffectType.FLOATING)
				 .withBorder(30);
				nextPage.add(imgTag);
			}
		}else {
			TagSound tagSound = new TagSound();
			for (int s = 0; s < word.getPronunciationSize(); s++) {				
				tagSound.addUrl(word.pronunciations[s].getProUrl_forService());
			}
			nextPage.add(tagSound);

			nextPage.add(
				new TagText(entry)
				.withPosition(500, 300)
				.withFont(100, "#FFFF00")
				.addEffect(EffectType.FLOATING)
			);
		}

		/// ----- 네개의 퀴즈 아답......
		TagImage aImg;
		// The answer carries both the plain and the correct-highlight image, plays the correct
		// sound, and links to the correct page.
		aImg = new TagImage();
		aImg.addImagePath("sys_images/quiz_item.png");
		aImg.addImagePath("sys_images/quiz_correct.png");
		aImg.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
		aImg.addClickMedia( "sys_audios/effect_correct.mp3");
		aImg.addClickSetvar(getClickableVar(), "false");			
		aImg.addEffect(EffectType.QUIZ_ITEM);
		aImg.setLabel(answerXY.getLabel());
		aImg.setFont(Conf1.getSizeOfQuizItem(answerXY.getLabel()), "black");
		aImg.setPosition(new Position(answerXY.getX(), answerXY.getY()));
		aImg.setClickPage(new NextPage(getPageidCorrect()));
		nextPage.add(aImg);

		// Loops over all WRONG_CNT slots, so a word with fewer than three wrong choices leaves
		// null entries here, which are skipped.
		for(int i=0; i<wrongXY.Length; i++){
			if(wrongXY[i] == null) continue;
			TagImage wImg;
			wImg = new TagImage("sys_images/quiz_item.png");
			wImg.addImagePath("sys_images/quiz_incorrect.png");
			wImg.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
			wImg.addClickMedia("sys_audios/effect_incorrect.mp3");
			wImg.addClickSetvar(getClickableVar(), "false");			
			wImg.addEffect(EffectType.QUIZ_ITEM);
			wImg.setLabel(wrongXY[i].getLabel());
			wImg.setFont(Conf1.getSizeOfQuizItem(wrongXY[i].getLabel()), "black");
			wImg.setPosition(new Position(wrongXY[i].getX(), wrongXY[i].getY()));
			wImg.setClickPage(new NextPage(getPageidIncorrect(i)));
			nextPage.add(wImg);
		}

		// In automation mode the page answers itself after a delay of 1000 times getShortRate(),
		// which is 500 at a rate of 0.5. An even options.nextSeq() value goes to the correct page
		// and an odd one to incorrect page 0.
		if(options.IsAutomation()){
			int rate = options.nextSeq();			
			bool isCorrect = (rate % 2 == 0);
			int loadingtime = (int)(1000 * options.getShortRate());
			nextPage.add(
				new TagSound(
					isCorrect? "sys_audios/effect_correct.mp3":"sys_audios/effect_incorrect.mp3"
				).withDelay(loadingtime)
			);
			nextPage.add(new TagAutoNextPage(isCorrect?getPageidCorrect():getPageidIncorrect(0), loadingtime));
		}
		return nextPage;
	}

	/// <summary>
	/// Marks the word as passed and raises correct_cnt by one. It adds 30 in round 1, or 10
	/// otherwise, to the variable from Conf1.getLPointVar(), then moves on after 2000 times
	/// getShortRate().
	/// </summary>
	TagPage getCorrectGen(){
		TagPage nextPage = new TagPage(getPageidCorrect());
		nextPage.setAutoPile (true);		
		nextPage.addSetvar(Conf1.getEntryTestPassVar(entry, (int) entryidx), "pass");

		TagImage aImg = new TagImage("sys_images/quiz_correct.png");
		aImg.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
		aImg.setLabel(answerXY.getLabel());
		aImg.setFont(Conf1.getSizeOfQuizItem(answerXY.getLabel()), "white");
		aImg.setPosition(new Position(answerXY.getX(), answerXY.getY()));
		nextPage.add(aImg);

		TagImage blank = new TagImage("sys_images/quiz_good.png");
		blank.setPosition(new Position(850,150));
		nextPage.add(blank);

		nextPage.addAutoNextPage ("$PAGEID_NEXT_SYMBOL$", (int)(2000 * options.getShortRate()));

		nextPage.add(new TagSetVar ("correct_cnt", "+1"));
		nextPage.add(new TagSetVar (Conf1.getLPointVar(), (roundnum==1)?"+30":"+10"));
		return nextPage; 
	}

	/// <summary>
	/// Builds two pages for each non-null wrong choice, using the same index i as the question
	/// page's links. The first sets the pass flag to "notpass" and raises both the per-word wrong
	/// count and incorrect_cnt. It shows the chosen item with the oops image, then moves on after
	/// 500 times getShortRate(). The second page shows the correct answer and moves to the next
	/// page after 1500 times the rate.
	/// </summary>
	List<TagPage> getIncorrectGenList(){
		List<TagPage> nextPages = new List<TagPage>();
		for(int i=0; i<wrongXY.Length; i++){
			if(wrongXY[i] == null) continue;
			TagPage nextPage = new TagPage(getPageidIncorrect(i));
			nextPage.setAutoPile(true);		
			nextPage.addAutoNextPage (getPageidIncorrect2(i), (int)(500 * options.getShortRate()));
			nextPage.addSetvar (Conf1.getBasicTestWrongCntVar(entry, (int)entryidx), "+1");
			nextPage.addSetvar (Conf1.getEntryTestPassVar(entry, (int) entryidx), "notpass");

			TagImage wImg = new TagImage("sys_images/quiz_incorrect.png");
			wImg.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
			wImg.setLabel(wrongXY[i].getLabel());
			wImg.setFont(Conf1.getSizeOfQuizItem(wrongXY[i].getLabel()), "black");
			wImg.setPosition(new Position(wrongXY[i].getX(), wrongXY[i].getY()));
			nextPage.add(wImg);

			TagImage blank = new TagImage("sys_images/quiz_oops.png");
			blank.setPosition(new Position(850, 150));
			nextPage.add(blank);

			nextPage.add(new TagSetVar ("incorrect_cnt", "+1"));
			nextPages.Add(nextPage);

			TagPage nextPage2 = new TagPage(getPageidIncorrect2(i));
			nextPage2.setAutoPile(true);		
			nextPage2.addAutoNextPage ("$PAGEID_NEXT_SYMBOL$", (int)(1500 * options.getShortRate()));

			TagImage csImg = new TagImage("sys_images/quiz_answer.png");
			csImg.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
			csImg.setLabel(answerXY.getLabel());
			csImg.setFont(Conf1.getSizeOfQuizItem(answerXY.getLabel()), "black");
			csImg.setPosition(new Position(answerXY.getX(), answerXY.getY()));
			nextPage2.add(csImg);

			nextPages.Add(nextPage2);
		}	
		
		return nextPages;
	}
	/// <summary>
	/// Slots form a two-by-two grid: 0 and 1 are the top row at y 700, and 2 and 3 the bottom row
	/// at y 850, with x 330 on the left and 670 on the right. Any index outside 0 to 2, negative
	/// ones included, gets the bottom-right slot.
	/// </summary>
	public QuizItem getQuizItem(int idx, string label){
		if(idx == 0){
			return new QuizItem(330, 700, label);
		}else if(idx == 1){
			return new QuizItem(670, 700, label);
		}else if(idx == 2){
			return new QuizItem(330, 850, label);
		}else {
			return new QuizItem(670, 850, label);
		}
	}
}
