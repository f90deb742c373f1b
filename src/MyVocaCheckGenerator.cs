/*
 * Writes one selection page that lists every word as a toggle card. Clicking a card sets that
 * word's test-pass variable to "select" and plays a typing sound. The prompt at the top depends on
 * whether the options mark a personal word set. Cards are placed from a precheck point layout
 * keyed by list size, and the next button shows at once. Returns null for a null or empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyVocaCheckGenerator : DataGenerator
{
	private TagWriterOptions options;
	
	private List<BasicWord> words;

	readonly PointListGroup pointListGroup = new PrecheckPointListGroup();

	public MyVocaCheckGenerator(TagWriterOptions options, List<BasicWord> words)
	{
		this.options = options;
		this.words = words;
	}
	
	public override string toGenInternal()
	{
		if (this.words == null || words.Count <= 0) return null;

		TagPage page3 = new TagPage("basictest.end*");
		
		page3.add(new TagImage("images/learning_bg.png"));
		page3.addAll(Conf1.getLogoAndBar("Precheck List"));
		
		page3.addAll(Conf1.getTopBar(options.isMyWordset() ? "나만의 스크랩에서 제외시킬 단어를 모두 선택하세요" : "나만의 스크랩에 포함시킬 단어를 모두 선택하세요", 800));
		
		// Layout key by word count: up to 5 words use "1", 6 to 10 use "2" and more than 10 use
		// "3". For example, 7 words use layout "2".
		string sht = "1";
		if (words.Count > 5 && words.Count <= 10) sht = "2";
		else if (words.Count > 10) sht = "3";
		
		for (int i = 0; i < words.Count; i++)
		{
			BasicWord wData = words[i];

			TagImage tag = new TagImage("sys_images/precheck_card.png|sys_images/precheck_card_selected.png");
			tag.addClickSetvar(Conf1.getEntryTestPassVar(wData.getEntry(), (int)wData.getEntryidx()), "select");
			tag.addClickMedia("sys_audios/effect_typing.mp3");
			tag.setSelected(false);
			tag.setLabel(wData.getEntry());
			tag.setFont(60, "#FFFF00");

			Vector2 p = pointListGroup.getPoint(sht, i);
			tag.setPosition(new Position((int)p.x, (int)p.y));

			page3.add(tag);
		}
		
		page3.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", 0));
		
		return new TagWriter(page3).toGen();
	}
}
