/*
 * A flat record of one menu entry: sequence number, type, key, title, image, x/y position and
 * page. The constructor resolves the type from its name through MenuType.get, and ToString formats
 * every field on one line.
 */
using UnityEngine;
using Libs;

public class MenuItemD {
	public int seq;
	public MenuType type;
	public string key;
	public string title;
	public string image;
	public int x;
	public int y;
	public int page;

	public MenuItemD(int seq, string type, string key, string title, string image, int x, int y, int page) {
		this.seq  = seq;
		this.type = MenuType.get(type);
		this.key  = key;
		this.title= title;
		this.image= image;
		this.x    = x;
		this.y    = y;
		this.page = page;
	}
	
	public override string ToString () {
		return string.Format("Seq={0} Type{1} Key={2} Title={3} Image={4} X={5} Y={6} Page={7}", seq, type.ToString(), key, title, image, x, y, page);
	}
}
