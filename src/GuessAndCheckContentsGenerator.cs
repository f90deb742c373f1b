/*
 * Writes the Guess and Check word list for one set of up to five words. Set n covers word indices
 * 5(n-1) through 5n-1, cut off at the end of the list. A header page shows the set number and,
 * depending on the set, either resets the point variable that the guessing quiz's correct page
 * increments or issues a GC1/GC2 command. Then either each word gets its own card page that plays
 * its pronunciations and chains to the next, or all cards go onto the header page with growing
 * delays. Returns null for a null or empty word list.
 */
using System;
using System.Collections.Generic;

public class GuessAndCheckContentsGenerator : DataGenerator
{
	/// <summary>
	/// Wait before the first card versus each later card, both scaled by the short rate.
	/// </summary>
	private const int TIME1 = 2600;
	private const int TIME2 = 1700;

	private TagWriterOptions options;
	
	private List<BasicWord> words;

	private int setnum;

	private bool manyPages;
	
	public GuessAndCheckContentsGenerator(TagWriterOptions options, List<BasicWord> words, int setnum, bool manyPages)
	{
		this.options = options;
		this.words = words;
		this.setnum = setnum;
		this.manyPages = manyPages;
	}

	private string getPageidHeaderPre()
	{
		return "guess_and_check.set" + setnum + ".pre";
	}
	
	private string getPageidHeader()
	{
		return "guess_and_check.set" + setnum;
	}

	/// <summary>
	/// Indices past the set's last word map to the next-page symbol. This is how the last card, or
	/// an empty set, leads out of the list.
	/// </summary>
	private string getPageid(int seq, int lastSeq)
	{
		if (seq <= lastSeq) return getPageidHeader() + "." + seq;
		return "$PAGEID_NEXT_SYMBOL$";
	}
	
	public override string toGenInternal()
	{
		if (this.words == null || words.Count <= 0) return null;

		TagDorlebex dorlebex = new TagDorlebex("...");
		// Index of the set's last word. For set 2 with 7 words it is min(9, 6) = 6, so cards 5 and
		// 6 are built. With only 3 words it is 2, below the set start of 5, so no card pages are
		// made and the header's link resolves straight to the next-page symbol.
		int lastIndex = Math.Min((setnum * 5 - 1) , words.Count - 1);

		TagPage page3 = new TagPage(getPageidHeader());
		page3.add(new TagImage("images/learning_bg.png"));
		page3.addAll(Conf1.getLogoAndBar("Guess and Check List"));
		page3.addAll(Conf1.getTopBar("Set " + setnum, 1000));

		if (!options.isShort())
		{
			page3.add(new TagSound("sys_audios/voice_set" + setnum + ".mp3"));
		}

		// Set 1 zeroes the point counter. Sets 2 and 3 send a command unless the options are the
		// study-check instance.
		if (setnum == 1)
		{
			page3.add(new TagSetVar(Conf1.getLPointVar(), "0"));
		}
		else if (setnum == 2)
		{
			if (options != TagWriterOptions.FROM_STUDYCHECK)
			{
				page3.add(new TagCommand("GC1"));
			}
		}
		else if (setnum == 3)
		{
			if (options != TagWriterOptions.FROM_STUDYCHECK)
			{
				page3.add(new TagCommand("GC2"));
			}
		}

		dorlebex.add(page3);
		
		if (manyPages)
		{
			this.makeManyPages(dorlebex, page3, lastIndex);
		}
		else
		{
			this.makeOnePage(dorlebex, page3, lastIndex);
		}
		
		return new TagWriter(dorlebex).toGen();
	}
	
	private void makeManyPages(TagDorlebex tagDorlebex, TagPage tagPage, int lastSeq)
	{
		// The header links to the set's first card page after 1000 ms, or 100 ms in short mode.
		tagPage.add(new TagAutoNextPage(getPageid((setnum - 1) * 5, lastSeq), (options.isShort())? 100 : 1000));

		int startIndex = (setnum - 1) * 5;
		int endIndex = setnum * 5;
		for (int i = startIndex; i < endIndex && i < words.Count; i++)
		{
			BasicWord wData = words[i];
			tagPage = new TagPage(getPageid(i, lastSeq));
			
			tagPage.setAutoPassPage(getPageid(i + 1, lastSeq), new Condition(Conf1.getEntryTestPassVar(wData.getEntry(), wData.getEntryidx().Value), ConditionSign.EQUALS, "pass"));
			tagPage.setAutoPile(true);

			

			//============================= card
			int cardY = 200 + 140 * (i - startIndex);
			int waitTime = (i == startIndex) ? (int)(TIME1 * options.getShortRate()) : (int)(TIME2 * options.getShortRate());		// 카드가 나중에 넘어왔을 때를 대비해서 sound(에피소드) 출력 대기시간을 카드 갯수와 연관지어서 지정함

			// Cards stack downward 140 apart from y 200, so the fifth card in a set sits at 760.
			TagImage cardTag = new TagImage("sys_images/precheck_card_transparent.png");
			cardTag.setLabel(wData.getEntry());
			cardTag.setFont(80, "#FFFF00");
			cardTag.setPosition(new Position(500, cardY));
			tagPage.add(cardTag);

			TagSound soundTag = new TagSound();
			for (int x = 0; x < wData.getPronunciationSize(); x++)
			{
				soundTag.addUrl(wData.pronunciations[x].getProUrl_forService());
			}
			tagPage.add(soundTag);

			// Every card but the last advances by itself. The last one waits for the next button,
			// whose target is the next-page symbol.
			if (i < lastSeq)
			{
				tagPage.add(new TagAutoNextPage(getPageid(i + 1, lastSeq), waitTime));
			}
			else
			{
				tagPage.addAll(Conf1.getNextButton(options, getPageid(i + 1, lastSeq), (int)(1000 * options.getShortRate())));
			}

			tagDorlebex.add(tagPage);
		}
	}
	
	private void makeOnePage(TagDorlebex tagDorlebex, TagPage tagPage, int lastSeq)
	{
		
		int startIndex = (setnum - 1) * 5;
		int endIndex = setnum * 5;

		// sumTime accumulates the reveal delay. At a rate of 1, five cards appear at 2600, 4300,
		// 6000, 7700 and 9400 ms, and the next button follows 1000 ms after the last.
		int sumTime = 0;
		for (int i = startIndex; i < endIndex && i < words.Count; i++)
		{
			BasicWord wData = words[i];

			int cardY = 200 + 140 * (i - startIndex);
			sumTime += (i == startIndex) ? (int)(TIME1 * options.getShortRate()) : (int)(TIME2 * options.getShortRate());


			TagImage cardTag = new TagImage("sys_images/precheck_card_transparent.png");
			cardTag.setLabel(wData.getEntry());
			cardTag.setFont(80, "#FFFF00");
			cardTag.setPosition(new Position(500, cardY));
			cardTag.setDelay(sumTime);
			tagPage.add(cardTag);
			
			TagSound soundTag = new TagSound();
			for (int x = 0; x < wData.getPronunciationSize(); x++)
			{
				soundTag.addUrl(wData.pronunciations[x].getProUrl_forService());
				// The sound's delay is set only when the word has a pronunciation; the sound tag
				// is added either way.
				soundTag.setDelay(sumTime);
			}
			tagPage.add(soundTag);
		}
		
		tagPage.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(sumTime + 1000 * options.getShortRate())));
	}
}
