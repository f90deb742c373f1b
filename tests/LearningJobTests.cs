using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The word-part lesson, through the player as a user drives it: the part's status picks where
// the lesson starts, the precheck's results go out as P02 and the lesson is made again without the known
// words, back leaves it, and the part list then shows the server's progress; an unknown status gives the error
// page, whose OK goes back to the parts.
public class LearningJobTests
{
	// The tap on the object that shows this line (a label, an image) once it shows: the app names some
	// objects after a file, so it is taken as the N-th active object of its name.
	static void Tap(App.Session player, string shown)
	{
		string dump = player.Until(d => d.Split('\n').Any(l => l.Trim() == shown), "with " + shown);
		string[] lines = dump.Substring(dump.LastIndexOf("\nCanvas\n", StringComparison.Ordinal) + 1).Split('\n');
		int at = Array.FindIndex(lines, l => l.Trim() == shown);
		int owner = at - 1;
		while (Indent(lines[owner]) >= Indent(lines[at])) owner--;
		string name = NameOf(lines[owner]);
		int n = lines.Take(owner).Count(l => NameOf(l) == name);
		player.Send("tap " + name + "[" + n + "]");
	}

	static int Indent(string line)
	{
		return line.Length - line.TrimStart(' ').Length;
	}

	static string NameOf(string line)
	{
		string name = line.Trim();
		foreach (string end in new[] { " [", " <", " \"" })
		{
			int cut = name.IndexOf(end, StringComparison.Ordinal);
			if (cut >= 0) name = name.Substring(0, cut);
		}
		return name;
	}

	static void TapRow(App.Session player, string title)
	{
		Tap(player, "Title \"" + title + "\"");
	}

	[Fact]
	public void WordPartLessonStartsFromItsStatusReportsThePrecheckAndBackShowsTheProgress()
	{
		using (var app = new App("SERVER_DEVICE_LOGIN", "device01"))
		using (var player = app.Home("Fruit Market"))
		{
			player.Send("press ScreenMain.PushButton Book0");
			// Day 1 is at P: its precheck asks for the known words, then quizzes each one picked.
			TapRow(player, "Day 1 - 3 words");
			player.Shows("Label \"아는 단어를 모두 선택하세요\"");
			Tap(player, "Label \"banana\"");
			Tap(player, "Image <nextbutton>");
			Tap(player, "Label \"바나나\"");
			// P02 sent, the lesson goes on at guess and check with the two words not yet known.
			player.Shows("Label \"Set 1\"");
			string set = player.Shows("Label \"grape\"");
			Assert.DoesNotContain("Label \"banana\"", set);
			player.Send("key back");
			string[] parts = player.Shows("Percent \"33%완료\"").Split('\n');
			Assert.Equal("Percent \"33%완료\"", parts[Array.FindIndex(parts, l => l.Trim() == "Title \"Day 1 - 3 words\"") + 1].Trim());
			Assert.DoesNotContain(parts, l => l.Trim() == "ScreenLearn");

			TapRow(player, "Day 7 - 1 words");
			player.Shows("Label \"시스템에러\"");
			Tap(player, "Image <okbutton>");
			Assert.DoesNotContain("ScreenLearn", player.Shows("Title \"Day 7 - 1 words\""));

			// A lesson opened while the server is away shows its background, not the lesson left before.
			app.StopServer();
			TapRow(player, "Day 1 - 3 words");
			string away = player.Shows("YesButtonText \"재시도\"");
			Assert.Contains(away.Split('\n'), line => line == "    bg");
		}
	}
}

// The rules the lesson rests on, in-process against the replacement server: the status each starting point
// comes from, the answers and points of a basic test with what P04 then tells the server, etymology, study check.
public class LearningLessonRulesTests : IDisposable
{
	readonly App app;

