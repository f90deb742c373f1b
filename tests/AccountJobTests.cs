/*
 * Drives the player through the sign-in, account and purchase jobs against the stub server and
 * checks the screens it dumps. Most tests start an App, which runs a server on its own port, then
 * open player processes that share the App's data folder, so a login saved by one player run is
 * seen by the next. A Session's Shows and WaitFor read only output printed since the last match.
 * Settings passed to App switch M01 to the forced upgrade or the device login, or empty the
 * product list. The billing test instead runs the player inside this process and resets the
 * engine's static state when it ends.
 */
using System;
using System.IO;
using UnityEngine;
using UnityPlugin;
using Xunit;

// The sign-in and account jobs against the replacement server, through the player as a user drives
// it: the forced upgrade, the device login, a saved login restored, Google, Naver and group sign-in, logout
// and account deletion, my account with coupons, the account ID copy, the profile, the account screen,
// purchase, and the in-app billing reconciliation. Each test gets a fresh server.
public class AccountJobTests
{
	/// <summary>
	/// Commands that take a freshly launched player past the intro screen to home; scripts that
	/// start at launch begin with it.
	/// </summary>
	const string Home = "wait 0.6\ntap buttonNext\nwait 0.5\n";

	// From the start through the login notice to a signed-in home, with Google or Naver.
	static string SignIn(App app, string site)
	{
		// Disposing the session closes the player's input and waits for it to exit, which leaves
		// the login it saved in the App's data folder.
		using (var player = app.Open())
		{
			player.Send(Home + "press ScreenMain.OnOpenProfile\npress ScreenMain.On" + site + "Login\nwait 0.2\ndump");
			// The dump is awaited up to its closing nextbutton line, so the notice check sees the
			// whole screen; Btn_ok then confirms the notice, and the home dump showing
			// ProfileBadge is returned.
			Assert.Contains("sub_title \"아이디에 대한 안내\"", player.WaitFor("nextbutton\n"));
			player.Send("press ScreenLoginPurchase.PushButton Btn_ok");
			return player.Shows("ProfileBadge");
		}
	}

	[Fact]
	public void ForcedUpgradeOpensTheDownloadPageOrQuits()
	{
		using (var app = new App("SERVER_MIN_APPVER", "99999"))
		{
			// SERVER_MIN_APPVER 99999 is above the app's appver, so M01 answers the forced
			// upgrade; BtnYes opens the download page, which the player prints as OPEN URL.
			string opened = app.Play("wait 1\ndump\ntap BtnYes\nwait 0.1");
			Assert.Contains("YesNoTitle \"업그레이드 안내\"", opened);
			Assert.Contains("YesNoContent \"새 버전이 나왔습니다. 홈페이지에서 최신 버전을 받아 주세요.\"", opened);
			Assert.Contains("YesButtonText \"홈페이지로 이동\"", opened);
			Assert.Contains("OPEN URL http://www.vocaapp.example/download/setup_latest.zip", opened);

			// "앱종료" ends the program: the dump after it never runs.
			string quit = app.Play("wait 1\ntap NoObj\nwait 0.1\ndump");
			Assert.DoesNotContain("Canvas", quit);
		}
	}

	[Fact]
	public void DeviceLoginShowsTheSiteAndNickAndRefusesLogout()
	{
		using (var app = new App("SERVER_DEVICE_LOGIN", "device01"))
		{
			// Logout is pressed while signed in by device; the second dump must show the refusal
			// notice and no login button.
			string output = app.Play(Home + "wait 0.5\ndump\npress ScreenMain.OnOpenProfile\npress ScreenMain.OnLogout\nwait 0.3\ndump");
			Assert.Contains("Profile \"교실 태블릿\"", output);
			Assert.Contains("AccountSite <sitename_device>", output);
			Assert.Contains("ProfilePopupLogout \"단말기 자동로그인중\"", output);
			Assert.Contains("Content \"이 단말기의 정보에 따라서 자동으로 로그인되었습니다.", output);
			Assert.DoesNotContain("Btn_setting_login", output);
		}
	}

	[Fact]
	public void ASavedGoogleLoginIsRestoredAtLaunch()
	{
		using (var app = new App())
		{
			app.Env["SIGNIN_EMAIL"] = "mina@gmail.example";
			app.Env["SIGNIN_NAME"] = "Mina";
			SignIn(app, "Google");
			// Clearing Env removes the sign-in variables, so the second run has no Google account
			// to sign in with, and its profile can come only from the login the first run saved in
			// the shared data folder.
			app.Env.Clear();
			using (var player = app.Open())
			{
				player.Send(Home);
				string home = player.Shows("Profile \"Mina\"");
				Assert.Contains("Profile \"Mina\"", home);
				Assert.Contains("AccountSite <sitename_google>", home);
			}
		}
	}

