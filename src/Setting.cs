/// <summary>
/// The user's sound and video preferences. Nothing in the app changes them, so each keeps its
/// default: videos listed, full volume, effect and voice sounds on.
/// </summary>
public class Setting : Singleton<Setting>
{
	/// <summary>
	/// Whether a part list shows its YouTube videos.
	/// </summary>
	public bool YouTube { get; } = true;

	/// <summary>
	/// 0 to 1, as AudioSource.volume takes it.
	/// </summary>
	public float Volume { get; } = 1f;

	public bool SoundEffect { get; } = true;

	public bool Voice { get; } = true;
}