	public LearningLessonRulesTests()
	{
		app = new App("SERVER_DEVICE_LOGIN", "device01");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(app.DataDir, "in-process"));
		Environment.SetEnvironmentVariable("UNITY_HTTP_BASE", app.Base);
		Environment.SetEnvironmentVariable("UNITY_RESOURCES", App.ResourcesDir);
		EngineLoop.Reset();
		PlayerScene.Build();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("UNITY_HTTP_BASE", null);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		app.Dispose();
	}

	static string Run(params string[] lines)
	{
		var output = new StringWriter();
		foreach (string line in lines) PlayerCommands.Run(line, output);
		return output.ToString();
	}

	static void Until(Func<bool> done, string what)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > 30) throw new Xunit.Sdk.XunitException("no " + what + "; page " + Page());
			Run("wait 0.05");
		}
	}

	static string Page()
	{
		return TagPlayer.getInstance() == null ? null : TagPlayer.getInstance().getCurrentPageName()?.TrimEnd(']');
	}

	// Home (as the device's user, whose book is Fruit Market), its part list, and the row with that title.
	static void OpenPart(string title)
	{
		Home("Fruit Market");
		Run("press ScreenMain.PushButton Book0");
		TapRow(title);
	}

	// Home with its book, once the refresh after the first load is answered.
	static void Home(string book)
	{
		Until(() => Run("dump").Contains("Title \"" + book + "\""), "home");
		Run("wait 0.3");
		Until(() => Run("dump").Contains("Title \"" + book + "\""), "home");
	}

	static void TapRow(string title)
	{
		Until(() => Run("dump").Contains("Title \"" + title), "the part list");
		string[] lines = Run("dump").Split('\n');
		int row = lines.TakeWhile(l => !l.Contains("Title \"" + title)).Count(l => l.Trim().StartsWith("ListMenuItemObj(Clone)"));
		Run("tap ListMenuItemObj(Clone)[" + (row - 1) + "]");
	}

	// A click on the first active image of the page whose click goes to a page the test accepts.
	static void Click(Func<string, bool> target)
	{
		GameObject hit = null;
		Until(() => (hit = TagPlayer.getInstance().getCurrentPageObject().getList().Where(o => o != null && o.gameObject.activeInHierarchy
			&& o.getTag() is TagImage && ((TagImage)o.getTag()).getClickPage() != null && target(((TagImage)o.getTag()).getClickPage().getPageid()))
			.Select(o => o.gameObject).FirstOrDefault()) != null, "button on " + Page());
		Assert.True(UIInput.Click(hit));
	}

	static string Var(string name)
	{
		return TagPlayer.getInstance().getVar(name);
	}

	static List<string> Pages(BasicXml xml, string status)
	{
		TagWriterOptions options = TagWriterOptions.makeInstance(FlashGrade.ELEMENTARY, status);
		return new DorlebexReader().load(new BasicTagWriter(xml).toGen(options)).getPageList().Select(p => p.getName().TrimEnd(']')).ToList();
	}

	[Fact]
	public void StatusPicksWhereTheLessonStarts()
	{
		Assert.Same(TagWriterOptions.FROM_PRECHECK, TagWriterOptions.makeInstance(FlashGrade.ELEMENTARY, null));
		Assert.Equal(2, TagWriterOptions.makeInstance(FlashGrade.ELEMENTARY, "G2").getSetnum());
		Assert.Same(TagWriterOptions.ERROR, TagWriterOptions.makeInstance(FlashGrade.ELEMENTARY, "g2"));

		// Day 3 (six words, two sets) is at G2 on the server: the lesson goes to the second set.
		Run("wait 0.6", "tap buttonNext");
		OpenPart("Day 3 - 6 words");
		Until(() => Page() == "guess_and_check.set2", "the second set");
		BasicXml xml = Screenton<ScreenLearn>.Instance.getBasicXml();

		List<string> p = Pages(xml, "P");
		Assert.Equal(new[] { "basic", "precheck_begin", "precheck_contents" }, p.Take(3));
		Assert.Contains("guess_and_check.set1", p);
		List<string> g1 = Pages(xml, "G1");
		Assert.DoesNotContain("precheck_contents", g1);
		Assert.Contains("guess_and_check.set1", g1);
		List<string> g2 = Pages(xml, "G2");
		Assert.DoesNotContain("guess_and_check.set1", g2);
		Assert.Contains("guess_and_check.set2", g2);
		List<string> g3 = Pages(xml, "G3");
		Assert.DoesNotContain("guess_and_check.set2", g3);
		Assert.Contains("guess&check_end", g3);
		Assert.Contains("basictest.R1.(peach)", g3);
		Assert.Equal(new[] { "basic", "basictest_begin*", "basictest.R1.(peach)" }, Pages(xml, "B").Take(3));
		Assert.Equal("studycheck_contents", Pages(xml, "SC")[0]);
		Assert.Equal(new[] { "close*" }, Pages(xml, "g2"));
	}

	[Fact]
	public void BasicTestAnswersSetTheirVariablesAndPointsAndP04CarriesThePoints()
	{
		Run("wait 0.6", "tap buttonNext");
		// Day 5 (lime, fig) is at B: straight to the basic test.
		OpenPart("Day 5 - 2 words");
		Until(() => Page() == "basictest.R1.(lime)", "the first quiz");
		Click(page => page.EndsWith(".correct"));
		Until(() => Page() == "basictest.R1.(fig)", "the second quiz");
		Assert.Equal("30", Var(Conf1.getLPointVar()));
		Assert.Null(Var(Conf1.getBasicTestWrongCntVar("lime", 213)));

		Click(page => page.Contains(".incorrect"));
		Until(() => Page() == "restudy.(fig)", "the restudy of the wrong word");
		Assert.Equal("1", Var(Conf1.getBasicTestWrongCntVar("fig", 214)));
		Assert.Equal("30", Var(Conf1.getLPointVar()));
		Click(page => true);
		// Round 2 asks only the word still wrong; a right answer there is worth 10.
		Until(() => Page() == "basictest.R2.(fig)", "round 2");
		Click(page => page.EndsWith(".correct"));
		Until(() => Page() == "basictest.end*", "the my-voca page");
		Assert.Equal("40", Var(Conf1.getLPointVar()));

		// The my-voca page's W02 leaves the points to the end page's P04, which sends and clears them.
		Click(page => page == "myvoca_end");
		Until(() => Page() == "basictest.end" && Var(Conf1.getLPointVar()) == "0", "the end page");
		Click(page => page == "$back");
		// Back at the parts, refreshed: the part is done.
		Until(() => Run("dump").Contains("Title \"Day 5 - 2 words\"\n          Finished"), "the part done");
		TapRow("Day 5 - 2 words");
		Until(() => Page() == "basictest.R1.(lime)", "the lesson again");
		Assert.Equal(40, Screenton<ScreenLearn>.Instance.getBasicXml().studyStatus.achievementPoint);
	}

	[Fact]
	public void EtymologyPagesAfterTheFirstShowTheWordsTitle()
	{
		// Animal Friends (free, found by a search), Day 1 with telephone's etymology.
		Run("wait 0.6", "tap buttonNext");
		Home("Fruit Market");
		Run("press ScreenMain.PushButton Btn_search", "press ScreenMain.OnSearchBook true", "type searchKwd animal", "press ScreenMain.PushButton Btn_magnify");
		Until(() => Run("dump").Contains("Title \"Animal\\nFriends\""), "the book found");
		Run("press ScreenMain.PushButton PopupMainMenu/pageCtrl/Viewport/Content/ContentItem/Book0");
		TapRow("Day 1 - 6 words");
		Until(() => Page() == "basic", "the lesson");
		foreach (string name in new[] { "first", "meaning.0", "image.0", "meaning.0" })
		{
			string page = "etymology.(telephone)." + name;
			TagPlayer.getInstance().moveTo(new NextPageInfo(page, true));
			Until(() => Page() == page, page);
		}
		// The title laid out on the first page stands before the first text of each later one, once also on a
		// page shown again.
		TagPageObject shown = TagPlayer.getInstance().getCurrentPageObject();
		Assert.DoesNotContain(null, shown.getPage().getList());
		List<Tag> tags = shown.getList().Select(o => o.getTag()).ToList();
		Assert.Equal("telephone", ((TagText)tags.First(tag => tag is TagText)).getText());
		Assert.Single(tags, tag => tag is TagText && ((TagText)tag).getText() == "telephone");
	}

	[Fact]
	public void StudyCheckStartsOnlyWithAWordPicked()
	{
		Run("wait 0.6", "tap buttonNext");
		// Day 6 is at SC: the study check lists the part's words to pick.
		OpenPart("Day 6 - 2 words");
		Until(() => Page() == Conf1.getStudycheckPageName(), "the study check");
		Until(() => Run("dump").Contains("sys_images/startbutton.png [Button]"), "the start button");
		Run("tap sys_images/startbutton.png", "wait 0.1");
		Assert.Contains("Content \"학습할 단어를 선택해 주세요.\"", Run("dump"));
		Assert.Equal(Conf1.getStudycheckPageName(), Page());

		Run("tap TagImageObject(Clone)[3]", "tap sys_images/startbutton.png");
		Until(() => Page() != Conf1.getStudycheckPageName(), "the lesson of the word picked");
	}
}

