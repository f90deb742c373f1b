/*
 * Turns tag-delimited menu text into menu objects, using TagUtils lookups keyed by the static JTag
 * fields. parseMenuD and parseMenu wrap the work in a ResultHeader. Null or whitespace input
 * yields code 901, and a TagParseException that reaches their catch yields 902 with its message.
 * Otherwise the code is 000, or for parseMenu with a header, the code read from the text. makeMenu
 * builds a Menu from the same helpers without any header. The single-value helpers swallow a
 * TagParseException and return null or 0, while the list helpers log it and return null or empty
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuParser
{
	/// <summary>
	/// Header tags; parseMenu reads the code and message tags only when havingHeader is true.
	/// </summary>
	private static readonly JTag Tag_CODE = new JTag ("code");
	private static readonly JTag Tag_MSG = new JTag ("msg");
	private static readonly JTag Tag_MESSAGE = new JTag ("message");

	private static readonly JTag Tag_MENU = new JTag ("menu");
	/// <summary>
	/// Each match of this tag yields one item string for makeMenuItemds and makeMenuItems.
	/// </summary>
	private static readonly JTag Tag_MENUITEM = new JTag ("menuitem");
	/// <summary>
	/// The child tags below are searched inside one menuitem's text. A name that is also used at
	/// document level, such as title or image, is told apart only by which string it is searched
	/// in.
	/// </summary>
	public static readonly JTag Tag_MENUITEM_TYPE = new JTag ("type");
	public static readonly JTag Tag_MENUITEM_SEQ = new JTag ("seq");
	public static readonly JTag Tag_MENUITEM_MENUKEY = new JTag ("menukey");
	public static readonly JTag Tag_MENUITEM_KEY = new JTag ("key");
	public static readonly JTag Tag_MENUITEM_IMAGE = new JTag ("image");
	public static readonly JTag Tag_MENUITEM_AUDIO = new JTag ("audio");
	public static readonly JTag Tag_MENUITEM_TITLE = new JTag ("title");
	public static readonly JTag Tag_MENUITEM_SUBTITLE = new JTag ("subtitle");
	public static readonly JTag Tag_MENUITEM_TEXT = new JTag ("text");
	public static readonly JTag Tag_MENUITEM_STYLES = new JTag ("styles");
	public static readonly JTag Tag_MENUITEM_TEXTPARAMS = new JTag ("textparams");
	public static readonly JTag Tag_MENUITEM_NAME = new JTag ("name");
	public static readonly JTag Tag_MENUITEM_VER = new JTag ("ver");
	public static readonly JTag Tag_MENUITEM_DATA = new JTag ("data");
	/// <summary>
	/// x, y and page are not read as tags. Their names are used as keys inside the data tag's text,
	/// passed to StringUtils with "=" and ";" as separators.
	/// </summary>
	public static readonly JTag Tag_MENUITEM_X = new JTag ("x");
	public static readonly JTag Tag_MENUITEM_Y = new JTag ("y");
	public static readonly JTag Tag_MENUITEM_PAGE = new JTag ("page");
	public static readonly JTag Tag_MENUITEM_PHONECALLX = new JTag ("phonecallx");
	public static readonly JTag Tag_MENUITEM_PHONECALLY = new JTag ("phonecally");
	public static readonly JTag Tag_MENUITEM_SMSX = new JTag ("smsx");
	public static readonly JTag Tag_MENUITEM_SMSY = new JTag ("smsy");
	public static readonly JTag Tag_MENUITEM_EPOINT = new JTag ("epoint");
	public static readonly JTag Tag_MENUITEM_SUBTYPE = new JTag ("subtype");
	public static readonly JTag Tag_MENUITEM_PRICE = new JTag ("price");
	public static readonly JTag Tag_MENUITEM_COVER_IMAGE = new JTag ("cover_image");
	public static readonly JTag Tag_MENUITEM_WWWPLAN = new JTag ("wwwplan");
	public static readonly JTag Tag_MENUITEM_ARLEVEL = new JTag ("arlevel");
	public static readonly JTag Tag_MENUITEM_RATE = new JTag ("rate");

	/// <summary>
	/// The child tags of aniitem are read only within one aniitem block's text.
	/// </summary>
	private static readonly JTag Tag_ANIITEM = new JTag ("aniitem");
	private static readonly JTag Tag_ANIITEM_NAME = new JTag ("name");
	private static readonly JTag Tag_ANIITEM_VER = new JTag ("ver");
	private static readonly JTag Tag_ANIITEM_IMAGE = new JTag ("image");
	private static readonly JTag Tag_ANIITEM_EFFECT = new JTag ("effect");
	private static readonly JTag Tag_ANIITEM_EPARAMS = new JTag ("eparams");

	/// <summary>
	/// Document-level tags, read from the whole input by the single-value helpers.
	/// </summary>
	private static readonly JTag Tag_MENUIDX = new JTag ("menuidx");
	private static readonly JTag Tag_PAGECNT = new JTag ("pagecnt");
	private static readonly JTag Tag_COMMENT = new JTag ("comment");
	private static readonly JTag Tag_TITLE = new JTag ("title");
	private static readonly JTag Tag_BGITEM = new JTag ("bgitem");
	private static readonly JTag Tag_BGITEM_NAME = new JTag ("name");
	private static readonly JTag Tag_BGITEM_VER = new JTag ("ver");
	private static readonly JTag Tag_BGITEM_IMAGE = new JTag ("image");
	public static readonly JTag Tag_BGITEM_SHADOW = new JTag ("shadow");


	/// <summary>
	/// Both codes pass isSucc. When parseMenuD or parseMenu report success themselves, they write
	/// CODE_SUCCESS.
	/// </summary>
	public const string CODE_SUCCESS = "000";
	public const string CODE_SUCCESS2 = "00";

	/// <summary>
	/// The helpers catch their own tag failures, so a missing menuidx, title or comment comes back
	/// null. A missing or non-numeric pagecnt comes back 0 instead of failing the whole parse.
	/// </summary>
	public static MenuD parseMenuD (string body)
	{	
		if (body == null || body.Trim ().Equals (""))
			return new MenuD (new ResultHeader ("901", "No data to parse."));
			
		try {
			string id = makeMenuidx (body);
			string title = makeTitle (body);
			int pagecnt = makePagecnt (body);
			string comment = makeComment (body);
			// Key holds the items without an action and Value holds the actionable ones; see
			// makeMenuItemds.
			KeyValuePair<List<MenuItemD>, List<MenuItemD>> items = makeMenuItemds (body);
			return new MenuD (new ResultHeader (CODE_SUCCESS, "OK"), id, title, pagecnt, comment, items.Key, items.Value);
		} catch (TagParseException e) {
			return new MenuD (new ResultHeader ("902", e.Message));
		}	
	}

	/// <summary>
	/// With havingHeader, the code and message are read from the text. Any code other than 000 or
	/// 00 returns a header-only ResultMenu with no menu content. Without a header, success is
	/// assumed. A TagParseException while reading the header tags becomes code 902.
	/// </summary>
	public static ResultMenu parseMenu (string b, bool havingHeader, bool immediateParsing = false)
	{
		if (b == null || b.Trim ().Equals (""))
			return new ResultMenu (new ResultHeader ("901", "No data to parse."));
		try {
			string code = null;
			string msg = null;
			if (havingHeader) {
				code = TagUtils.getInside (b, Tag_CODE); 
				msg = TagUtils.getInside (b, Tag_MESSAGE); 
				if (!isSucc (code))
					return new ResultMenu (new ResultHeader (code, msg));
			} else {
				code = CODE_SUCCESS;
				msg = "OK";
			}
			string title = makeTitle (b);
			List<BgItem> bgitems = makeBgItems (b);
			// immediateParsing is passed through, so each MenuItem is either parsed now or only
			// constructed.
			List<MenuItem> menuitems = makeMenuItems (b, immediateParsing);
			List<AniItem> aniitems = makeAniItems (b);
			return new ResultMenu (new ResultHeader (code, msg), title, bgitems, menuitems, aniitems);
		} catch (TagParseException e) {
			return new ResultMenu (new ResultHeader ("902", e.Message));
		}	
	}

	/// <summary>
	/// Extracts the same content as parseMenu, but with no header or empty-input check, and
	/// attaches the caller's bookmark. For null or whitespace xml, the list helpers return null
	/// lists.
	/// </summary>
	public static Menu makeMenu (string xml, string bookmark, bool immediateParsing = false)
	{
		string title = makeTitle (xml);
		List<BgItem> bgitems = makeBgItems (xml);
		List<MenuItem> menuitems = makeMenuItems (xml, immediateParsing);
		List<AniItem> aniitems = makeAniItems (xml);
		return new Menu (
			title,
			bgitems,
			menuitems,
			bookmark,
			aniitems
		);
	}

	public static string makeMenuidx (string xml)
	{
		string res = null;
		try {
			res = TagUtils.getInside (xml, Tag_MENUIDX);
		} catch (TagParseException) {
		}
		return res;
	}

	/// <summary>
	/// A missing tag leaves res null, so int.TryParse fails and cnt stays 0. For example, "12"
	/// gives 12, while "12a" or an absent tag gives 0.
	/// </summary>
	public static int makePagecnt (string xml)
	{
		string res = null;
		try {
			res = TagUtils.getInside (xml, Tag_PAGECNT);
		} catch (TagParseException) {
		}
		int cnt = 0;
		int.TryParse (res, out cnt);
		return cnt;
	}

	public static string makeComment (string xml)
	{
		string res = null;
		try {
			res = TagUtils.getInside (xml, Tag_COMMENT);
		} catch (TagParseException) {
		}
		return res;
	}

	public static string makeTitle (string xml)
	{
		string res = null;
		try {
			res = TagUtils.getInside (xml, Tag_TITLE);
		} catch (TagParseException) {
		}
		return res;
	}

	/// <summary>
	/// Name and ver are optional for each item, but image is not. A TagParseException while reading
	/// image leaves the loop, is logged, and makes the whole result null instead of skipping that
	/// one item.
	/// </summary>
	public static List<BgItem> makeBgItems (string xml)
	{
		if (xml == null || xml.Trim ().Equals (""))
			return null;
		try {
			List<string> sList = TagUtils.getInsideList (xml, Tag_BGITEM);
			List<BgItem> list = new List<BgItem> ();
			foreach (string s in sList) {
				string name = null;
				try {
					name = TagUtils.getInside (s, Tag_BGITEM_NAME);
				} catch (TagParseException) {

				}
				int? ver = null;
				try {
					ver = TagUtils.getInsideInt (s, Tag_BGITEM_VER);
				} catch (TagParseException) {

				}
				string image = TagUtils.getInside (s, Tag_BGITEM_IMAGE);
				BgItem bi = new BgItem (name, ver, image);
				list.Add (bi);
			}
			return list;
		} catch (TagParseException e) {
			Debug.Log (e.Message);
			return null;
		}
	}

	/// <summary>
	/// Missing fields take defaults: type, key, title and image become null, and seq becomes 0,
	/// also when its text is not an integer. x and y become 0 and page becomes -1.
	/// </summary>
	public static KeyValuePair<List<MenuItemD>, List<MenuItemD>> makeMenuItemds (string xml)
	{
		if (xml == null || xml.Trim ().Equals (""))
			return new KeyValuePair<List<MenuItemD>, List<MenuItemD>> (new List<MenuItemD> (), 
			                                                           new List<MenuItemD> ());
		
		try {
			
			List<MenuItemD> list = new List<MenuItemD> ();
			List<MenuItemD> alist = new List<MenuItemD>();
			foreach (string s in TagUtils.getInsideList (xml, Tag_MENUITEM)) {
				string type = null;
				try {
					type = TagUtils.getInside (s, Tag_MENUITEM_TYPE);
				} catch (TagParseException) {
					
				}
				int seq = 0;
				try {
					int.TryParse (TagUtils.getInside (s, Tag_MENUITEM_SEQ), out seq);
				} catch (TagParseException) {
					
				}
				string key = null;
				try {
					key = TagUtils.getInside (s, Tag_MENUITEM_KEY);
				} catch (TagParseException) {
					
				}
				string title = null;
				try {
					title = TagUtils.getInside (s, Tag_MENUITEM_TITLE);
				} catch (TagParseException) {

				}
				string image = null;
				try {
					image = TagUtils.getInside (s, Tag_MENUITEM_IMAGE);
				} catch (TagParseException) {
				
				}
				int? x = null, y = null, page = null;
				string menuItemData = null;
				try {
					menuItemData = TagUtils.getInside (s, Tag_MENUITEM_DATA);
				} catch (TagParseException) {
					
				}
				// x, y and page are all looked up in the one data string by key name. Any value
				// that comes back null is replaced by its default below.
				if (menuItemData != null) {
					x = StringUtils.getIntegerValueFromLine (menuItemData, Tag_MENUITEM_X.getTagName (), "=", ";");
					y = StringUtils.getIntegerValueFromLine (menuItemData, Tag_MENUITEM_Y.getTagName (), "=", ";");
					page = StringUtils.getIntegerValueFromLine (menuItemData, Tag_MENUITEM_PAGE.getTagName (), "=", ";");
				}
				// Without a data tag, the item gets x 0, y 0 and page -1; page defaults to -1, not
				// 0.
				MenuItemD itemd = new MenuItemD (seq, type, key, title, image, 
				                                 ((x == null) ? 0 : (int)x),
				                                 ((y == null) ? 0 : (int)y),
				                                 ((page == null) ? -1 : (int)page)
				                                 );
				// Items typed NOACTION, or with a null or empty key, go to the first list.
				// Everything else goes to the second. For example, an item of any type with no key
				// tag lands in the first list.
				if (itemd.type.equals (MenuType.NOACTION)
					|| String.IsNullOrEmpty(key))
					list.Add (itemd);
				else{
                    alist.Add (itemd);
				}
			}
			return new KeyValuePair<List<MenuItemD>,List<MenuItemD>>(list,alist);
		} catch (TagParseException e) {
			Debug.Log (e.Message);
			return new KeyValuePair<List<MenuItemD>, List<MenuItemD>> (new List<MenuItemD> (), 
			                                                           new List<MenuItemD> ());
		}
	}

	/// <summary>
	/// Returns null for null or whitespace input, and also when the menuitem list lookup throws,
	/// which is logged. Otherwise it returns one MenuItem per block, in the order getInsideList
	/// returns them.
	/// </summary>
	public static List<MenuItem> makeMenuItems (string xml, bool immediateParsing = false)
	{
		if (xml == null || xml.Trim ().Equals (""))
			return null;
		
		try {
			List<string> sItemList = TagUtils.getInsideList (xml, Tag_MENUITEM);
			List<MenuItem> list = new List<MenuItem> ();
			// With immediateParsing, Parsing is called on each item before it is added. Otherwise
			// only the constructor runs on the block text.
			if (immediateParsing) {
				foreach (string s in sItemList) {
					MenuItem mi = new MenuItem (s);
					mi.Parsing ();
					list.Add (mi);
				}
			} else {
				foreach (string s in sItemList) {
					MenuItem mi = new MenuItem (s);
					list.Add (mi);
				}
			}
			return list;
		} catch (TagParseException e) {
			Debug.Log (e.Message);
			return null;
		}
	}

	/// <summary>
	/// Unlike the other fields, name is required. A TagParseException while reading it exits the
	/// loop, and the whole method returns null after logging. Ver, effect, eparams and image
	/// default to null.
	/// </summary>
	public static List<AniItem> makeAniItems (string xml)
	{
		if (xml == null || xml.Trim ().Equals (""))
			return null;
		
		try {
			List<string> sList = TagUtils.getInsideList (xml, Tag_ANIITEM);
			List<AniItem> list = new List<AniItem> ();
			foreach (string s in sList) {
				string name = TagUtils.getInside (s, Tag_ANIITEM_NAME);
				int? ver = null;
				try {
					ver = TagUtils.getInsideInt (s, Tag_ANIITEM_VER);
				} catch (TagParseException) {

				}
				string effect = null;
				try {
					effect = TagUtils.getInside (s, Tag_ANIITEM_EFFECT);
				} catch (TagParseException) {

				}
				string eparams = null;
				try {
					eparams = TagUtils.getInside (s, Tag_ANIITEM_EPARAMS);
				} catch (TagParseException) {
					
				}
				string image = null;
				try {
					image = TagUtils.getInside (s, Tag_ANIITEM_IMAGE);
				} catch (TagParseException) {

				}
				AniItem bi = new AniItem (name, ver, image, effect, eparams);
				list.Add (bi);
			}
			return list;
		} catch (TagParseException e) {
			Debug.Log (e.Message);
			return null;
		}
	}

	/// <summary>
	/// Accepts exactly "000" or "00" with no trimming. So " 000" fails here, while
	/// ResultHeader.isSucc, which trims first, accepts it.
	/// </summary>
	public static bool isSucc (string code)
	{
		return code != null && (code.Equals (CODE_SUCCESS) || code.Equals (CODE_SUCCESS2));
	}

}
