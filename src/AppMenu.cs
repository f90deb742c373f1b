/*
 * Describes one screen entry in the menu history. It holds a key, a title, a menu type and an
 * optional MenuItem, plus the page and menu index to restore when the user returns to it. The
 * constructors take the key and title from a MenuItem or a Goal, or else take the title from the
 * type's label.
 */
using System;

public class AppMenu {
	private string key;	//MenuItem#getMenuKey의 값
	private string title;	//MenuItem#getTitle의 값
	private MenuType menuType;
	private MenuItem menuItem;
	private int page;
	private int menuIdx;
	
	public AppMenu(Goal goal){
		menuType = MenuType.PARTLIST;
        key = goal.bookidx.ToString();
        title = goal.bookname;
	}
		
	/// <summary>
	/// The key and title come from menuItem when it is given. Otherwise the key stays null, the
	/// title falls back to the type's label, and the page is reset to 0.
	/// </summary>
	public AppMenu(MenuType menuType, MenuItem menuItem){
		if( menuType == null)
			throw new System.ArgumentException("menuType is null.");
	
		this.menuType = menuType;
		this.menuItem = menuItem;
		key = menuItem != null ? menuItem.getMenuKeyString() : null;
		title = menuItem != null ? menuItem.getTitle() : menuType.getLabel();
		page = 0;
	}
	
	/// <summary>
	/// The type is taken from menuItem. A null menuItem therefore passes a null type, which the
	/// two-argument constructor rejects with ArgumentException.
	/// </summary>
	public AppMenu(MenuItem menuItem) : this(menuItem != null ? menuItem.getMenuType() : null, menuItem){
	}
	
	public AppMenu(MenuType menuType) : this(menuType, null){
	}
	
	public string getKey() {
		return key;
	}

	public void setKey(string key) {
		this.key = key;
	}

	public string getTitle() {
		return title;
	}

	public MenuType getMenuType() {
		return menuType;
	}
	
	public MenuItem getMenuItem() {
		return menuItem;
	}

	/// <summary>
	/// Returns false whenever this entry has no key, even when the argument is also null.
	/// </summary>
	public bool hasMenuKey(string key) {
		if( this.key != null && this.key.Equals(key)) {
			return true;
		}
		return false;
	}

	public void setPage(int page) {
		this.page = page;
	}

	public int getPage() {
		return page;
	}

	public void setMenuidx(int menuIdx) {
		this.menuIdx = menuIdx;
	}

	public int getMenuIdx() {
		return menuIdx;
	}

	public override string ToString(){
		return "AppMenu [key=" + key + ", title=" + title + ", menuType=" + menuType?.ToString() + ", page=" + page + ", menuIdx=" + menuIdx + "]";
	}
}