// The rules of the lesson script, in-process without a server: how the reader makes pages of a written
// script, how the player moves between them, and the pages of a one-sentence riddle.
public class LearningScriptTests : IDisposable
{
	public LearningScriptTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "learning-test-" + Guid.NewGuid().ToString("N")));
		Environment.SetEnvironmentVariable("UNITY_HTTP_BASE", "http://127.0.0.1:9");
		Environment.SetEnvironmentVariable("UNITY_RESOURCES", App.ResourcesDir);
		EngineLoop.Reset();
		PlayerScene.Build();
		Screenton<ScreenLearn>.Instance.PreLoad = false;
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("UNITY_HTTP_BASE", null);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
	}

	const string Header = DorlebexReader.HEADER + "\n";

	[Fact]
	public void ReaderNamesPagesWithTheirClosingBracketAndKeepsEachTagOnItsPage()
	{
		TagDorlebex script = new DorlebexReader().load("# before the header\n" + Header + "[first]\nTEXT=one\nIMAGE=sys_images/nextbutton.png\n"
			+ "\tCLICK_PAGE=third\n\n[second]\nSOUND=sys_audios/effect_click.mp3\n[third]\nTEXT=three\n");

		Assert.Equal(new[] { "first]", "second]", "third]" }, script.getPageList().Select(p => p.getName()));
		// Read before the page ahead of it, the last page still holds only its own tag.
		Assert.Equal(new[] { "TagText" }, script.getPage("third").getList().Select(t => t.GetType().Name));
		TagImage button = (TagImage)script.getPage("first").getList()[1];
		Assert.NotNull(script.getPage(button.getClickPage().getPageid()));
		Assert.Same(script.getPage("third"), script.getPage("third]"));

		// A reader used again gives only the new script's pages.
		DorlebexReader reader = new DorlebexReader();
		reader.load(Header + "[first]\nTEXT=one\n");
		Assert.Equal(new[] { "again]" }, reader.load(Header + "[again]\nTEXT=two\n").getPageList().Select(p => p.getName()));

		Assert.Throws<IOException>(() => new DorlebexReader().load("[first]\nTEXT=one\n"));
		Assert.Throws<IOException>(() => new DorlebexReader().load(Header + "[first]\n" + Header));
	}

	[Fact]
	public void PlayerFollowsAutoPassPagesStopsALoopAndShowsAnErrorForAMissingPage()
	{
		TagPlayer player = TagPlayer.makeInstance("test", "test", new DorlebexReader().load(Header
			+ "[start]\nCONFIG\n\tAUTO_PASS_PAGE=middle|x<>1\nTEXT=start\n[middle]\nCONFIG\n\tAUTO_PASS_PAGE=start|x<>1\nTEXT=middle\n"));
		// Each page passes on while x is not 1, so the chain comes back to itself.
		Assert.Equal("_SYSTEM_ERROR_", player.getCurrentPageName());
		Assert.Equal("401", player.getVar(TagPlayer.VAR_ERROR_NUM));

		player.setVar("x", "1");
		player.moveTo(new NextPageInfo("middle", true));
		Assert.Equal("middle]", player.getCurrentPageName());
		player.setVar("x", "+2");
		Assert.Equal(3, player.getVarInt("x"));

		player.moveTo(new NextPageInfo("nowhere", true));
		Assert.Equal("nowhere", player.getCurrentPageName());
		Assert.Contains("Label \"Not Found Page [nowhere]\"", Dump());
	}

	static string Dump()
	{
		var output = new StringWriter();
		PlayerCommands.Run("dump", output);
		return output.ToString();
	}

	[Fact]
	public void RiddleOfOneSentenceHasOnePlayPageWithTheAnswerButton()
	{
		BasicXml xml = new BasicXml("<XmlResponse><ServiceError><code>0</code></ServiceError><Basic><Words><word studyType=\"2\"><entryInfos>"
			+ "<ENT_idx>1</ENT_idx><ENT_text>owl</ENT_text><ENT_meaning>부엉이</ENT_meaning></entryInfos><whoami><sentences><sentence SNT_type=\"1\">"
			+ "<SNT_idx>11</SNT_idx><SNT_text>I hoot at night.</SNT_text><SNT_meaning>나는 밤에 울어요.</SNT_meaning><SNT_sounds><SNT_sound>"
			+ "<SNT_sound_idx>1</SNT_sound_idx><SNT_sound_url>/CONTENTS/sound/1_who1.mp3</SNT_sound_url></SNT_sound></SNT_sounds></sentence>"
			+ "</sentences></whoami></word></Words></Basic></XmlResponse>");
		string pages = new WhatamiContentsGenerator(TagWriterOptions.FROM_PRECHECK, xml.words[0]).toGen();

		TagDorlebex script = new DorlebexReader().load(Header + pages);
		Assert.Equal(new[] { "whatami.(owl).0]", "whatami.(owl).his.0]" }, script.getPageList().Select(p => p.getName()));
		Assert.Contains(script.getPage("whatami.(owl).0").getList(), t => t is TagImage && ((TagImage)t).getClickPage() != null
			&& ((TagImage)t).getClickPage().getPageid() == "$PAGEID_NEXT_SYMBOL$");
	}
}
