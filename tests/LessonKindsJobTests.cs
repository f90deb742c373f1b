using System;
using System.Linq;
using Xunit;

// The kinds of lesson besides the word part, through the player as a user drives it: a
// test course's script, the library's course, INI and demo items, shadowing with recording, the talk set and
// a lesson's video. The player is asked for a dump until it shows what a step waits for.
public class LessonKindsJobTests
{

	// Which of the active objects named name (from 0, in dump order) the first line holding text is in.
	static int Nth(string dump, string name, string text)
	{
		int n = -1;
		foreach (string line in dump.Split('\n'))
		{
			string trimmed = line.Trim();
			if (trimmed == name || trimmed.StartsWith(name + " ")) n++;
			if (line.Contains(text)) return n;
		}
		throw new Xunit.Sdk.XunitException("no " + text + " in:\n" + dump);
	}

	// A book's part list, and the tap on its row with that title.
	static void OpenRow(App.Session player, string book, string row)
	{
		player.Send("press ScreenMain.PushButton " + book);
		string parts = player.Shows("Title \"" + row);
		player.Send("tap ListMenuItemObj(Clone)[" + Nth(parts, "ListMenuItemObj(Clone)", "Title \"" + row) + "]");
	}

	// The library's "Lessons" category, and the press on its item (course Book0, INI Book1, demo Book2) once
	// its cover shows.
	static void OpenLessonItem(App.Session player, string item, string cover)
	{
		player.Send("press ScreenMain.PushButton Btn_menu");
		player.Shows("602170 <lessons>");
		player.Send("press ScreenMain.OnDynamicMenu 602170");
		player.Shows("CoverImageObject <" + cover + ">");
		player.Send("press ScreenMain.PushButton PopupMainMenu/pageCtrl/Viewport/Content/ContentItem/" + item);
	}

