/// <summary>
/// Content indexes the app opens on its own. None is configured, so each one is null.
/// </summary>
public class CmsConf {

	/// <summary>
	/// Slideset shown as a notice on the home screen; null shows none.
	/// </summary>
	public static readonly int? CONIDX_NOTICE_BOOK1 = null;

	/// <summary>
	/// Word part of the given book and part number; no table is configured, so always null.
	/// </summary>
	public static int? getWordpartidx(int bookidx, int partno) {
		return null;
	}
}
