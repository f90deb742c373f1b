/*
 * Each test opens an App, takes a player session from Home (a guest) or LogIn (a learner), sends
 * it press, tap, type, key and wait commands, and checks the dump text that Shows returns or the
 * output that WaitFor collects. OpenRow and InOrder are the two helpers the screen tests share:
 * OpenRow turns a row title into the index of its list item, and InOrder checks that texts appear
 * in a dump in a given order. Each using block makes its own App, and AddingABookFollowsItsPrice
 * runs two in turn. BrowsingRulesTests calls the app's price, menu and recommend-list code
 * directly, without any player.
 */
using System;
using System.Linq;
using Xunit;

// The browsing and my-books jobs against the replacement server, through the player as a user drives
// it: home and its pages, a book's part list, the library, search, adding a book past the price gate,
// removing it, the recommend list, sharing, the million screen, slides, a folder, and the video and web items. The
// player is asked for a dump until it shows what a step waits for. Then the rules those jobs rest on.
public class BrowsingJobTests
{
	/// <summary>
	/// Prefix of the book buttons in the popup menu; the tests add an index to it, so PopupBook +
	/// "0" presses the first book and PopupBook + "3" the fourth.
	/// </summary>
	const string PopupBook = "PopupMainMenu/pageCtrl/Viewport/Content/ContentItem/Book";

	// The book's part list, and the press on its row with that title.
	static string OpenRow(App.Session player, string book, string row)
	{
		player.Send("press ScreenMain.PushButton " + book);
		// The list counts as loaded once its last row, "Talk: At the Zoo", is in the dump, so this
		// helper only suits books whose part list ends with that row.
		string parts = player.Shows("Title \"Talk: At the Zoo\"");
		// n starts at -1 so that the first ListMenuItemObj(Clone) line counts as item 0. For "Book
		// Guide" the clone lines go to 0 (Animal Song) and then 1, the title line stops the loop,
		// and [1] is pressed. This relies on each title line coming after its own clone line; a
		// title that is never found presses the last item.
		int n = -1;
		foreach (string line in parts.Split('\n'))
		{
			if (line.Trim().StartsWith("ListMenuItemObj(Clone)")) n++;
			if (line.Contains("Title \"" + row + "\"")) break;
		}
		player.Send("press ScreenMain.PushButton ListMenuItemObj(Clone)[" + n + "]");
		// The dump returned is the part list read before the press, not the screen that the press
		// opens.
		return parts;
	}

	static void InOrder(string dump, params string[] texts)
	{
		// Starting at -1 lets the first text match at index 0.
		int at = -1;
		foreach (string text in texts)
		{
			// Searching from at + 1 means each text must begin after the start of the text before
			// it, so a text given twice needs two occurrences. IndexOf gives -1 for a missing
			// text, and -1 is never greater than at.
			int next = dump.IndexOf(text, at + 1, StringComparison.Ordinal);
			Assert.True(next > at, text + " is not after the one before it in:\n" + dump);
			at = next;
		}
	}

	[Fact]
	public void HomeShowsTheBooksByPagesWithArrowsAndTheEmptyLabels()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			// A guest's home lists the free books only.
			string first = player.Shows("CoverImageObject <5008>");
			// The newline after each book name ends the match at that name, so "Book4" cannot
			// match a longer name that begins with it.
			InOrder(first, "ButtonRight [Button]", "Book0\n", "Title \"Animal\\nFriends\"", "Book4\n", "Title \"Weather\"", "Book5\n", "Title \"Music\"");
			Assert.DoesNotContain("Fruit Market", first);
			Assert.DoesNotContain("ButtonLeft", first);
			player.Send("tap ButtonRight");
			// After one tap the right arrow is gone and the left one shows, so the second page of
			// home is its last.
			Assert.DoesNotContain("ButtonRight", player.Shows("ButtonLeft [Button]"));

