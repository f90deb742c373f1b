/// <summary>
/// Interface sounds for ResManager.PlaySound.
/// </summary>
public class Constant {
	public const int ENTER = ResManager.SOUND_CLICK;
	public const int SCROLL = ResManager.SOUND_SLIDING;
}
