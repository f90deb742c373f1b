using System.Collections.Generic;

/// <summary>
/// A dynamic (library) menu: pages of positioned items. subtitles holds the items without an
/// action key and menuItems those that carry one; each item names its page.
/// </summary>
public class MenuD {
	public ResultHeader header;
	public string id;
	public string title;
	public int pagecnt;
	public string comment;
	public List<MenuItemD> subtitles;
	public List<MenuItemD> menuItems;

	/// <summary>
	/// Error or empty result: no pages and null item lists.
	/// </summary>
	public MenuD(ResultHeader header) : this(header, null, null, 0, null, null, null) {
	}

	public MenuD(ResultHeader header, string id, string title, int pagecnt, string comment, List<MenuItemD> subtitles, List<MenuItemD> menuItems) {
		this.header = header;
		this.id = id;
		this.title = title;
		this.pagecnt = pagecnt;
		this.comment = comment;
		this.subtitles = subtitles;
		this.menuItems = menuItems;
	}
}
