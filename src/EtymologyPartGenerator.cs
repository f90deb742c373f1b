/*
 * Builds one etymology learning page for a single morpheme of a two-part word. The gentype value
 * picks one of four page kinds: a meaning page, a Chinese-character page, an image page or a page
 * of sibling words. The caller supplies the morpheme index and the morpheme strings, which
 * getMorParts can build from the word's first two etymology parts. Every page is skipped once the
 * entry's test-pass variable is "pass", and each draws the left or right tab background for its
 * morpheme. On the second morpheme's page, the first morpheme is also drawn in gray. toGenInternal
 * returns null when the part, or the data its page kind needs, is missing, so no page is written.
 */
using System.Collections.Generic;
using Libs;


public class EtymologyPartGenerator : DataGenerator
{
	private TagWriterOptions options;
	
	private BasicWord word;

	private int gentype;

	List<string> mor_parts;

	int mor_idx;

	/// <summary>
	/// Selectors for gentype. Any other value falls through every branch, and toGenInternal returns
	/// null.
	/// </summary>
	public const int GEN_MEANING = 0, GEN_CHINESE = 1, GEN_IMAGE = 2, GEN_SIMILAR = 3;

	public EtymologyPartGenerator(TagWriterOptions options, BasicWord word, int gentype, List<string> mor_parts, int mor_idx)
	{
		this.options = options;
		this.word = word;
		this.gentype = gentype;
		this.mor_parts = mor_parts;
		this.mor_idx = mor_idx;
	}

	/// <summary>
	/// Ids take the form etymology.&lt;entry as line&gt;.&lt;kind&gt;.&lt;morpheme index&gt;, so
	/// each kind and morpheme gets its own page.
	/// </summary>
	private string getPageid(string name)
	{
		return "etymology." + Conf1.entry2line(this.word.getEntry()) + "." + name;
	}

	/// <summary>
	/// Index 0 gets the left-tab background and any other index the right one, matching the two
	/// title columns from getTabTitlex.
	/// </summary>
	public TagImage getTabBackground()
	{
		if (mor_idx == 0)
		{
			return new TagImage("sys_images/ety_left_bg.png");
		}
		return new TagImage("sys_images/ety_right_bg.png");
	}

	/// <summary>
	/// Horizontal center of a morpheme's tab title. Index 0 gives 250 and index 1 gives 750, so the
	/// two morphemes sit 500 apart.
	/// </summary>
	public static int getTabTitlex(int entry_part_idx)
	{
		return 250 + entry_part_idx * 500;
	}
	public static int getTabTitley()
	{
		return 140;
	}
	/// <summary>
	/// The morpheme meaning sits 70 below the title, at y 210.
	/// </summary>
	public static int getTabSubTitley()
	{
		return getTabTitley() + 70;
	}

	public override string toGenInternal()
	{
		TagPage page = null;
		// Assumes mor_idx is a valid index into ety_parts. A null part at that index yields no
		// page.
		ETY_part part = word.etymology.ety_parts[mor_idx];
		if (part == null) return null;

		if (gentype == GEN_MEANING)
		{
			page = new TagPage(getPageid("meaning." + mor_idx));
			
			page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(this.word.getEntry(), (int)this.word.getEntryidx()), ConditionSign.EQUALS, "pass"));
			page.add(new TagImage("images/learning_bg.png"));
			page.add(getTabBackground());
			
			// On the second morpheme's page, the first morpheme and its meaning stay visible in
			// gray in the left tab, so both parts show side by side.
			if (mor_idx == 1)
			{
				page.add(new TagText(mor_parts[0]).withPosition(getTabTitlex(0), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "gray", "#999900"));
				page.add(new TagText(word.getEtyMorMeaning(0)).withPosition(getTabTitlex(0), getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "gray", "#999900"));
			}
			page.add(new TagText(mor_parts[mor_idx]).withPosition(getTabTitlex(mor_idx), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "white", "#FFFF00"));
			// Unlike the other page kinds, the meaning page shows the morpheme meaning large in
			// the middle rather than under the tab title.
			page.add(new TagText(word.getEtyMorMeaning(mor_idx)).withPosition(500, 500).withAlign(Halign.CENTER).withFont(80, "white", "#FFFF00"));

