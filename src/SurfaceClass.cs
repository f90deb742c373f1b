using Sdk;

/// <summary>
/// The renderer ActivityMain hands to GLView: it loads the game data when the surface is made and
/// runs one GameMain step per frame.
/// </summary>
public class SurfaceClass : Sdk.Renderer
{
	private GameMain gameMain;

	public SurfaceClass(GameMain gameMain) {
		this.gameMain = gameMain;
	}

	public void onSurfaceCreated() {
		gameMain.LoadGameData();
	}

	/// <summary>
	/// GLView never calls this, and the screen size is fixed in ActivityMain.onCreate.
	/// </summary>
	public void onSurfaceChanged(int width, int height) {
	}

	public void onDrawFrame() {
		gameMain.DoGame();
	}
}