	[Fact]
	public void TestCoursePlaysItsScriptFromTheServerAndEndsBackAtTheParts()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			OpenRow(player, "Book0", "Test Course");
			player.Shows("Label \"Listen and read three animal words.\"");
			player.Send("tap TagImageObject(Clone)[1]");
			Assert.Contains("Image <bird>", player.Shows("Label \"새\""));
			player.Send("tap TagImageObject(Clone)[2]");
			player.Shows("Label \"개구리\"");
			player.Send("tap TagImageObject(Clone)[2]");
			player.Shows("Label \"오리\"");
			player.Send("tap TagImageObject(Clone)[2]");
			player.Shows("Label \"학습이 모두 종료되었습니다.\"");
			player.Send("tap TagImageObject(Clone)");
			Assert.DoesNotContain("ScreenLearn", player.Shows("Title \"Test Course - 3 words\""));
		}
	}

	[Fact]
	public void CourseItemOpensTheFirstPartOfTheBookLastOpened()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.PushButton Book1");
			player.Shows("Title \"Day 1 - 2 words\"");
			player.Send("key back");
			player.Hides("Title \"Day 1 - 2 words\"");
			OpenLessonItem(player, "Book0", "course");
			// Colors' Day 1 (status P) starts at its precheck.
			string precheck = player.Shows("Label \"아는 단어를 모두 선택하세요\"");
			Assert.Contains("Label \"red\"", precheck);
			Assert.Contains("Label \"blue\"", precheck);
		}
	}

	[Fact]
	public void IniItemPlaysTheScriptDownloadedFromItsAddress()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			OpenLessonItem(player, "Book1", "ini");
			player.Shows("Label \"Fruit Script\"");
			player.Send("tap TagImageObject(Clone)[1]");
			Assert.Contains("Image <grape>", player.Shows("Label \"포도\""));
			player.Send("tap TagImageObject(Clone)[2]");
			Assert.Contains("CoverImageObject <ini>", player.Hides("ScreenLearn"));
		}
	}

	[Fact]
	public void DemoItemPlaysTheLessonFileFromResources()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			OpenLessonItem(player, "Book2", "demo");
			string precheck = player.Shows("Label \"아는 단어를 모두 선택하세요\"");
			Assert.Contains("Label \"star\"", precheck);
			Assert.Contains("Label \"moon\"", precheck);
		}
	}

	[Fact]
	public void ShadowingListensShadowsRecordsAndPlaysBackTheRecording()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			OpenRow(player, "Book0", "Shadowing: Animals");
			// The buttons of the recorder (the frames of tongtrans/recording4: motion 0 listen, 4 shadowing, 1
			// record, 2 play; frame 0 enabled, 1-2 busy, 3 disabled): only listen is open at first.
			string first = player.Until(d => d.Contains("<recording4_1_3>") && d.Contains("Label \"The cat sleeps on the sofa.\""), "with the recorder");
			Assert.Contains("<recording4_0_0>", first);
			Assert.Contains("<recording4_4_3>", first);
			player.Send("tap TagImageObject(Clone)[" + Nth(first, "TagImageObject(Clone)", "recording4_0_") + "]");
			// Once the model sentence has played, shadowing opens.
			string listened = player.Shows("<recording4_4_0>");
			player.Send("tap TagImageObject(Clone)[" + Nth(listened, "TagImageObject(Clone)", "recording4_4_") + "]");
			// Three rounds of listen and "say it after me", then recording opens.
			player.Shows("Label \"따라서 말해보세요.\"");
			string shadowed = player.Shows("<recording4_1_0>");
			player.Send("tap TagImageObject(Clone)[" + Nth(shadowed, "TagImageObject(Clone)", "recording4_1_") + "]");
			string recording = player.Until(d => d.Contains("<recording4_1_1>") || d.Contains("<recording4_1_2>"), "recording");
			Assert.Contains("<recording4_2_3>", recording);
			player.Send("wait 0.5\ntap TagImageObject(Clone)[" + Nth(recording, "TagImageObject(Clone)", "recording4_1_") + "]");
			string recorded = player.Shows("<recording4_2_0>");
			player.Send("tap TagImageObject(Clone)[" + Nth(recorded, "TagImageObject(Clone)", "recording4_2_") + "]");
			player.Until(d => d.Contains("<recording4_2_1>") || d.Contains("<recording4_2_2>"), "playing back");
			// The playback lasts as long as the recording, then play is open again.
			string open = player.Shows("<recording4_2_0>");
			// A playback stopped early leaves no timer behind to reopen play during the next recording.
			player.Send("tap TagImageObject(Clone)[" + Nth(open, "TagImageObject(Clone)", "recording4_1_") + "]\nwait 2");
			string second = player.Until(d => d.Contains("<recording4_1_1>") || d.Contains("<recording4_1_2>"), "recording again");
			player.Send("tap TagImageObject(Clone)[" + Nth(second, "TagImageObject(Clone)", "recording4_1_") + "]");
			string take = player.Shows("<recording4_2_0>");
			player.Send("tap TagImageObject(Clone)[" + Nth(take, "TagImageObject(Clone)", "recording4_2_") + "]");
			string replay = player.Until(d => d.Contains("<recording4_2_1>") || d.Contains("<recording4_2_2>"), "playing back again");
			player.Send("tap TagImageObject(Clone)[" + Nth(replay, "TagImageObject(Clone)", "recording4_2_") + "]");
			string stopped = player.Shows("<recording4_1_0>");
			player.Send("tap TagImageObject(Clone)[" + Nth(stopped, "TagImageObject(Clone)", "recording4_1_") + "]\nwait 2.5");
			Assert.Contains("<recording4_2_3>", player.Until(d => d.Contains("<recording4_1_1>") || d.Contains("<recording4_1_2>"), "still recording"));

			// Moving on lets the page's recorder go: one stands on the next sentence.
			player.Send("tap tongtrans/nextbutton.png");
			string next = player.Until(d => d.Contains("Label \"The dog runs in the park.\"") && d.Contains("AudioRecorder(Clone)"), "the next recorder");
			Assert.Single(next.Split('\n'), line => line.Trim() == "AudioRecorder(Clone)");
		}
	}

	[Fact]
	public void TalkSetShowsTheDialogueLineByLineAndEndsOnItsClosePage()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			OpenRow(player, "Book0", "Talk: At the Zoo");
			Assert.Contains("Image <8004_title>", player.Shows("tongtrans/arrows_right.png [Button]"));
			player.Send("wait 0.6\ntap tongtrans/arrows_right.png");
			player.Shows("Label \"At the Zoo\"");
			player.Send("wait 0.6\ntap tongtrans/arrows_right.png");
			string first = player.Until(d => d.Contains("Label \"Look at the lion!\"") && d.Contains("arrows_right.png [Button]"), "with the first line");
			Assert.Contains("Image <talk12L>", first);
			player.Send("wait 0.6\ntap tongtrans/arrows_right.png");
			string second = player.Until(d => d.Contains("Label \"Wow, it is so big.\"") && d.Contains("arrows_right.png [Button]"), "with the second line");
			Assert.Contains("Image <talk12R>", second);
			player.Send("wait 0.6\ntap tongtrans/arrows_right.png");
			// The third speaker's bubble is the second left one.
			string last = player.Shows("tongtrans/finishbutton.png [Button]");
			Assert.Contains("Label \"Let's see the monkeys next.\"", last);
			Assert.Contains("Image <talk13L2>", last);
			Assert.Contains("tongtrans/retrybutton.png [Button]", last);
			player.Send("wait 0.6\ntap tongtrans/finishbutton.png");
			player.Shows("Label \"대화학습법2\"");
			player.Send("tap TagImageObject(Clone)");
			Assert.DoesNotContain("ScreenLearn", player.Shows("Title \"Talk: At the Zoo\""));
		}
	}

	[Fact]
	public void LessonVideoEndsOnTheNextPageAndBackOrATapStopsIt()
	{
		using (var app = new App("SERVER_DEVICE_LOGIN", "device01"))
		{
			app.Env["UNITY_VIDEO_SECONDS"] = "2";
			using (var player = app.Home("Fruit Market"))
			{
				// Fruit Market's Day 2 starts at guess and check (G1) with a word learnt from a situation video; the
				// first lesson of the run shows its back button.
				OpenRow(player, "Book0", "Day 2");
				string first = player.Shows("sys_images/nextbutton.png [Button]");
				Assert.Contains("Label \"market\"", first);
				Assert.Contains("\n  BackButton\n", first);
				player.Send("tap sys_images/nextbutton.png");
				string playing = player.Shows("VideoTexture");
				Assert.DoesNotContain("BackButton", playing);
				// At its end the video gives way to the page after it, with the replay button.
				string ended = player.Until(d => d.Contains("sys_images/replaybutton.png [Button]") && !d.Contains("VideoTexture"), "after the video");
				Assert.Contains("BackButton", ended);

				player.Send("tap sys_images/replaybutton.png");
				player.Shows("VideoTexture");
				player.Send("key back");
				// Back stops the video and stays in the lesson.
				Assert.Contains("Image <204_sit>", player.Hides("VideoTexture"));

				player.Send("tap /CONTENTS/movie/204.mp4");
				player.Shows("VideoTexture");
				player.Send("press VideoManager.OnTouch");
				Assert.Contains("BackButton", player.Hides("VideoTexture"));
			}
		}
	}

	// The rules the lessons above rest on.

	[Fact]
	public void AnIndexStartingWithNineIsATestCourse()
	{
		Assert.True(AppComm.isTestCourse(9000101));
		Assert.True(AppComm.isTestCourse(9));
		Assert.False(AppComm.isTestCourse(30001));
		Assert.False(AppComm.isTestCourse(1900));
		Assert.False(AppComm.isTestCourse(null));
	}

	static string Menu(params string[] items)
	{
		return "<menu><title>Lesson</title><bgitem><name>bg</name><image>/CONTENTS/image/bg.png</image></bgitem>" + string.Concat(items) + "</menu>";
	}

	static string Item(string title, string image, string subtype = null)
	{
		return "<menuitem><type>noaction</type><key>1</key><title>" + title + "</title><image>" + image + "</image><audio>/CONTENTS/sound/a.mp3</audio>"
			+ (subtype == null ? "" : "<subtype>" + subtype + "</subtype>") + "</menuitem>";
	}

	// A page of a written script: from its [name] line to the next page.
	static string Page(string script, string name)
	{
		int at = script.IndexOf("\n[" + name + "]");
		Assert.True(at >= 0, "no page " + name);
		int end = script.IndexOf("\n[", at + 1);
		return end < 0 ? script.Substring(at) : script.Substring(at, end - at);
	}

	[Fact]
	public void ShadowingPagesRepeatListenAndRecordThriceThenCloseWithTheirVariables()
	{
		string script = new MenuTagWriter(Menu(Item("The cat sleeps.", "/CONTENTS/image/a.png"), Item("The dog runs.", "/CONTENTS/image/b.png")), true)
			.toGen(MenuTagWriterOptions.SHADOWING2.withMaxShadowingCnt(3));
		TagDorlebex lesson = new DorlebexReader().load(script);
		var names = lesson.getPageList().Select(page => page.getName()).ToList();
		string[] steps = { "first", "main_start", "main_listen_1", "main_record_1", "main_listen_2", "main_record_2", "main_listen_3", "main_record_3", "main_end", "final" };
		Assert.Equal(steps.Select(step => "shadowing2.0." + step).Concat(steps.Select(step => "shadowing2.1.LAST." + step)).Concat(new[] { "close*" }).Select(name => name + "]"), names);

		// Recording is unlocked at the end of a sentence's rounds; the first page of the first starts the recorder.
		Assert.Contains("SETVAR=SHADOWING_INIT|true", Page(script, "shadowing2.0.first"));
		Assert.DoesNotContain("SHADOWING_INIT", Page(script, "shadowing2.1.LAST.first"));
		Assert.Contains("SETVAR=SHADOWING_DONE|true", Page(script, "shadowing2.1.LAST.main_end"));
		// A round waits for the learner as long as the sentence asks: 1200 ms and 100 ms a letter.
		Assert.Contains("AUTO_NEXT_PAGE=shadowing2.0.main_listen_2|2700", Page(script, "shadowing2.0.main_record_1"));
		Assert.Contains("AUTO_NEXT_PAGE=shadowing2.1.LAST.main_end|2500", Page(script, "shadowing2.1.LAST.main_record_3"));
		// Next goes to the following sentence, and from the last one to the close page, which goes back.
		Assert.Contains("CLICK_PAGE=shadowing2.1.LAST.first", Page(script, "shadowing2.0.first"));
		Assert.Contains("CLICK_PAGE=close*", Page(script, "shadowing2.1.LAST.first"));
		Assert.Contains("CLICK_PAGE=$back", Page(script, "close*"));
	}

	[Fact]
	public void TheArtTheShadowingAndTalkPagesNameShipsInResources()
	{
		Environment.SetEnvironmentVariable("UNITY_RESOURCES", App.ResourcesDir);
		UnityEngine.EngineLoop.Reset();
		string shadowing = new MenuTagWriter(Menu(Item("The cat sleeps.", "/CONTENTS/image/a.png"), Item("The dog runs.", "/CONTENTS/image/b.png")), true)
			.toGen(MenuTagWriterOptions.SHADOWING2.withMaxShadowingCnt(3));
		// Four speakers take the four bubble kinds (left, right, second left, second right); the lines
		// take every length of one line, and two and three lines.
		string talk = new MenuTagWriter(Menu(Item("Chapter", "/CONTENTS/image/t.png", "titlebar"),
			Item("Hi.", "/CONTENTS/image/1.png", "speaking"), Item("Hello there, Sam.", "/CONTENTS/image/2.png", "listening"),
			Item("How are you doing today?", "/CONTENTS/image/3.png", "speaking"),
			Item("I am doing very well, thank you so much for asking.", "/CONTENTS/image/4.png", "listening"),
			Item("That is good to hear, because today we are going to the zoo to see the lions and the tigers and the bears.", "/CONTENTS/image/1.png", "speaking"),
			Item("Great, I really love the big cats there!", "/CONTENTS/image/2.png", "listening"), Item("Let us go.", "/CONTENTS/image/3.png", "speaking"), Item("Yes.", "/CONTENTS/image/4.png", "listening")), true)
			.toGen(MenuTagWriterOptions.TALKSET2);
		var art = (shadowing + talk).Split('\n').Where(line => line.StartsWith("IMAGE=") && !line.StartsWith("IMAGE=/CONTENTS"))
			.Select(line => line.Substring("IMAGE=".Length).Trim().TrimStart('/')).Distinct().ToList();
		foreach (string bubble in new[] { "talk11L", "talk12R", "talk13L2", "talk14R", "talk24R2", "talk34L", "talk11R2" })
			Assert.Contains(art, path => path.Contains(bubble));
		foreach (string path in art)
		{
			// A path names a Resources file, or with ".spr,N" motion N of a sheet of frames.
			string[] parts = path.Split(',');
			string file = parts[0].Substring(0, parts[0].LastIndexOf('.'));
			Assert.True(SpriteManager.Instance.LoadSprite(file) != null, "no " + file + " in Resources");
			if (parts[0].EndsWith(".spr"))
			{
				string frame = file.Substring(file.LastIndexOf('/') + 1) + "_" + (parts.Length > 1 ? parts[1] : "0") + "_3";
				Assert.Contains(UnityEngine.Resources.LoadAll<UnityEngine.Sprite>(file), sprite => sprite.name == frame);
			}
		}
	}
}
