using System.Collections.Generic;
using System.Text;

/// <summary>
/// A parsed menu: the payload of ResultMenu without the result header, plus the bookmark it was
/// opened at.
/// </summary>
public class Menu {
	private string title;
	private List<BgItem> bgitems;
	private List<MenuItem> menuitems;
	private string bookmark;
	private List<AniItem> aniitems;

	/// <summary>
	/// Title and all item lists start null; addMenuItem makes the item list.
	/// </summary>
	public Menu() : this(null, null, null, null){
	}

	public Menu(string title, List<BgItem> bgitems, List<MenuItem> menuitems, string bookmark, List<AniItem> aniitems = null){
		this.title = title;
		this.bgitems = bgitems;
		this.menuitems = menuitems;
		this.bookmark = bookmark;
		this.aniitems = aniitems;
	}

	public string getTitle() {
		return title;
	}

	public List<BgItem> getBgItems() {
		return bgitems;
	}

	public bool hasBgItems() {
		return bgitems != null && bgitems.Count > 0;
	}

	public List<MenuItem> getMenuItems() {
		return menuitems;
	}

	public bool hasMenuItems() {
		return menuitems != null && menuitems.Count > 0;
	}

	public int sizeOfMenuItems() {
		if( menuitems == null)
			return 0;
		return menuitems.Count;
	}

	public void addMenuItem(MenuItem menuItem) {
		if( menuitems == null)
			menuitems = new List<MenuItem>();
		menuitems.Add(menuItem);
	}

	public string toString(){
		StringBuilder sb = new StringBuilder();
		sb.Append("title=" + title);
		sb.Append(", bookmark=" + bookmark);
		if( bgitems != null){
			foreach( BgItem item in bgitems){
				sb.Append(", bgItem=[" + item + "]");
			}
		}
		if( menuitems != null){
			foreach( MenuItem item in menuitems){
				sb.Append(", menuItem=[" + item + "]");
			}
		}
		if( aniitems != null){
			foreach( AniItem item in aniitems){
				sb.Append(", aniItem=[" + item + "]");
			}
		}
		return sb.ToString();
	}
}