			// With narration, the sound sets the pace and stops when the next page comes, and
			// short mode plays only a tick instead. Without narration, the page advances on its
			// own after 2000 ms scaled by the short rate.
			if (part.ety_infos.hasNarrationUrl())
			{
				TagSound sound = new TagSound().withStopNextPage("$PAGEID_NEXT_SYMBOL$");
				sound.addUrl(options.isShort() ? "sys_audios/effect_tick2.mp3" : part.ety_infos.getNarrationUrl_forService());
				page.add(sound);
			}
			else
			{
				page.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$", (int)(2000 * options.getShortRate())));
			}

			return new TagWriter(page).toGen();
		}
		else if (gentype == GEN_CHINESE)	// 한자어가 있을 때만 출력
		{
			// The Chinese page is written only when the part has a Chinese entry; otherwise
			// control falls to the final return null.
			if (part.ety_chineses != null && part.ety_chineses.ety_chinese != null)
			{
				page = new TagPage(getPageid("chinese." + mor_idx));
	
				page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(this.word.getEntry(), (int)this.word.getEntryidx()), ConditionSign.EQUALS, "pass"));
				page.add(new TagImage("images/learning_bg.png"));
				page.add(getTabBackground());
				
				if (mor_idx == 1)
				{
					page.add(new TagText(mor_parts[0]).withPosition(getTabTitlex(0), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "gray", "#999900"));
					page.add(new TagText(word.getEtyMorMeaning(0)).withPosition(getTabTitlex(0), getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "gray", "#999900"));
				}
				page.add(new TagText(mor_parts[mor_idx]).withPosition(getTabTitlex(mor_idx), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "white", "#FFFF00"));
				page.add(new TagText(word.getEtyMorMeaning(mor_idx)).withPosition(getTabTitlex(mor_idx), getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "white", "#FFFF00"));
				// The characters are drawn at size 130, larger than any other text here, with
				// their meaning below at y 650.
				page.add(new TagText(part.ety_chineses.ety_chinese.ety_chinese_text).withPosition(500, 500).withAlign(Halign.CENTER).withFont(130, "WHITE", "#FFFF00"));
				page.add(new TagText(part.ety_chineses.ety_chinese.ety_chinese_meaning).withPosition(500, 650).withAlign(Halign.CENTER).withFont(80, "white", "#FFFF00"));
				
				page.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$", (int)(2000 * options.getShortRate()))); // 중국어페이지는 자동으로넘기기

				return new TagWriter(page).toGen();
			}
		}
		else if (gentype == GEN_IMAGE)	// 이미지가 있을 때만 출력
		{
			// Only a multimedia item of type "img" produces a page; any other type falls through
			// to null.
			if (part.ety_multi != null && part.ety_multi.type != null && part.ety_multi.type.Equals("img"))
			{
				page = new TagPage(getPageid("image." + mor_idx));
	
				page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(this.word.getEntry(), (int)this.word.getEntryidx()), ConditionSign.EQUALS, "pass"));
				page.add(new TagImage("images/learning_bg.png"));
				page.add(getTabBackground());
				
				if (mor_idx == 1)
				{
					page.add(new TagText(mor_parts[0]).withPosition(getTabTitlex(0), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "gray", "#999900"));
					page.add(new TagText(word.getEtyMorMeaning(0)).withPosition(getTabTitlex(0), getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "gray", "#999900"));
				}
				page.add(new TagText(mor_parts[mor_idx]).withPosition(getTabTitlex(mor_idx), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "white", "#FFFF00"));
				page.add(new TagText(word.getEtyMorMeaning(mor_idx)).withPosition(getTabTitlex(mor_idx), getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "white", "#FFFF00"));
				page.add(new TagImage(part.ety_multi.getImgUrl_forService()).withBorder(30).withPosition(new Position(500, 600, 800, 600)));
				
				page.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$", (int)(2000 * options.getShortRate()))); // 이미지형식은 자동으로넘기기

				return new TagWriter(page).toGen();
			}
		}
		else if (gentype == GEN_SIMILAR)	// 형제그룹이 있을 때만 출력
		{
			// Needs at least one sibling word. A null or empty list yields no page.
			if (part.ety_siblings != null && part.ety_siblings.Count > 0)
			{
				page = new TagPage(getPageid("similar." + mor_idx));

				page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(this.word.getEntry(), (int)this.word.getEntryidx()), ConditionSign.EQUALS, "pass"));
				page.add(new TagImage("images/learning_bg.png"));
				page.add(getTabBackground());

				if (mor_idx == 1)
				{
					page.add(new TagText(mor_parts[0]).withPosition(getTabTitlex(0), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "gray", "#999900"));
					page.add(new TagText(word.getEtyMorMeaning(0)).withPosition(getTabTitlex(0), getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "gray", "#999900"));
				}
				page.add(new TagText(mor_parts[mor_idx]).withPosition(getTabTitlex(mor_idx), getTabTitley()).withAlign(Halign.CENTER).withFont(80, "white", "#FFFF00"));
				page.add(new TagText(word.getEtyMorMeaning(mor_idx)).withPosition(getTabTitlex(mor_idx), getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "white", "#FFFF00"));

				// Siblings are revealed one row at a time: row n appears after n steps and sits
				// 100 lower, starting at y 500. With three siblings at a rate of 1, they appear at
				// 0, 2000 and 4000 ms on rows 500, 600 and 700, and the next button follows at
				// 6000 ms.
				int lineN = 0;
				int time;
				
				time = (int)(2000 * options.getShortRate());
				
				foreach (ETY_sibling sibling in part.ety_siblings)
				{
					int delay = lineN * time;
					page.add(new TagText(sibling.ETY_sibling_text).withDelay(delay).withPosition(100, 500+100*lineN).withAlign(Halign.LEFT).withFont(80, "white", "#FFFF00"));
					page.add(new TagText(sibling.ETY_sibling_meaning).withDelay(delay).withPosition(450, 500 + 100 * lineN).withAlign(Halign.LEFT).withFont(60, "white", "#FFFF00"));

					TagSound sound = new TagSound();
					// The sound icon at x 430 is drawn only when the sibling has a sound. It
					// shares the row's delay, so icon, text and sound appear together.
					if (sibling.hasSoundUrl())
					{
						sound.addUrl(sibling.getSoundUrl_forService()).withDelay(delay);
					}

					if (sound.hasUrls())
					{
						page.add(new TagImage("sys_images/sound_icon.png").withDelay(delay).withPosition(new Position(430, 500 + 100 * lineN)));
						page.add(sound);
					}
					
					lineN++;
				}
				page.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", lineN * time));
				if (lineN > 0)
				{
					return new TagWriter(page).toGen();
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Builds the morpheme pair that callers pass back as mor_parts, left then right, from the
	/// entry and its first two etymology parts. The word needs at least two parts.
	/// </summary>
	public static List<string> getMorParts(BasicWord word)
	{
		List<string> morparts = new List<string>();
		morparts.Add(FlashXmlFunc.getLeftMorXml(word.getEntry(), word.etymology.ety_parts[0].getEntry(), word.etymology.ety_parts[1].getEntry(), false));
		morparts.Add(FlashXmlFunc.getRightMorXml(word.getEntry(), word.etymology.ety_parts[0].getEntry(), word.etymology.ety_parts[1].getEntry(), false));
		return morparts;
	}
}
