/*
 * Builds a connector page that jumps to the skip-to target when incorrect_cnt is zero, and
 * otherwise moves to the next page after a delay of 10.
 */
using UnityEngine;

public class BasicTestSubConnectGenerator : DataGenerator {


	TagWriterOptions options;

	public BasicTestSubConnectGenerator(TagWriterOptions options){
		this.options = options;
	}
	public override string toGenInternal(){
		TagPage nextPage = new TagPage("basictest_2nd_connect*");
		nextPage.setAutoPassPage ("$PAGEID_SKIPTO_SYMBOL$", 
		                          new Condition("incorrect_cnt", ConditionSign.EQUALS, "0"));
		nextPage.addAutoNextPage ("$PAGEID_NEXT_SYMBOL$", 10);
		return new TagWriter(nextPage).toGen();
	}
}
