/*
 * Builds a two-choice meaning quiz for one word, and every path through it ends on a meaning page.
 * The question page shows the entry, its pronunciation and clickable answer boxes, followed by a
 * correct page and a pair of incorrect pages for each wrong choice. initQuizItems first places the
 * right meaning and at most one wrong meaning at random into the two slots at y 600 and 750. It
 * must run before the pages are built, as toGenInternal does. A shared clickable variable is set
 * true on the question page and turned false by the first click, so only one choice is taken. The
 * result pages record pass or notpass for the entry, and a correct answer adds one to the point
 * variable.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuessingQuizGenerator : DataGenerator
{
	private TagWriterOptions options;
	
	private BasicWord word;
	
	/// <summary>
	/// Its value of 1 caps the size of wrongXY and the number of incorrect page pairs.
	/// </summary>
	private const int WRONG_CNT = 1;

	private string entry;
	
	private int? entryidx;
	
	/// <summary>
	/// Label and slot of the right answer, set by initQuizItems.
	/// </summary>
	private QuizItem answerXY;
	
	/// <summary>
	/// initQuizItems replaces this with an array sized to the wrong meanings actually used, which
	/// may be empty.
	/// </summary>
	private QuizItem[] wrongXY = new QuizItem[WRONG_CNT];
	
	public GuessingQuizGenerator(TagWriterOptions options, BasicWord word)
	{
		this.options = options;
		this.word = word;
		this.entry = (word != null) ? word.getEntry() : null;
		this.entryidx = (word != null) ? word.getEntryidx() : null;
	}
	
	//============================================= ids

	
	private string getPageid()
	{
		return "quessingquiz." + Conf1.entry2line(this.entry);
	}

	//	incorrect 같이 seq아이템 선택했을 경우 넘어가는 페이지
	private string getPageidIncorrect(int nextidx)
	{
		return "quessingquiz." + Conf1.entry2line(this.entry) + ".incorrect." + nextidx;
	}

	// incorrect 선택할 경우 1초 멍(incorrect->incorrect2로 넘어가는 구조때문에 생기는 로직)
	private string getPageidIncorrect2(int nextidx)
	{
		return "quessingquiz." + Conf1.entry2line(this.entry) + ".incorrect2." + nextidx;
	}
	
	private string getPageidCorrect()
	{
		return "guessingquiz." + Conf1.entry2line(this.entry) + ".correct";
	}

	private string getPageidMeaning()
	{
		return "quessingquiz." + Conf1.entry2line(this.entry) + ".meaning";
	}

	/// <summary>
	/// Shared by the question and result pages. The question page sets it true, and any click sets
	/// it false, so later clicks are ignored.
	/// </summary>
	private string getClickableVar()
	{
		return "var.guesssingquiz.clickable";
	}

	public void initQuizItems()
	{
		int rp = UnityEngine.Random.Range(0, 2);	// 0|1 정답인덱스
		bool isAnswer = false;
		int wrongIndex = 0;

		// Uses at most WRONG_CNT wrong meanings; with none available, the answer stands alone.
		int wrongCnt = Mathf.Min(word.getWrongCnt(true), WRONG_CNT);
		wrongXY = new QuizItem[wrongCnt];
		// Slots are handed out in order through wrongIndex. With one wrong meaning and rp 0, the
		// answer takes slot 0 at y 600 and the wrong one slot 1 at y 750. With rp 1, the wrong one
		// is placed first and the answer gets slot 1 on the last pass.
		if (wrongCnt > 0)
		{
			for (int i = 0; i < wrongCnt; i++)
			{
				if (!isAnswer)
				{
					if (rp == i)
					{
						answerXY = getQuizItem(wrongIndex++, word.getShortmeaning());
						isAnswer = true;
					}
				}

				wrongXY[i] = getQuizItem(wrongIndex++, word.getWrong(i, true));

				if (!isAnswer)
				{
					if (i == wrongCnt - 1)
					{
						answerXY = getQuizItem(wrongIndex++, word.getShortmeaning());
						isAnswer = true;
					}
				}
			}
		}
		// With no wrong meanings, the answer takes slot 0.
		if (!isAnswer)
		{
			answerXY = getQuizItem(wrongIndex++, word.getShortmeaning());
		}
	}

	public override string toGenInternal()
	{
		// Quiz items must exist before any page reads answerXY or wrongXY.
		this.initQuizItems();

		TagDorlebex dorlebex = new TagDorlebex("guessingQuiz");
		
		TagPage questionPage = this.getQuestion();
		TagPage correctPage = this.getCorrect();
		List<TagPage> incorrectList = this.getIncorrectList();
		TagPage meaningPage = this.getMeaning();
		
		dorlebex.add(questionPage);
		dorlebex.add(correctPage);
		dorlebex.addAll(incorrectList);
		dorlebex.add(meaningPage);

		return new TagWriter(dorlebex).toGen();
		
	}

	private TagPage getQuestion()
	{
		TagPage tagPage = new TagPage(getPageid());
		// A word whose test-pass variable is already "pass" skips the quiz.
		tagPage.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(entry, entryidx.Value), ConditionSign.EQUALS, "pass"));
		
		tagPage.addAll(Conf1.getLogoAndBar("Guessing Quiz"));
		
		TagImage bgTag = new TagImage("images/learning_bg.png");
		tagPage.add(bgTag);

		tagPage.addSetvar(getClickableVar(), "true");

		TagSound soundTag = new TagSound();
		for (var x = 0; x < this.word.getPronunciationSize(); x++)
		{
			soundTag.addUrl(this.word.pronunciations[x].getProUrl_forService());
		}
		tagPage.add(soundTag);

		tagPage.add(new TagText(this.entry).withPosition(500, 300).withFont(100, "#FFFF00"));
		
		/// answer
		var answerTag = new TagImage();
		// When clicked, the answer box swaps to its correct image, plays the correct effect, locks
		// further clicks and goes to the correct page.
		answerTag.addImagePath("sys_images/quiz_item.png");
		answerTag.addImagePath("sys_images/quiz_correct.png");
		answerTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
		answerTag.addClickMedia("sys_audios/effect_correct.mp3");
		answerTag.addClickSetvar(getClickableVar(), "false");
		answerTag.addEffect(EffectType.QUIZ_ITEM);
		answerTag.setLabel(this.answerXY.getLabel());
		answerTag.setFont(Conf1.getSizeOfQuizItem(this.answerXY.getLabel()), "black");
		answerTag.setPosition(new Position(this.answerXY.getX(), this.answerXY.getY()));
		answerTag.setClickPage(new NextPage(getPageidCorrect()));
		
		tagPage.add(answerTag);

		
		// wrong answer
		for (var index = 0; index < this.wrongXY.Length; index++)
		{
			TagImage wrongTag = new TagImage("sys_images/quiz_item.png");
			wrongTag.addImagePath("sys_images/quiz_incorrect.png");
			wrongTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
			wrongTag.addClickMedia("sys_audios/effect_incorrect.mp3");
			wrongTag.addClickSetvar(getClickableVar(), "false");
			wrongTag.addEffect(EffectType.QUIZ_ITEM);
			wrongTag.setLabel(this.wrongXY[index].getLabel());
			wrongTag.setFont(Conf1.getSizeOfQuizItem(this.wrongXY[index].getLabel()), "black");
			wrongTag.setPosition(new Position(this.wrongXY[index].getX(), this.wrongXY[index].getY()));
			// The wrong box at index i leads to incorrect page i.
			wrongTag.setClickPage(new NextPage(getPageidIncorrect(index)));
			tagPage.add(wrongTag);
		}

		// In automation mode, the outcome comes from the parity of options.nextSeq(). An even
		// value plays the correct effect and moves to the correct page after 1000 ms scaled; an
		// odd value goes to the first incorrect page.
		if (this.options.IsAutomation())
		{
			var zeroOrOne = options.nextSeq() % 2;
			var isCorrect = zeroOrOne == 0;
			var delay = (int)(1000 * options.getShortRate());
			tagPage.add(new TagSound(isCorrect ? "sys_audios/effect_correct.mp3" : "sys_audios/effect_incorrect.mp3").withDelay(delay));
			tagPage.add(new TagAutoNextPage(isCorrect ? getPageidCorrect() : getPageidIncorrect(0), delay));
		}

		return tagPage;
	}

	private TagPage getCorrect()
	{
		TagPage page2 = new TagPage(getPageidCorrect());
		page2.setAutoPile(true);

		// Marks the entry as passed in the quiz pass variable, moves to the meaning page after
		// 2000 ms scaled and adds one to the point variable that set 1 of Guess and Check resets.
		page2.addSetvar(Conf1.getGuessingQuizPassVar(entry, entryidx.Value), "pass");

		TagImage olTag = new TagImage("sys_images/quiz_correct.png");
		olTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
		olTag.setLabel(this.answerXY.getLabel());
		olTag.setFont(Conf1.getSizeOfQuizItem(this.answerXY.getLabel()), "white");
		olTag.setPosition(new Position(this.answerXY.getX(), this.answerXY.getY()));
		
		page2.addAutoNextPage(getPageidMeaning(), (int)(2000 * options.getShortRate()));
		page2.add(olTag);
		
		page2.add(new TagSetVar(Conf1.getLPointVar(), "+1"));

		return page2;
	}

	private List<TagPage> getIncorrectList()
	{
		List<TagPage> tagPageList = new List<TagPage>();
		for (int index = 0; index < wrongXY.Length; index++)
		{
			TagPage page = new TagPage(getPageidIncorrect(index));
			page.setAutoPile(true);

			// Each wrong choice gets two pages. The first shows the chosen wrong box for 500 ms
			// scaled and records notpass. The second reveals the right answer in its slot for 1500
			// ms scaled, then goes to the meaning page.
			page.addAutoNextPage(getPageidIncorrect2(index), (int)(500 * options.getShortRate()));
			page.addSetvar(Conf1.getGuessingQuizPassVar(entry, entryidx.Value), "notpass");

			TagImage olTag = new TagImage("sys_images/quiz_incorrect.png");
			olTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
			olTag.setLabel(wrongXY[index].getLabel());
			olTag.setFont(Conf1.getSizeOfQuizItem(wrongXY[index].getLabel()), "black");
			olTag.setPosition(new Position(wrongXY[index].getX(), wrongXY[index].getY()));
			page.add(olTag);

			tagPageList.Add(page);

			
			
			TagPage page2 = new TagPage(getPageidIncorrect2(index));
			page2.setAutoPile(true);
			page2.addAutoNextPage(getPageidMeaning(), (int)(1500 * options.getShortRate()));
			TagImage olTag2 = new TagImage("sys_images/quiz_answer.png");
			olTag2.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
			olTag2.setLabel(answerXY.getLabel());
			olTag2.setFont(Conf1.getSizeOfQuizItem(answerXY.getLabel()), "black");
			olTag2.setPosition(new Position(answerXY.getX(), answerXY.getY()));
			page2.add(olTag2);
			tagPageList.Add(page2);
		}

		return tagPageList;
	}
	
	/// <summary>
	/// Slot 0 is the upper box at y 600; every other index gives the lower box at y 750, both
	/// centered at x 500.
	/// </summary>
	public QuizItem getQuizItem(int idx, string label)
	{
		if (idx  == 0)
		{
			return new QuizItem(500, 600, label);
		}

		return new QuizItem(500, 750, label);
	}

	/// <summary>
	/// Shared end page showing the entry, its pronunciation and full meaning, with the next button
	/// after 500 ms scaled. It also sets the clickable variable back to true.
	/// </summary>
	private TagPage getMeaning()
	{
		TagPage page3 = new TagPage(getPageidMeaning());
		page3.addAll(Conf1.getLogoAndBar("Entry Meaning"));
		
		TagImage bgTag = new TagImage("images/learning_bg.png");
		page3.add(bgTag);
		page3.addSetvar(getClickableVar(), "true");

		TagSound soundTag = new TagSound();
		for (var x = 0; x < word.getPronunciationSize(); x++)
		{
			soundTag.addUrl(word.pronunciations[x].getProUrl_forService());
		}
		page3.add(soundTag);
		
		page3.add(new TagText(entry).withPosition(500, 300).withFont(100, "#FFFF00"));
		page3.add(new TagText(word.getMeaning()).withPosition(500, 500).withFont(75, "#eeeeee"));
		page3.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(500 * options.getShortRate())));

		return page3;
	}

}
