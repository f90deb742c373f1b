using System;
using Xunit;

// The study-management jobs against the replacement server, logged in with the group login form:
// my study with its goals, the alarms on opening the profile, my records, the educator's learners, goals and
// records, and my parents/teachers. Each test gets a fresh server, so the data starts as people.json has it.
public class ManageJobTests
{
	// The search for a book in ScreenMain pushed in manage mode; a tap on the book found hands it to ScreenManage
	// and pops ScreenMain.
	static void PickBookFromSearch(App.Session player, string word, string title)
	{
		player.Send("press ScreenManage.OnAddBookSearch\nwait 0.3\npress ScreenMain.OnSearchBook true\ntype searchKwd " + word + "\npress ScreenMain.OnSearchInput");
		player.Shows("Title \"" + title + "\"");
		player.Send("press ScreenMain.PushButton PopupMainMenu/pageCtrl/Viewport/Content/ContentItem/Book0");
		Assert.Contains("Name \"" + title + "\"", player.Shows("BookList\n"));
	}

	[Fact]
	public void MyStudyShowsStatsAndGoalsAndSetsAGoal()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnManageStudy");
			string study = player.Shows("MyRecordInfo");
			Assert.Contains("Title \"나의 학습관리\"", study);
			Assert.Contains("Stat3 \"9 단어\"", study);
			Assert.Contains("MyUnfinRatio \"100%\"", study);

			// A book picked from the search and taken out again, then picked from the library (a category, a series,
			// the book); the date from the calendar; then the goal set (L01).
			player.Send("press ScreenManage.OnAddGoal");
			PickBookFromSearch(player, "Fruit", "Fruit Market");
			player.Send("tap 5002/Remove");
			Assert.DoesNotContain("Fruit Market", player.Shows("AddBooksTooltip"));
			player.Send("press ScreenManage.OnAddBookLibrary");
			player.Shows("602168 <readers>");
			player.Send("press ScreenMain.OnDynamicMenu 602168");
			player.Shows("Title \"Starter\\nReaders\"");
			player.Send("press ScreenMain.PushButton PopupMainMenu/pageCtrl/Viewport/Content/ContentItem/Book0");
			player.Shows("Title \"Fruit Market\"");
			player.Send("press ScreenMain.PushButton PopupMainMenu/pageCtrl/Viewport/Content/ContentItem/Book1");
			Assert.Contains("Name \"Fruit Market\"", player.Shows("BookList\n"));
			DateTime month = DateTime.Today.AddDays(14);
			DateTime day = new DateTime(month.Year, month.Month, DateTime.DaysInMonth(month.Year, month.Month));
			player.Send("tap BtnModifyDate\npress Calendar.PickDay " + day.Day + "\ntap BtnGoalAccept");
			string set = player.Shows("학습목표가 설정되었습니다.");
			Assert.Contains("GoalDateText \"" + day.ToString("yy. MM. dd (ddd)", new System.Globalization.CultureInfo("ko-KR")) + " 까지\"", set);

