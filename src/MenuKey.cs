/*
 * Wraps a menu key string that is trimmed on every set. When a menu type that has YouTube content
 * is given, the key is reduced through FnCmsCommon.parseYoutubeID; without a type, the trimmed
 * text is kept.
 */
using UnityEngine;
using Libs;

public class MenuKey {
	private string value;
	
	/// <summary>
	/// A null int becomes an empty string here, while the typed int overload keeps null.
	/// </summary>
	public MenuKey(int? value) 
		: this(""+value, null) {
	}
	
	public MenuKey(string value) 
		: this(value, null) {
	}

	public MenuKey(int? value, MenuType menuType) 
		: this(value==null ? null : ""+value, menuType) {
	}
	
	public MenuKey(string value, MenuType menuType) {
		setValue(value, menuType);
	}
	
	public string getValue() {
		return value;
	}
	
	public void setValue(string value) {
		setValue(value, null);
	}
	
	public void setValue(string value, MenuType menuType) {
		this.value = cleanKey(value!=null ? value.Trim() : value, menuType);
	}

	public string toString() {
		return value;
	}
	
	public static string cleanKey(string key, MenuType menuType) {
		if (key==null || menuType==null) {
			return key;
		} else if (menuType.haveYoutube()) {
			return FnCmsCommon.parseYoutubeID(key);
		} else if (key==null) {
			return null;
		} else {
			return key.Trim();
		}
	}
}
