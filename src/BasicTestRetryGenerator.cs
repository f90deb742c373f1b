/*
 * Builds the retry page. With no wrong answers it passes straight on; otherwise it resets both
 * answer counters and jumps to the retry page, or to the next page when that is null.
 */
using UnityEngine;

public class BasicTestRetryGenerator : DataGenerator {
	string restryPage;
	public BasicTestRetryGenerator(string restryPage){
		this.restryPage = restryPage;
	}
	public override string toGenInternal(){
		TagPage nextPage = new TagPage("basictest.retry");
		nextPage.setAutoPassPage ("$PAGEID_NEXT_SYMBOL$", 
			new Condition("incorrect_cnt", ConditionSign.EQUALS, "0"));
		
		nextPage.add(new TagSetVar ("correct_cnt", "0"));
		nextPage.add(new TagSetVar ("incorrect_cnt", "0"));
		nextPage.add(new TagAutoNextPage (restryPage!=null?restryPage:"$PAGEID_NEXT_SYMBOL$"));
		return new TagWriter(nextPage).toGen();
	}
}