			player.Send("tap AcceptButton\nwait 0.5\ntap ToggleMyRecordByGoalByUnfinish");
			Assert.Contains("Name \"Fruit Market\"", player.Shows("Name \"Fruit Market\""));
			player.Send("key back");
			string home = player.Shows("Title \"Fruit Market\"");
			Assert.Contains("BatangMainMenu", home);
			Assert.DoesNotContain("ScreenManage", home);
		}
	}

	[Fact]
	public void MyStudyWithoutGoalsShowsEachRatioAsNoneOfThem()
	{
		using (var app = new App())
		using (var player = app.LogIn("student2", "pass5678", "서연"))
		{
			player.Send("press ScreenMain.OnManageStudy");
			string study = player.Shows("MyRecordInfo");
			Assert.Contains("MyUnfinRatio \"0%\"", study);
			Assert.Contains("MyFinishRatio \"0%\"", study);
		}
	}

	[Fact]
	public void AlarmsAreAnsweredWhenTheProfileOpens()
	{
		using (var app = new App())
		{
			using (var player = app.LogIn("student1", "pass1234", "민수"))
			{
				player.Send("press ScreenMain.OnOpenProfile");
				Assert.Contains("Content \"새 책이 추가되었습니다.\\n라이브러리에서 확인해 보세요.\"", player.Shows("AcceptButton"));
				player.Send("tap AcceptButton\nwait 0.5\npress ScreenMain.OnCloseProfile\npress ScreenMain.OnOpenProfile\nwait 1");
				Assert.DoesNotContain("AcceptButton", player.Shows("ProfilePopupObj"));
			}
			using (var player = app.LogIn("teacher1", "teach1234", "김선생"))
			{
				player.Send("press ScreenMain.OnOpenProfile");
				Assert.Contains("RejectButton <거절>", player.Shows("RejectButton"));
				player.Send("tap AcceptButton\ntype InputLearnerID 서연학생\nkey enter");
				Assert.Contains("YesNoContent \"서연 수강생 이 추가 되었습니다.\"", player.Shows("YesNoContent"));
				player.Send("tap BtnYes\npress ScreenMain.OnEducatorManage");
				Assert.Contains("Nick \"서연학생\"", player.Shows("Nick \"서연학생\""));
			}
		}
	}

	[Fact]
	public void MyRecordsByGoalByDayAndByMonth()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnManageStudy");
			player.Shows("MyRecordInfo");
			player.Send("tap ToggleMyRecordByDay");
			string byDay = player.Shows("MyRecByDayWordCount");
			Assert.Contains("MyRecByDayWordCount \"9단어\"", byDay);
			Assert.Contains("BookTitle\n                  Content \"Animal Friends\"", byDay.Replace("\r", ""));
			Assert.DoesNotContain("MyRecordInfo", byDay);

			player.Send("tap ToggleMyRecordByMonth");
			string byMonth = player.Shows("MyRecByMonPeriod");
			Assert.Contains("Content \"2024년 5월\"", byMonth);
			Assert.Contains("Content \"2024년 4월\"", byMonth);
			Assert.DoesNotContain("MyRecByDayWordCount", byMonth);
		}
	}

	[Fact]
	public void EducatorAddsModifiesAndRemovesLearners()
	{
		using (var app = new App())
		using (var player = app.LogIn("teacher1", "teach1234", "김선생"))
		{
			player.Send("press ScreenMain.OnEducatorManage");
			Assert.Contains("WaitingCount \"1\"", player.Shows("Nick \"민수\""));
			// A rename closed unconfirmed leaves nothing behind for the add.
			player.Send("tap 1001/Nick/Modify\npress Dialog2.OnModifyNick\nkey back");

			// Add a learner: the ID is looked up (A03), then the nick sent (A04 NEW); the learner waits.
			player.Send("press ScreenManage.OnPopupAddLearner\ntype InputLearnerID device01\nkey enter");
			player.Shows("InputLabel \"닉네임 :\"");
			player.Send("type InputLearnerID 태블릿\nkey enter");
			Assert.Contains("태블릿님이 학습자로 추가 되었습니다.", player.Shows("YesNoContent"));
			player.Send("tap BtnYes\ntap ToggleWaitingList");
			string waiting = player.Shows("Nick \"태블릿\"");
			Assert.Contains("WaitingCount \"2\"", waiting);
			Assert.Contains("Nick \"서연\"", waiting);

			// Remove the waiting one (A04 DEL) and rename the linked one (A04 MOD).
			player.Send("tap 1003/Nick/Delete\npress Dialog2.OnRemove\ntap AcceptButton");
			Assert.DoesNotContain("Nick \"서연\"", player.Shows("WaitingCount \"1\""));
			player.Send("tap ToggleLearnerList\ntap 1001/Nick/Modify\npress Dialog2.OnModifyNick\ntype InputLearnerID 민수군\nkey enter");
			player.Shows("Nick \"민수군\"");

			player.Send("tap 1001");
			Assert.Contains("Title \"민수군의 꺼내놓은 책\"", player.Shows("LearnerGoalPopup"));
		}
	}

	[Fact]
	public void EducatorSetsLearnerGoalsAndSeesTheirRecords()
	{
		using (var app = new App())
		using (var player = app.LogIn("teacher1", "teach1234", "김선생"))
		{
			// A goal for a checked learner (L01 for each learner and book), then seen in the learner's goals.
			player.Send("press ScreenMain.OnEducatorManage");
			player.Shows("Nick \"민수\"");
			player.Send("tap BtnLearnerGoal\ntap BtnAddStudents\ntap LearnerCheckList/Viewport/Content/ContentItem/0\npress ScreenManage.OnAddStudentsAccept");
			Assert.Contains("AddedStudents \"민수\"", player.Shows("AddedStudents \"민수\""));
			PickBookFromSearch(player, "Colors", "Colors");
			player.Send("tap BtnGoalAccept");
			player.Shows("학습목표가 설정되었습니다.");
			player.Send("tap AcceptButton\nwait 0.3\ntap 1001");
			string goals = player.Shows("LearnerGoalPopup");
			Assert.Contains("Name \"Animal Friends\"", goals);
			Assert.Contains("Name \"Colors\"", goals);

			// A goal put away (L01 with duration -1).
			player.Send("tap 5001/Remove\ntap AcceptButton");
			Assert.DoesNotContain("Animal Friends", player.Shows("Name \"Colors\""));

			// Records (L06 TCH) by month, a month's detail (L07) and the filter.
			player.Send("key back\ntap BtnStudyRecord\nwait 0.5\ntap ToggleEducatorRecordByMonth");
			Assert.Contains("EduRecByMonWordCount \"9단어\"", player.Shows("ByMonth \"2024년 4월\""));
			player.Send("tap Content/1/LearnTime/BtnDetail");
			Assert.Contains("Content \"민수\"", player.Shows("MonthDetailTop"));
			player.Send("tap FilteredNick\ntap StudentFilterList/Viewport/Content/1001");
			Assert.Contains("FilteredNick \"민수\"", player.Shows("FilteredNick \"민수\""));
		}
	}

	[Fact]
	public void MyParentsAndTeachersAreListedAddedAndRenamed()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnManageStudy");
			player.Shows("MyRecordInfo");
			player.Send("press ScreenManage.OnEducatorList");
			Assert.Contains("Nick \"김선생님\"", player.Shows("Title \"선생님/부모님\""));

			// A focused field raises the panel for half a second, and the fields are read-only meanwhile.
			player.Send("type InputID student2\nwait 0.6\ntype InputNick 서연언니\nwait 0.6\ntap BtnAddEducatorFull");
			Assert.Contains("Content \"서연언니님이 선생님/부모님으로 추가 되었습니다.\"", player.Shows("서연언니님이"));
			player.Send("tap AcceptButton");
			player.Shows("Nick \"서연언니\"");

			player.Send("tap 1003\npress Dialog2.OnModifyNick\ntype InputLearnerID 서연쌤\nkey enter");
			Assert.Contains("Nick \"서연쌤\"", player.Shows("Nick \"서연쌤\""));
		}
	}

	// The error paths adding an educator rests on: empty fields, one's own ID and an unknown ID are refused with
	// their notices (the last two by the server, A03), and nothing is linked.
	[Fact]
	public void AddingAnEducatorRefusesEmptyOwnAndUnknownIds()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnManageStudy");
			player.Shows("MyRecordInfo");
			player.Send("press ScreenManage.OnEducatorList\nwait 0.2\ntap BtnAddEducatorFull");
			string empty = player.Shows("InputNickNotice");
			Assert.Contains("InputIDNotice \"아이디를 입력해 주세요\"", empty);
			Assert.Contains("InputNickNotice \"닉네임을 입력해 주세요\"", empty);

			player.Send("type InputID student1\nwait 0.6\ntype InputNick 나\nwait 0.6\ntap BtnAddEducatorFull");
			Assert.Contains("InputIDNotice \"본인의 ID는 추가할 수 없습니다.\"", player.Shows("본인의"));

			player.Send("type InputID nobody\nwait 0.6\ntap BtnAddEducatorFull");
			string unknown = player.Shows("InputIDNotice \"입력");
			Assert.Contains("InputIDNotice \"입력하신 ID를 찾을 수 없습니다.\"", unknown);
			Assert.DoesNotContain("서연", unknown);
		}
	}

	// The licence check the goal setting rests on: in manage mode a paid book is handed over without the price
	// gate, and the server refuses it (L01); the refusal is the full notice on home, and no goal is set.
	[Fact]
	public void AGoalForAPaidBookIsRefused()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnManageStudy");
			player.Shows("MyRecordInfo");
			player.Send("press ScreenManage.OnAddGoal");
			PickBookFromSearch(player, "Master", "Word Master 1");
			player.Send("tap BtnGoalAccept\nwait 1\nkey back\nkey back");
			string home = player.Shows("Notice1");
			Assert.Contains("Notice1 \"유료 사용자만 수강가능합니다.\"", home);
			Assert.DoesNotContain("학습목표가 설정되었습니다.", home);
			Assert.DoesNotContain("Word Master", home);
		}
	}

	// Refusing a learner's request (the second button of a two-button alarm, A02) drops the waiting link.
	[Fact]
	public void ARefusedRequestDropsTheWaitingLearner()
	{
		using (var app = new App())
		using (var player = app.LogIn("teacher1", "teach1234", "김선생"))
		{
			player.Send("press ScreenMain.OnOpenProfile");
			player.Shows("RejectButton");
			player.Send("tap RejectButton");
			Assert.Contains("Content \"서연님의\\n수강생 추가 신청을 거절하셨습니다.\"", player.Shows("거절하셨습니다"));
			player.Send("tap AcceptButton\npress ScreenMain.OnEducatorManage");
			string learners = player.Shows("Nick \"민수\"");
			Assert.Contains("WaitingCount \"0\"", learners);
		}
	}
}
