/*
 * Runs a command tag once and reports the learner's results to the server. drawSprite steps from
 * wait to sending on its first call, dispatches on the command string on its second call, and then
 * stays at none. Each sender reads per-word results from TagPlayer variables, builds a P02, W02,
 * P03, P04 or P08 request, and sends it through AppComm.getResponse. All senders except sendMyVoca
 * then zero the variable named by Conf1.getLPointVar. sendPrecheck also removes the words already
 * passed and rebuilds the tag player from what is left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal partial class TagCommandObject : TagObject
{
	public const string TAG = "TagCommandObj";
	/// <summary>
	/// Set by Init and cleared by release under lockObject. getTag, ToString and pickLayer read it.
	/// </summary>
	private TagCommand tagCommand;
	/// <summary>
	/// drawSprite compares step against the literals 0, 1 and 2, which match these constants. step
	/// starts at 0 from default field initialisation.
	/// </summary>
	private const int STEP_WAIT = 0;
	private const int STEP_SENDDING = 1;
	private const int STEP_NONE = 2;
	private int step;

	public override Tag getTag()
	{
		return tagCommand;
	}

	public override void release()
	{
		lock (lockObject)
		{
			base.release();
			tagCommand = null;
		}
	}

	/// <summary>
	/// downloadPageName and pageStartTime are not used here. The virtual location is taken from the
	/// player's next location, and the object is returned so the call can be chained.
	/// </summary>
	public TagCommandObject Init(TagCommand tagCommand, string downloadPageName, DateTime pageStartTime)
	{
		this.tagCommand = tagCommand;
		setVirtualLocation(TagPlayer.getInstance().getNextLocation());
		return this;
	}

	public override string ToString()
	{
		if (tagCommand == null)
		{
			return null;
		}
		return tagCommand.ToString();
	}

	public override int pickLayer()
	{
		// A command with no layer is placed on layer 0.
		if (tagCommand.getLayer() == null)
		{
			return 0;
		}
		return tagCommand.getLayer().getLayerNum().Value;
	}

	public override void drawSprite()
	{
		// The first call only advances the step, so the command is dispatched on the second call.
		if (step == 0)
		{
			step = 1;
			return;
		}
		if (step == 1)
		{
			if (tagCommand.getComm().Equals("P"))
			{
				sendPrecheck();
			}
			else if (tagCommand.getComm().Equals("M"))
			{
				sendMyVoca();
			}
			else if (tagCommand.getComm().Equals("GC1"))
			{
				// GC1 to GC3 set the player's gcset directly, while GCn increments it. For
				// example, GC1 followed by two GCn commands sends sets 1, 2 and then 3.
				TagPlayer.getInstance().gcset = 1;
				sendGuessAndCheck(TagPlayer.getInstance().gcset);
			}
			else if (tagCommand.getComm().Equals("GC2"))
			{
				TagPlayer.getInstance().gcset = 2;
				sendGuessAndCheck(TagPlayer.getInstance().gcset);
			}
			else if (tagCommand.getComm().Equals("GC3"))
			{
				TagPlayer.getInstance().gcset = 3;
				sendGuessAndCheck(TagPlayer.getInstance().gcset);
			}
			else if (tagCommand.getComm().Equals("GCn"))
			{
				TagPlayer.getInstance().gcset++;
				sendGuessAndCheck(TagPlayer.getInstance().gcset);
			}
			else if (tagCommand.getComm().Equals("B"))
			{
				sendBasicTest();
			}
			else if (tagCommand.getComm().Equals("A"))
			{
				sendActualTest();
			}
			// An unmatched command string still moves to step 2, so nothing is sent and later
			// calls do nothing.
			step = 2;
		}
	}

	private int? getUseridx()
	{
		return GameData.getMember();
	}

	/// <summary>
	/// Each word's entry test variable maps to a pass value: "pass" gives "0" and queues the word
	/// for removal, "notpass" gives "9", and anything else gives "E". Without a result course no
	/// P02 is built, but the words are still pruned and the player is rebuilt with default options:
	/// short rate 1, max count 0 and not floating.
	/// </summary>
	private void sendPrecheck()
	{
		BasicXml basicXml = Screenton<ScreenLearn>.Instance.getBasicXml();
		if (basicXml == null)
		{
			return;
		}
		Log.d("main", "P02 before basicXml.words.size()=" + basicXml.words.Count.ToString());
		List<int> list = new List<int>();
		ResultCourse resultCourse = GameData.getLearnInformation().getResultCourse();
		// The point variable is read here, before it is zeroed below.
		P02request p02request = ((resultCourse != null) ? new P02request(AppConfig.APPNAME, AppFunc.getVersionCode().ToString() ?? "", AppConfig.getDevice(), getUseridx(), resultCourse.getWpart(), resultCourse.getRestudy(), TagPlayer.getInstance().getVarInt(Conf1.getLPointVar())) : null);
		foreach (BasicWord word in basicXml.words)
		{
			string passVal = "E";
			string var = TagPlayer.getInstance().getVar(Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value));
			if (var != null && var.Equals("pass"))
			{
				passVal = "0";
				list.Add(word.getEntryidx().Value);
			}
			else if (var != null && var.Equals("notpass"))
			{
				passVal = "9";
			}
			if (p02request != null)
			{
				p02request.add(word.getEntryidx().Value, passVal, 0);
			}
		}
		if (p02request != null)
		{
			ResponseXml response;
			try
			{
				AppComm.getResponse(p02request, delegate(ResponseXml res)
				{
					response = res;
				});
			}
			catch (Exception ex)
			{
				// A failed send is only printed. The precheck goes on to reset points and rebuild
				// the player.
				print(ex.StackTrace);
			}
		}
		TagPlayer.getInstance().setVar(Conf1.getLPointVar(), 0);
		// is_my_wordset != false treats a null setting the same as true.
		TagWriterOptions options = TagWriterOptions.FROM_GUESS_AND_CHECK1.withGrade(FlashGrade.getOrDefault((resultCourse == null) ? null : resultCourse.getGrade())).withShortRate((resultCourse == null) ? 1f : resultCourse.getResultDirectPart().getShortRate())
			.withMaxConCnt((resultCourse == null) ? 0 : resultCourse.getResultDirectPart().getMaxContCnt())
			.withFloating(resultCourse != null && resultCourse.getResultDirectPart().IsFloating())
			.withMyWordset(basicXml.conf.is_my_wordset != false)
			.WithoutIntro(true);
		// Removal waits until after the loop, so the words list is not changed while it is being
		// enumerated.
		foreach (int wordid in list)
		{
			basicXml.removeWord(wordid);
		}
		Log.d("main", "P02 After basicXml.words.size()=" + basicXml.words.Count.ToString());
		Screenton<ScreenLearn>.Instance.makeTagPlayerFromXml(basicXml, options);
	}

	/// <summary>
	/// Sends the words picked on the my-voca page as W02. They leave the personal list in
	/// my-wordset mode and join it otherwise, as that page's prompt says. The lesson points are
	/// kept for the basic test's P04, which the end page after this one sends.
	/// </summary>
	private void sendMyVoca()
	{
		BasicXml basicXml = Screenton<ScreenLearn>.Instance.getBasicXml0();
		if (basicXml == null)
		{
			return;
		}
		// Only an explicit false makes add true. A null setting takes the removal path.
		bool add = basicXml.conf.is_my_wordset == false;
		Dictionary<int, bool> words = new Dictionary<int, bool>();
		foreach (BasicWord word in basicXml.words)
		{
			string var = TagPlayer.getInstance().getVar(Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value));
			// Only words marked "select" are sent. The dictionary is keyed by entryidx, and every
			// entry carries the same add flag.
			if (var != null && var.Equals("select"))
			{
				words[word.getEntryidx().Value] = add;
			}
		}
		try
		{
			AppComm.getResponse(new NewRequest(new W02Header(words)), delegate(NewHeader res)
			{
			});
		}
		catch (Exception ex)
		{
			print(ex.StackTrace);
		}
	}

	/// <summary>
	/// For example, entryidx 42 gives "var.gnc.sending.42". A non-null value marks that word's
	/// guess-and-check result as already sent.
	/// </summary>
	private static string getGuessAndCheckingSendingVar(int entryidx)
	{
		return "var.gnc.sending." + entryidx;
	}

	/// <summary>
	/// gcset picks a window of five words from the working list. For example, gcset 2 covers
	/// indexes 5 to 9, cut short at the list's count.
	/// </summary>
	private void sendGuessAndCheck(int gcset)
	{
		BasicXml basicXml = Screenton<ScreenLearn>.Instance.getBasicXml();
		if (basicXml == null)
		{
			return;
		}
		ResultCourse resultCourse = GameData.getLearnInformation().getResultCourse();
		P03request p03request = ((resultCourse != null) ? new P03request(AppFunc.getVersionCode().ToString() ?? "", getUseridx(), resultCourse.getWpart(), resultCourse.getRestudy(), TagPlayer.getInstance().getVarInt(Conf1.getLPointVar()), gcset) : null);
		// With no result course, points are zeroed and nothing is sent.
		if (p03request == null)
		{
			TagPlayer.getInstance().setVar(Conf1.getLPointVar(), 0);
			return;
		}
		ResponseXml response;
		List<string> list = new List<string>();
		// When the working list is empty, every word of getBasicXml0 is reported as "9" and the
		// gcset window is ignored.
		if (basicXml.words.Count == 0)
		{
			BasicXml basicXml2 = Screenton<ScreenLearn>.Instance.getBasicXml0();
			for (int i = 0; i < basicXml2.words.Count; i++)
			{
				BasicWord basicWord = basicXml2.words[i];
				string guessAndCheckingSendingVar = getGuessAndCheckingSendingVar(basicWord.getEntryidx().Value);
				list.Add(guessAndCheckingSendingVar);
				string gc_learnVal = "9";
				if (gc_learnVal != null)
				{
					p03request.add(basicWord.getEntryidx().Value, gc_learnVal, 0, "N", 0);
				}
			}
		}
		else
		{
			for (int j = (gcset - 1) * 5; j < gcset * 5 && j < basicXml.words.Count; j++)
			{
				BasicWord basicWord2 = basicXml.words[j];
				string gc_learnVal = null;
				string guessAndCheckingSendingVar = getGuessAndCheckingSendingVar(basicWord2.getEntryidx().Value);
				// Words already marked as sending are skipped, so sending the same set again adds
				// no duplicate rows. A word with neither "pass" nor "notpass" is still marked but
				// adds no row.
				if (TagPlayer.getInstance().getVar(guessAndCheckingSendingVar) == null)
				{
					list.Add(guessAndCheckingSendingVar);
					string var = TagPlayer.getInstance().getVar(Conf1.getGuessingQuizPassVar(basicWord2.getEntry(), basicWord2.getEntryidx().Value));
					if (var != null && var.Equals("pass"))
					{
						gc_learnVal = "0";
					}
					else if (var != null && var.Equals("notpass"))
					{
						gc_learnVal = "9";
					}
					if (gc_learnVal != null)
					{
						p03request.add(basicWord2.getEntryidx().Value, gc_learnVal, 0, "N", 0);
					}
				}
			}
		}
		try
		{
			AppComm.getResponse(p03request, delegate(ResponseXml res)
			{
				response = res;
			});
			// The marks are written only after getResponse returns without throwing. If it throws,
			// those words stay unmarked and can be sent by a later call.
			foreach (string item in list)
			{
				TagPlayer.getInstance().setVar(item, "sending");
			}
		}
		catch (Exception ex)
		{
			print(ex.StackTrace);
		}
		TagPlayer.getInstance().setVar(Conf1.getLPointVar(), 0);
	}

	/// <summary>
	/// Each word's wrong count decides its row: 0 gives "0" with no wrong times, and above 0 gives
	/// "9" with the count as text. Any wrong word sets round 2 on the request. When the working
	/// list is empty, every getBasicXml0 word goes out as "E" with empty wrong times in round 1.
	/// </summary>
	private void sendBasicTest()
	{
		BasicXml basicXml = Screenton<ScreenLearn>.Instance.getBasicXml();
		if (basicXml == null)
		{
			return;
		}
		ResultCourse resultCourse = GameData.getLearnInformation().getResultCourse();
		P04request p04request = ((resultCourse != null) ? new P04request(AppFunc.getVersionCode().ToString() ?? "", getUseridx(), resultCourse.getWpart(), resultCourse.getRestudy(), TagPlayer.getInstance().getVarInt(Conf1.getLPointVar()), 1) : null);
		if (p04request == null)
		{
			TagPlayer.getInstance().setVar(Conf1.getLPointVar(), 0);
			return;
		}
		ResponseXml response;
		if (basicXml.words.Count == 0)
		{
			foreach (BasicWord word5 in Screenton<ScreenLearn>.Instance.getBasicXml0().words)
			{
				string pass = "E";
				string wrongtimes = "";
				p04request.setRound(1);
				p04request.add(word5.getEntryidx().Value, pass, 0, wrongtimes, 0);
			}
		}
		else
		{
			foreach (BasicWord word6 in basicXml.words)
			{
				string pass2 = null;
				string wrongtimes2 = null;
				int varInt = TagPlayer.getInstance().getVarInt(Conf1.getBasicTestWrongCntVar(word6.getEntry(), word6.getEntryidx().Value));
				if (varInt == 0)
				{
					pass2 = "0";
				}
				else
				{
					pass2 = "9";
					wrongtimes2 = varInt.ToString() ?? "";
					p04request.setRound(2);
				}
				p04request.add(word6.getEntryidx().Value, pass2, 0, wrongtimes2, 0);
			}
		}
		try
		{
			AppComm.getResponse(p04request, delegate(ResponseXml res)
			{
				response = res;
			});
		}
		catch (Exception ex)
		{
			print(ex.StackTrace);
		}
		TagPlayer.getInstance().setVar(Conf1.getLPointVar(), 0);
	}

	/// <summary>
	/// Unlike the other senders, this one returns without sending or zeroing points when there is
	/// no member index, no last course, no actual tests or no deeper XML. Wrong counts are capped
	/// at 3, so 5 becomes 3. co counts words with no wrong answers and reco counts the rest; for
	/// example, 10 words with 2 wrong give co 8 and reco 2.
	/// </summary>
	private void sendActualTest()
	{
		ResponseXml response;
		int? useridx = getUseridx();
		if (!useridx.HasValue || GameData.lastResultMyCourse == null || GameData.lastResultMyCourse.getActualTestCount() <= 0)
		{
			return;
		}
		DeeperXml deeperXml = Screenton<ScreenLearn>.Instance.getDeeperXml();
		if (deeperXml == null)
		{
			return;
		}
		int co = 0;
		int reco = 0;
		P08request p08request = new P08request(AppFunc.getVersionCode().ToString() ?? "", useridx.Value, 10001, "N", TagPlayer.getInstance().getVarInt(Conf1.getLPointVar()), 0, 0);
		foreach (ActualWord actualWord in deeperXml.actualWord_List)
		{
			int varInt = TagPlayer.getInstance().getVarInt(Conf1.getActualTestWrongCntVar(actualWord.getEntry(), actualWord.getEntryidx().Value));
			string var = TagPlayer.getInstance().getVar(Conf1.getActualTestTypeVar(actualWord.getEntry(), actualWord.getEntryidx().Value));
			p08request.add(actualWord.getEntryidx().Value, var, Math.Min(varInt, 3));
			if (varInt == 0)
			{
				co++;
			}
			else
			{
				reco++;
			}
		}
		p08request.setCo(co);
		p08request.setReco(reco);
		try
		{
			AppComm.getResponse(p08request, delegate(ResponseXml res)
			{
				response = res;
			});
		}
		catch (Exception ex)
		{
			print(ex.StackTrace);
		}
		TagPlayer.getInstance().setVar(Conf1.getLPointVar(), 0);
	}
}