			// A learner with no books of their own (L02) gets the two labels instead.
			player.Send("press ScreenMain.OnOpenProfile\npress ScreenMain.OnGroupLogin\ntype GroupID student2\ntype GroupPW pass5678\n"
				+ "press ScreenMain.OnGroupLoginput");
			string empty = player.Shows("Label1 \"꺼내놓은 책이 없습니다.\"");
			Assert.Contains("Label2 \"하단의 '책 찾기'와 '라이브러리' 메뉴에서 책을 선택해 주세요.\"", empty);
			Assert.DoesNotContain("Title \"Animal\\nFriends\"", empty);
		}
	}

	[Fact]
	public void PartListShowsVideosContentsAndPartsInOrderAndTheSeriesButtonOpensTheSeries()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.PushButton Book0");
			string parts = player.Shows("Title \"Talk: At the Zoo\"");
			InOrder(parts, "image <btn_youtube>", "Title \"Animal Song\"", "Title \"Book Guide\"", "Title \"Word Tips\"", "Title \"Day 1 - 6 words\"",
				"Title \"Day 2 - 3 words\"", "Title \"Test Course - 3 words\"", "Title \"Shadowing: Animals\"", "Title \"Talk: At the Zoo\"");
			// The header of the part list: its sub labels in order, then the series button.
			InOrder(parts, "Sub_label0 \"Starter Readers\"", "Sub_label1 \"Animal Friends\"", "Sub_label4 \"12\"", "Sub_label5 \"1.5\"", "Btn_series");

			player.Send("press ScreenMain.OnSeries");
			string series = player.Shows("SubTitle \"라이브러리 > 시리즈 > 책\"");
			InOrder(series, "PopupMainMenu", "Title \"Animal\\nFriends\"", "ARPoint \"1.5\"", "Title \"Fruit Market\"", "ARPoint \"2.0\"");
		}
	}

	[Fact]
	public void LibraryShowsCategoriesTheirBooksSubBoxesAndNoVocaOnAMissingMenu()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.PushButton Btn_menu");
			string library = player.Shows("602905 <elementary>");
			InOrder(library, "SubTitle \"라이브러리\"", "Announce \"카테고리를 선택해 주세요.\"", "Subtitle <library>", "602168 <readers>", "602169 <wordbooks>", "6000 <toeic>");

			player.Send("press ScreenMain.OnDynamicMenu 602168");
			player.Shows("SubTitle \"라이브러리 > 시리즈\"");
			player.Send("press ScreenMain.PushButton " + PopupBook + "0");
			string books = player.Shows("ARPoint \"2.0\"");
			// Both books of the series are listed, then the unlocked sprite, then the breadcrumb
			// showing the book level.
			InOrder(books, "PopupMainMenu", "Title \"Animal\\nFriends\"", "Title \"Fruit Market\"", "Lock <SprUnlock>", "SubTitle \"라이브러리 > 시리즈 > 책\"");

			// A box of categories opens its sub-boxes; one of them lists its series.
			player.Send("key back\nwait 0.3\nkey back");
			player.Shows("602905 <elementary>");
			player.Send("press ScreenMain.OnDynamicMenu 602905");
			player.Shows("607162 <box1>");
			player.Send("press ScreenMain.OnLittleMenuD 607162");
			InOrder(player.Shows("Title \"Word Master\""), "PopupMainMenu", "Title \"Starter\\nReaders\"", "Title \"Word Master\"");

			// A category with no menu yet: the server's 851 shows NoVoca.
			player.Send("key back");
			player.Shows("602905 <elementary>");
			player.Send("press ScreenMain.OnDynamicMenu 6000");
			// NoVoca shows in place of a popup, so no book list opens.
			Assert.DoesNotContain("PopupMainMenu", player.Shows("NoVoca"));
		}
	}

	[Fact]
	public void SearchFindsSeriesOrBooksAndAFailedSearchShowsTheServersMessage()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.PushButton Btn_search");
			player.Shows("SubTitle \"책 찾기\"");
			player.Send("type searchKwd readers\npress ScreenMain.PushButton Btn_magnify");
			InOrder(player.Shows("SubTitle \"시리즈검색 readers\""), "PopupMainMenu", "Title \"Starter\\nReaders\"");

			// OnSearchBook true switches the search from series to books before the next keyword
			// is typed.
			player.Send("key back\npress ScreenMain.OnSearchBook true\ntype searchKwd fruit\npress ScreenMain.PushButton Btn_magnify");
			InOrder(player.Shows("SubTitle \"책검색 fruit\""), "PopupMainMenu", "Title \"Fruit Market\"", "ARPoint \"2.0\"");

			player.Send("key back\ntype searchKwd zebra\npress ScreenMain.PushButton Btn_magnify");
			string failed = player.Shows("Content \"'zebra'에 대한 검색 결과가 없습니다.\"");
			// After a failed search the keyword stays in the input field.
			Assert.Contains("searchKwd [InputField \"zebra\"]", failed);
		}
	}

	[Fact]
	public void AddingABookFollowsItsPrice()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			{
				player.Send("press ScreenMain.PushButton Btn_menu");
				player.Shows("602169 <wordbooks>");
				player.Send("press ScreenMain.OnDynamicMenu 602168");
				player.Shows("SubTitle \"라이브러리 > 시리즈\"");
				player.Send("press ScreenMain.PushButton " + PopupBook + "0");
				player.Shows("ARPoint \"2.0\"");
				// Unlocked ("-" price): L01 sets it, and its part list says it is now one of the user's books.
				player.Send("press ScreenMain.PushButton " + PopupBook + "1");
				InOrder(player.Shows("Btn_cancel2"), "Title \"Day 1 - 3 words\"", "Sub_label1 \"Fruit Market\"");

				// Paid: the paid-users dialog, whose yes opens the account.
				player.Send("key back");
				player.Shows("ARPoint \"2.0\"");
				player.Send("key back\nwait 0.3\nkey back");
				player.Shows("602169 <wordbooks>");
				player.Send("press ScreenMain.OnDynamicMenu 602169");
				player.Shows("Title \"Word Master\"");
				// The first press opens the one series of the wordbooks category, and the second
				// press below opens its first book, which is paid.
				player.Send("press ScreenMain.PushButton " + PopupBook + "0");
				player.Shows("ARPoint \"3.2\"");
				player.Send("press ScreenMain.PushButton " + PopupBook + "0");
				Assert.Contains("Content \"유료 사용자만 수강가능합니다. 유료결제 화면으로 이동하시겠습니까?\"", player.Shows("Title \"유료 사용자로 전환필요\""));
				player.Send("tap AcceptButton");
				// Only the start of the charge period is checked.
				Assert.Contains("ChargePeriod \"Premium (2030-12-31까지,", player.Shows("AccountID \"student1\""));
			}
		}

		// Not logged in: the login-needed dialog, whose yes opens the login popup.
		using (var app = new App())
		using (var player = app.Home())
		{
			{
				player.Send("press ScreenMain.PushButton Btn_menu");
				player.Shows("602168 <readers>");
				player.Send("press ScreenMain.OnDynamicMenu 602168");
				player.Shows("SubTitle \"라이브러리 > 시리즈\"");
				// For a guest, the first readers book (AR 1.5) gives the login dialog instead of
				// its part list.
				player.Send("press ScreenMain.PushButton " + PopupBook + "0");
				player.Shows("ARPoint \"1.5\"");
				player.Send("press ScreenMain.PushButton " + PopupBook + "0");
				player.Shows("Title \"로그인 필요\"");
				player.Send("tap AcceptButton");
				player.Shows("LoginPopupObj");
			}
		}
	}

	[Fact]
	public void RemovingABookPutsItAwayFromHome()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			// A learner's home lists that learner's own books, so Animal Friends shows here under
			// a different cover image than on a guest's home.
			Assert.Contains("Title \"Animal\\nFriends\"", player.Shows("CoverImageObject <5001>"));
			player.Send("press ScreenMain.PushButton Book0");
			player.Shows("Btn_cancel2");
			// Removing from the part list leaves this learner with no books, so home shows the
			// empty label.
			player.Send("press ScreenMain.OnRemoveGoal");
			Assert.DoesNotContain("Title \"Animal\\nFriends\"", player.Shows("Label1 \"꺼내놓은 책이 없습니다.\""));
		}
	}

	[Fact]
	public void RecommendListShowsTheFriendsWithTheirMarksOrItsEmptyState()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnOpenShare\npress ScreenMain.OnSharedList");
			// The marks come in the order heart_0, heart_1, heart_2, each before its friend's
			// name, and the rest of the page follows the list.
			InOrder(player.Shows("heart <heart_2>"), "SlideMenu", "heart <heart_0>", "<color=#000000>지우</color> <color=#808080>2024-04-01</color>",
				"heart <heart_1>", "하준", "heart <heart_2>", "서아", "ScreenLoginPurchase", "Panel_rcm");
		}
		using (var app = new App())
		using (var player = app.LogIn("student2", "pass5678", "서연"))
		{
			player.Send("press ScreenMain.OnOpenShare\npress ScreenMain.OnSharedList");
			// This learner has no recommended friends, so the empty-list sprite shows and no heart
			// does.
			Assert.DoesNotContain("heart", player.Shows("Spr_no_rcm_list"));
		}
	}

	[Fact]
	public void ShareCopiesTheInvitationWithTheUsersIdAndReviewOpensItsLink()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.OnOpenShare\npress ScreenMain.OnShare");
			// As a guest, Share asks for a login first, and BtnYes closes that dialog before the
			// group login.
			player.Shows("YesNoContent \"먼저, 구글 아이디로 로그인을 해주세요.\"");
			player.Send("tap BtnYes\npress ScreenMain.OnOpenProfile\npress ScreenMain.OnGroupLogin\ntype GroupID student1\ntype GroupPW pass1234\n"
				+ "press ScreenMain.OnGroupLoginput");
			player.Shows("Profile \"민수\"");
			player.Send("press ScreenMain.OnOpenShare\npress ScreenMain.OnShare\npress ScreenMain.OnReview");
			// The review link is empty, as the app gives it.
			string output = player.WaitFor("OPEN URL \n");
			Assert.Contains("CLIPBOARD 7,000 여권의 원서별 단어학습", output);
			// The logged-in user's id stands alone on the line after the recommender heading.
			Assert.Contains("[추천해주신 분의 구글아이디]\n\nstudent1\n", output);
		}
	}

	[Fact]
	public void MillionScreenShowsTheTakeOrTheStateView()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.OnOpenShare\npress ScreenMain.OnTakeMillion");
			string take = player.Shows("Title \"밀리언 도전하기\"");
			Assert.Contains("TakeObj", take);
			Assert.DoesNotContain("StateObj", take);
			player.Send("key back");
			// Back returns to home before the state view is opened from the share menu.
			player.Shows("Btn_setting_login");
			player.Send("press ScreenMain.OnOpenShare\npress ScreenMain.OnStateMillion");
			string state = player.Shows("Title \"밀리언 도전 현황\"");
			Assert.Contains("StateObj", state);
			Assert.DoesNotContain("TakeObj", state);
		}
	}

	[Fact]
	public void SlideSetsAndAppTextShowAsSlides()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			OpenRow(player, "Book0", "Book Guide");
			// The dump is awaited on the second slide's background, so both slides are in it when
			// they are checked.
			InOrder(player.Shows("BG <8001_2>"), "SlideMenu", "BG <8001_1>", "show \"Welcome\"", "Text \"Read the story and learn six words.\"",
				"BG <8001_2>", "Text \"Listen, guess and check each word.\"");
			player.Send("key back");
			// Back returns to the part list, and the slides are gone from it.
			Assert.DoesNotContain("SlideMenu", player.Shows("Title \"Word Tips\""));
			OpenRow(player, "Book0", "Word Tips");
			InOrder(player.Shows("BG <8002_1>"), "SlideMenu", "show \"Tip\"", "Text \"Say each word out loud three times.\"");
		}
	}

	[Fact]
	public void AFolderListsItsItemsAndARowOpensThem()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.PushButton Btn_menu");
			player.Shows("602170 <lessons>");
			player.Send("press ScreenMain.OnDynamicMenu 602170");
			player.Shows("CoverImageObject <folder>");
			player.Send("press ScreenMain.PushButton " + PopupBook + "3");
			InOrder(player.Shows("Title \"Shadowing: Animals\""), "ListMenu", "image <btn_slideset>", "Title \"Book Guide\"", "image <btn_sntset>");
			// Item 0 of the folder is the slide set, which opens the same slides as Book Guide.
			player.Send("press ScreenMain.PushButton ListMenuItemObj(Clone)[0]");
			player.Shows("BG <8001_2>");
		}
	}

	[Fact]
	public void VideoAndWebItemsOpenTheirAddresses()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			OpenRow(player, "Book0", "Animal Song");
			// Animal Song is item 0 in the list, and pressing it opens its video address.
			player.WaitFor("OPEN URL https://www.youtube.com/watch?v=aaaaaaaaaaa\n");

			// A web slide shows the view button, which opens its address.
			player.Send("press ScreenMain.PushButton ListMenuItemObj(Clone)[2]");
			Assert.Contains("show \"Tip\"", player.Shows("Btn_viewgreen"));
			player.Send("press ScreenMain.PushButton Btn_viewgreen");
			player.WaitFor("OPEN URL https://www.example.com/word-tips\n");
			// The addresses open in the browser; the app's own web view stays off.
			Assert.DoesNotContain("WEBVIEW", player.Close());
		}
	}
}

