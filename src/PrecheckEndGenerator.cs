/*
 * Writes the three closing precheck pages into one dorlebex, each moving on after 25. The first
 * sends command "P" and goes to the second. The second goes to the sendall page only when every
 * word was answered correctly, otherwise to the next page. Sendall sends "GCn" and "B", then goes
 * to the last page.
 */
using System;
using System.Collections.Generic;

public class PrecheckEndGenerator : DataGenerator {

	private TagWriterOptions options;
	private List<BasicWord> words;

	public PrecheckEndGenerator(TagWriterOptions options, List<BasicWord> words) {
		this.options = options;
		this.words = words;
	}

	///<inheritdoc/>
	public override string toGenInternal() {
		TagDorlebex tagDorlebex = new TagDorlebex("precheck_end");

		tagDorlebex.add(makePage1());
		tagDorlebex.add(makePage2());
		tagDorlebex.add(makePage3());
		
		return new TagWriter(tagDorlebex).toGen();
	}

	private static String NAME1 = "precheck_end1";
	private static String NAME2 = "precheck_end2";
	private static String NAME3 = "precheck_sendall";

	private TagPage makePage1() {
		TagPage tagPage = new TagPage(NAME1);
		tagPage.add(new TagCommand("P"));
		
		tagPage.add(new TagAutoNextPage(NAME2, 25));
		return tagPage;
	}

	private TagPage makePage2() {
		TagPage tagPage = new TagPage(NAME2);
		// The count is compared as text: with 4 words, correct_cnt must read "4".
		tagPage.setAutoPassPage(NAME3, new Condition("correct_cnt", ConditionSign.EQUALS,
			"" + (this.words.Count)));

		
		tagPage.add(new TagAutoNextPage(Conf1.PAGEID_NEXT_SYMBOL, 25));
		return tagPage;
	}

	private TagPage makePage3() {
		TagPage tagPage = new TagPage(NAME3);
		tagPage.add(new TagCommand("GCn"));//명령 모음
		tagPage.add(new TagCommand("B"));//teacherroom위치 알려줌.
		tagPage.add(new TagAutoNextPage(Conf1.PAGEID_LAST_SYMBOL, 25));
		return tagPage;
	}
}