	[Fact]
	public void GoogleSignInShowsTheNoticeThenTheSignedInHome()
	{
		using (var app = new App())
		{
			app.Env["SIGNIN_EMAIL"] = "mina@gmail.example";
			app.Env["SIGNIN_NAME"] = "Mina";
			string home = SignIn(app, "Google");
			Assert.Contains("Profile \"Mina\"", home);
			Assert.Contains("AccountSite <sitename_google>", home);
			Assert.Contains("Label1 \"꺼내놓은 책이 없습니다.\"", home);
		}
	}

	[Fact]
	public void NaverSignInShowsTheSignedInHome()
	{
		using (var app = new App())
		{
			app.Env["SIGNIN_EMAIL"] = "jiwoo@naver.example";
			app.Env["SIGNIN_NAME"] = "Jiwoo";
			string home = SignIn(app, "Naver");
			Assert.Contains("Profile \"Jiwoo\"", home);
			Assert.Contains("AccountSite <sitename_naver>", home);
		}
	}

	[Fact]
	public void GroupLoginShowsTheRefusalThenLogsIn()
	{
		using (var app = new App())
		using (var player = app.Open())
		{
			// The first attempt uses a wrong password for the data user student1, which the server
			// refuses.
			player.Send(Home + "press ScreenMain.OnOpenProfile\npress ScreenMain.OnGroupLogin\ntype GroupID student1\ntype GroupPW wrong\n"
				+ "press ScreenMain.OnGroupLoginput");
			// The refusal shows full screen, the waiting message gone with the answer; back clears it.
			string refused = player.Shows("Trans_bg75");
			Assert.Contains("Notice1 \"아이디 또는\"\n    Notice2 \"비밀번호가 맞지 않습니다.\"", refused);
			Assert.DoesNotContain("로그인 중...", refused);
			player.Send("key back");
			// Hides dumps until the refusal overlay is gone; the group login form must still be
			// there for the second attempt.
			Assert.Contains("GroupLoginObj", player.Hides("Trans_bg75"));

			// Only the password is typed again; GroupID still holds student1 from the first
			// attempt.
			player.Send("type GroupPW pass1234\npress ScreenMain.OnGroupLoginput");
			string home = player.Shows("Profile \"민수\"");
			Assert.Contains("AccountSite <sitename_dorlebex>", home);
			Assert.Contains("Title \"Animal\\nFriends\"", home);
			Assert.DoesNotContain("GroupLoginObj", home);
			Assert.DoesNotContain("Trans_bg75", home);
		}
	}

	[Fact]
	public void LogoutShowsTheLoginButtonAgain()
	{
		using (var app = new App())
		using (var player = app.LogIn("student2", "pass5678", "서연"))
		{
			player.Send("press ScreenMain.OnOpenProfile\nwait 0.3\ndump");
			Assert.Contains("ProfilePopupLogout \"로그아웃\"", player.WaitFor("nextbutton\n"));
			player.Send("press ScreenMain.OnLogout");
			string home = player.Shows("Btn_setting_login");
			Assert.DoesNotContain("ProfileBadge", home);
			Assert.DoesNotContain("ProfilePopupObj", home);
		}
	}

	[Fact]
	public void AccountDeletionAsksThenTheAccountIsGone()
	{
		using (var app = new App())
		using (var player = app.LogIn("student2", "pass5678", "서연"))
		{
			player.Send("press ScreenMain.OnQuit\nwait 0.1\ndump");
			Assert.Contains("YesNoTitle \"계정삭제\"", player.WaitFor("nextbutton\n"));
			// BtnYes confirms the deletion; home must then show the login button and no profile
			// badge.
			player.Send("tap BtnYes");
			Assert.DoesNotContain("ProfileBadge", player.Shows("Btn_setting_login"));

			// The server no longer knows the account.
			player.Send("press ScreenMain.OnOpenProfile\npress ScreenMain.OnGroupLogin\ntype GroupID student2\ntype GroupPW pass5678\n"
				+ "press ScreenMain.OnGroupLoginput");
			Assert.Contains("Notice2 \"비밀번호가 맞지 않습니다.\"", player.Shows("Trans_bg75"));
		}
	}

	[Fact]
	public void MyAccountListsTheCouponsAndACouponIsRefused()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnMineAndCoupon");
			string account = player.Shows("AccountObj");
			Assert.Contains("AccountNick \"민수\"", account);
			Assert.Contains("AccountID \"student1\"", account);
			// Only the start of the period text is checked, up to the comma after the end date.
			Assert.Contains("ChargePeriod \"Premium (2030-12-31까지, ", account);

