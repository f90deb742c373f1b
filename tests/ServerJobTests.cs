using Xunit;

// The app against the replacement server: M01 at the start, the logged-out home lists the data's
// books (M02 menu=3), a book shows its parts (L05); with the server gone a request offers reconnect, and
// retry works once the server is back.
public class ServerJobTests
{
	[Fact]
	public void HomeListsBooksAndABookShowsItsParts()
	{
		using (var app = new App())
		using (var player = app.Open())
		{
			player.Send("wait 0.6\ntap buttonNext\nwait 1.5\ndump");
			string home = player.WaitFor("nextbutton\n");
			Assert.Contains("Title \"Animal\\nFriends\"", home);
			Assert.Contains("Title \"Colors\"", home);

			app.StopServer();
			player.Send("press ScreenMain.PushButton Book0\nwait 1.5\ndump");
			Assert.Contains("YesButtonText \"재시도\"", player.WaitFor("nextbutton\n"));

			app.StartServer();
			player.Send("tap BtnYes\nwait 1.5\ndump");
			string parts = player.WaitFor("nextbutton\n");
			Assert.Contains("Title \"Day 1 - 6 words\"", parts);
			Assert.Contains("Title \"Test Course - 3 words\"", parts);
		}
	}
}
