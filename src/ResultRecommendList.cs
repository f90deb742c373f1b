/*
 * Holds a recommendation list with a required header and an optional title. It can render the list
 * as an XML-style string or split it into a Menu with one item per page of entries. Values are
 * appended to the markup as they are.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class ResultRecommendList {

	private ResultHeader header;
	private string title;
	private List<RcmMan> list;

    public ResultRecommendList(ResultHeader header) : this(header, null, null) {
	}


	public ResultRecommendList(ResultHeader header, string title, List<RcmMan> 	list) {
		// Fails at construction, so the delegating methods below can use the header without null
		// checks.
		if (header == null) {
			throw new ArgumentException ("header is null");
		}

		this.header = header;
		this.title = title;
		this.list = list;
	}

	public bool isSucc() {
		return header.isSucc ();
	}

	public string getCode() {
		return header.getCode ();
	}

	public string getMessage () {
		return header.getMessage ();
	}

	public string getTitle() {
		return title;
	}

	public List<RcmMan> getList() {
		return list;
	}

	public  string toString() {
		var buf = new StringBuilder ();
		buf.Append(header.toString());
		buf.Append (", title=" + title);

		if (list != null) {		
			foreach (var man in list) {
				buf.Append (", RcmMan=[" + man +"]");
			}
		}

		return buf.ToString ();
	}

	public string toXml() {
		var buf = new StringBuilder ();
		buf.Append ("<RcmManList>\r\n");
		if (title != null) {
			buf.Append ("\t<title>").Append (title).Append ("</title>\r\n");
		}

		if (list != null && list.Count > 0) {
			foreach (var man in list)  {
				buf.Append ("\t<RcmMan>\r\n");
				buf.Append ("\t\t<name>").Append (man.getName ()).Append ("</name>\r\n");
				buf.Append ("\t\t<year>").Append (man.getYear ()).Append ("</year>\r\n");
				buf.Append ("\t\t<date>").Append (man.getDate ()).Append ("</date>\r\n");
				buf.Append ("\t</RcmMan>\r\n");
			}
		}

		buf.Append ("</RcmManList>\r\n");

		return buf.ToString ();
	}

	public int getCnt() {
		if (list == null) {
			return 0;
		}

		return list.Count;
	}

	/// <summary>
	/// Out-of-range or negative indices, and a null list, return null.
	/// </summary>
	public RcmMan get(int idx) {
		if (list == null || list.Count <= idx || idx < 0) {
			return null;
		}

		return list [idx];
	}

	public Menu toMenu(string bgImage) {
		var bgItems = new List<BgItem> ();

		if (bgImage != null) {
			bgItems.Add (new BgItem ("bg1", 1, bgImage));
		}

		var menuItems = new List<MenuItem> ();
		// Each menu item holds up to 12 entries. With 25 entries, the items are rcm0, rcm12 and
		// rcm24, holding 12, 12 and 1 entries.
		var pageLen = 12;

		if (list != null) {
			for (int i=0; i < list.Count; i += pageLen) {
				var item = new MenuItem (MenuType.NOACTION, null);
				item.setName ("rcm" + i);
				// The integer Range excludes its upper bound, so the version is a random value
				// from 0 to 99999.
				item.setVer(Random.Range (0, 100000));
				menuItems.Add (item);

				for (int j=i; j < list.Count && j < i + pageLen; j++) {
					var rcmMan = list [j];
					// Appends each entry's XML to the item's text. The first append starts from an
					// empty string because the text begins as null.
					item.setText ((item.getText () != null ? item.getText () : "") + rcmMan.toXml ());
				}
			}
		}

		var m = new Menu (title, bgItems, menuItems, null, null);
		return m;
	}
}