			player.Send("type CouponInput ABC-123\npress ScreenMain.OnCoupon");
			string refused = player.Shows("Trans_bg75");
			// The coupon ABC-123 is refused, and the notice lines repeat the number as it was
			// typed.
			Assert.Contains("Notice0 \"[알립니다]\"\n    Notice1 \"쿠폰번호 [ABC-123]는\"\n    Notice2 \"사용할 수 없는 쿠폰입니다.\"", refused);
		}
	}

	[Fact]
	public void CopyAccountPutsTheIdOnTheClipboard()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			player.Send("press ScreenMain.OnMineAndCoupon");
			player.Shows("AccountObj");
			player.Send("press ScreenMain.OnCopyAccount\ndump");
			string copied = player.WaitFor("nextbutton\n");
			Assert.Contains("CLIPBOARD 북스터디 ID : student1", copied);
			Assert.Contains("Content \"클립보드에 복사되었습니다.\"", copied);
		}
	}

	[Fact]
	public void ProfileNickAndIconChangeOnHomeAndAccount()
	{
		using (var app = new App())
		using (var player = app.LogIn("teacher1", "teach1234", "김선생"))
		{
			player.Send("press ScreenMain.OnMineAndCoupon");
			player.Shows("AccountObj");
			// The account screen is opened first, so the new nick can be checked on it as well as
			// on home.
			player.Send("press ScreenMain.OnModifyProfile\npress ProfileDialog.OnModifyNick\ntype NickInput 새이름\npress ProfileDialog.OnAcceptNick");
			string nick = player.Shows("Profile \"새이름\"");
			Assert.Contains("AccountNick \"새이름\"", nick);
			Assert.DoesNotContain("NickPopup", nick);

			player.Send("press ScreenMain.OnModifyProfile\npress ProfileDialog.OnModifyIcon\ntap Icon(Clone)[1]\npress ProfileDialog.OnAcceptIcon");
			// Shows waits for the new icon on the account screen; the home profile must show the
			// same icon under the nick changed before.
			string icon = player.Shows("AccountIcon <3>");
			Assert.Contains("AccountIcon <3>", icon);
			Assert.Contains("Profile \"새이름\"\n        Icon <3>", icon);
		}
	}

	[Fact]
	public void PurchaseListsTheProductsAndOneOpensItsPage()
	{
		using (var app = new App())
		using (var player = app.LogIn("student1", "pass1234", "민수"))
		{
			// Reopened after its Home, the screen shows the product list again.
			player.Send("press ScreenMain.OnPurchase");
			player.Shows("Btn_purchases");
			player.Send("press ScreenLoginPurchase.PushButton Home\nwait 0.1\npress ScreenMain.OnPurchase");
			string products = player.Shows("Btn_purchases");
			Assert.Contains("sub_title \"구매하기\"", products);
			Assert.Contains("m_06\n        title \"6개월 이용권\"\n      m_12\n        title \"12개월 이용권\"", products);
			player.Send("press ScreenLoginPurchase.PushButton m_12\ndump");
			Assert.Contains("OPEN URL https://shop.example/products/m_12", player.WaitFor("nextbutton\n"));
		}
	}

	// In-process, so that the test itself can record a purchase with the store before the login.
	[Fact]
	public void BillingAfterLoginSendsARecordedPurchaseToTheServer()
	{
		// A new temp data folder keeps this in-process run from sharing saved state with the App's
		// player runs.
		string data = Path.Combine(Path.GetTempPath(), "account-test-" + Guid.NewGuid().ToString("N"));
		using (var app = new App())
		{
			// The player reads these settings from this process's environment, since it runs here
			// and not as a separate mono process.
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
			Environment.SetEnvironmentVariable("UNITY_HTTP_BASE", app.Base);
			Environment.SetEnvironmentVariable("UNITY_RESOURCES", App.ResourcesDir);
			Environment.SetEnvironmentVariable("SIGNIN_EMAIL", "mina@gmail.example");
			Environment.SetEnvironmentVariable("SIGNIN_NAME", "Mina");
			// EngineLoop.Reset clears engine state left by earlier in-process runs; this works
			// because tests run one at a time, as the harness's assembly attribute sets.
			EngineLoop.Reset();
			try
			{
				PlayerScene.Build();
				// The purchase is recorded with the store before the scene signs in, so billing
				// has it waiting when the login happens.
				BillingManager.RecordPurchaseForTest("m_06", "order-1", "payload-1");
				var output = new StringWriter();
				// Each command line goes through PlayerCommands.Run, and the StringWriter collects
				// what it prints.
				foreach (string line in (Home + "press ScreenMain.OnGoogleLogin\nwait 0.2\npress ScreenLoginPurchase.PushButton Btn_ok").Split('\n'))
					PlayerCommands.Run(line, output);
				string key = "PurchasedInfoes" + Application.version;
				// Polls at most 40 waits of 0.1 engine seconds until the saved purchase list for
				// this app version holds [], then the assertions check that state.
				for (int i = 0; i < 40 && !PlayerPrefs.GetString(key).Contains("[]"); i++)
					PlayerCommands.Run("wait 0.1", output);

				// The store's purchase was taken in, sent with C01, and provided once the server answered.
				BillingManager billing = Scenegleton<BillingManager>.Instance;
				Assert.True(billing.Initialized);
				Assert.Equal(0, billing.PurchasedCount);
				Assert.Contains("\"purchasedInfoes\":[]", PlayerPrefs.GetString(key));
				billing.Consume("order-1", null);
			}
			finally
			{
				// The static sign-in and saved-login fields and the engine are reset, and the
				// environment variables cleared, so later tests in this process start without this
				// run's Google account or server address.
				GLogin.googleEmail = GLogin.googleName = null;
				GameMain.resultSaveLogin = null;
				EngineLoop.Reset();
				foreach (string name in new[] { "UNITY_PERSISTENT_DATA_PATH", "UNITY_HTTP_BASE", "SIGNIN_EMAIL", "SIGNIN_NAME" })
					Environment.SetEnvironmentVariable(name, null);
			}
		}
	}

	// Rules the jobs rest on.

	[Fact]
	public void SignInWithoutAnAccountFails()
	{
		using (var app = new App())
		{
			// No SIGNIN variables are set, so neither Google nor Naver has an account; each Play
			// is a new player run against the same server.
			string google = app.Play(Home + "press ScreenMain.OnGoogleLogin\nwait 0.2\npress ScreenLoginPurchase.PushButton Btn_ok\nwait 0.2\ndump");
			Assert.Contains("YesNoContent \"로그인 실패\"", google);
			string naver = app.Play(Home + "press ScreenMain.OnNaverLogin\nwait 0.2\npress ScreenLoginPurchase.PushButton Btn_ok\nwait 0.2\ndump");
			Assert.Contains("Content \"Authentication failed\"", naver);
			Assert.DoesNotContain("ProfileBadge", google + naver);
		}
	}

	[Fact]
	public void ASavedGroupLoginIsRestoredAtLaunch()
	{
		using (var app = new App())
		{
			// The first player is closed right after logging in, so the second launch starts with
			// only the saved login.
			app.LogIn("student1", "pass1234", "민수").Dispose();
			using (var player = app.Open())
			{
				player.Send(Home);
				Assert.Contains("AccountSite <sitename_dorlebex>", player.Shows("Profile \"민수\""));
				// The restored home lists its goal once, however its two refreshes meet.
				player.Shows("Title \"Animal\\nFriends\"");
				// Dumping again after the later refresh has had time to arrive shows whether the
				// goal was listed twice.
				player.Send("wait 0.5");
				string home = player.Shows("Title \"Animal\\nFriends\"");
				// The pattern matches the title's literal backslash-n, as the dump prints it.
				Assert.Single(System.Text.RegularExpressions.Regex.Matches(home, "Title \"Animal\\\\nFriends\""));
			}
		}
	}

	[Fact]
	public void AnEmptyNickIsNotSent()
	{
		using (var app = new App())
		using (var player = app.LogIn("teacher1", "teach1234", "김선생"))
		{
			// OnAcceptNick is pressed with nothing typed: the nick popup must stay open and home
			// must keep the old nick.
			player.Send("press ScreenMain.OnModifyProfile\npress ProfileDialog.OnModifyNick\npress ProfileDialog.OnAcceptNick\nwait 0.5\ndump");
			string dump = player.WaitFor("nextbutton\n");
			Assert.Contains("NickPopup", dump);
			Assert.Contains("Profile \"김선생\"", dump);
		}
	}

	[Fact]
	public void PurchaseNeedsLoginAndProductsOnSale()
	{
		using (var app = new App())
		{
			// Without a login, tapping a product asks for a Google login and opens no page.
			string output = app.Play(Home + "press ScreenMain.OnPurchase\nwait 1\npress ScreenLoginPurchase.PushButton m_06\nwait 0.1\ndump");
			Assert.Contains("YesNoContent \"먼저, 구글 아이디로 로그인을 해주세요.\"", output);
			Assert.DoesNotContain("OPEN URL", output);
		}
		// A second App with SERVER_NO_PRODUCTS starts its own server, whose C00 lists no products,
		// so the purchase screen must not open.
		using (var app = new App("SERVER_NO_PRODUCTS", "1"))
		{
			string output = app.Play(Home + "press ScreenMain.OnPurchase\nwait 1\ndump");
			Assert.Contains("Content \"현재 구매를 진행할 수 없습니다\"", output);
			Assert.DoesNotContain("ScreenLoginPurchase", output);
		}
	}
}
