/*
 * Builds the title page that opens a basic-test round on the learning background. The page is
 * passed over when incorrect_cnt is zero; otherwise it plays a sound that leads to the next page.
 * Round 1 resets the point variable, and IsFirst.YES resets both answer counters.
 */
using UnityEngine;

public class BasicTestSubbeginGenerator : DataGenerator {

	TagWriterOptions options;
	string title;
	int roundnum;
	IsFirst first;
	string audioname;
	public BasicTestSubbeginGenerator(TagWriterOptions options, string title, int roundnum, IsFirst isFirst){
		this.options = options;
		this.title = title;
		this.roundnum = roundnum;
		this.first = isFirst;
		// Round 1 gets the first-round voice; any other number gets the second-round voice, and
		// short mode replaces either with a tick.
		if(this.roundnum == 1)
			this.audioname = "sys_audios/voice_first_round.mp3";
		else
			this.audioname = "sys_audios/voice_second_round.mp3";
	}	
	public override string toGenInternal(){
		TagPage nextPage = new TagPage("basic_round_" + roundnum);
		
		nextPage.setAutoPassPage ("$PAGEID_NEXT_SYMBOL$", 
		                          new Condition("incorrect_cnt", ConditionSign.EQUALS, "0"));

		
		nextPage.add(
			new TagSound(
				options.isShort()? "sys_audios/effect_tick2.mp3":audioname
			).withStopNextPage("$PAGEID_NEXT_SYMBOL$")
		);


		nextPage.add(new TagImage("images/learning_bg.png"));
		
		nextPage.add(
			new TagText(title)
			.withPosition(500, 400)
			.withFont(80, title)
		);
		if(roundnum==1){
			nextPage.add(new TagSetVar(Conf1.getLPointVar(), "0"));
		}
		if(first == IsFirst.YES) {
			nextPage.add(new TagSetVar ("correct_cnt", "0"));
			nextPage.add(new TagSetVar ("incorrect_cnt", "0"));
		}

		return new TagWriter(nextPage).toGen();
	}
}