// The rules those jobs rest on: the price a book's gate reads, the library page the server's menu becomes, and
// the marks of the recommend list.
public class BrowsingRulesTests
{
	[Fact]
	public void OnlyNoPriceOrZeroIsFree()
	{
		var item = new MenuItem();
		// An item whose price was never set counts as free.
		Assert.True(item.isFree());
		foreach (string free in new[] { "0", " 0 " })
		{
			item.setPrice(free);
			Assert.True(item.isFree(), free);
		}
		// Only a bare zero, padded or not, is free; "0.0" and the P prices are not, so the price
		// is not read as a number.
		foreach (string priced in new[] { "-P100", "P200", "0.0" })
		{
			item.setPrice(priced);
			Assert.False(item.isFree(), priced);
		}
	}

	[Fact]
	public void LibraryMenuKeepsHeaderImagesApartFromButtonsWithTheirPlaces()
	{
		// A noaction item becomes a header image with its page taken from its data; a mainmenus
		// item becomes a button with its key.
		MenuD menu = MenuParser.parseMenuD("<menuidx>1</menuidx><title>라이브러리</title><pagecnt>2</pagecnt><comment>고르세요</comment>"
			+ "<menuitem><type>noaction</type><seq>0</seq><key></key><title>top</title><image>/CONTENTS/menu/top.png</image><data>x=640;y=80;page=1;</data></menuitem>"
			+ "<menuitem><type>mainmenus</type><seq>1</seq><key>602905</key><title>Box</title><image>/CONTENTS/menu/box.png</image><data>x=400;y=560;</data></menuitem>");
		Assert.Equal(2, menu.pagecnt);
		Assert.Equal("고르세요", menu.comment);
		MenuItemD header = Assert.Single(menu.subtitles);
		// The x, y and page values come from the "x=640;y=80;page=1;" data of the header.
		Assert.Equal(new[] { 640, 80, 1 }, new[] { header.x, header.y, header.page });
		MenuItemD box = Assert.Single(menu.menuItems);
		Assert.Same(MenuType.MAINMENUS, box.type);
		Assert.Equal("602905", box.key);
		// No page in its data: -1, a page the library never shows.
		Assert.Equal(new[] { 400, 560, -1 }, new[] { box.x, box.y, box.page });
	}

	[Fact]
	public void RecommendedFriendsGetTheMarkOfTheirYear()
	{
		// The first name is in CDATA and the second is plain; both come out unwrapped and in
		// order.
		var friends = AppComm.makeRcmManList("<RcmManList><RcmMan><name><![CDATA[지우]]></name><year>0</year><date>2024-04-01</date></RcmMan>"
			+ "<RcmMan><name>서아</name><year>2</year><date>2024-06-20</date></RcmMan></RcmManList>");
		Assert.Equal(new[] { "지우", "서아" }, friends.ConvertAll(f => f.getName()).ToArray());
		// Years 0, 1 and 2 each get a mark; year 5 comes back as the digit itself.
		Assert.Equal(new[] { "♡", "♥", "★", "5" }, new[] { 0, 1, 2, 5 }.Select(Libs2.RcmManTable.year2char).ToArray());
	}
}
