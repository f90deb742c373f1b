/*
 * Carries the parsed main menu: upgrade flag, title, message, part index, school, reference, user
 * index and name, menu items and extra data. The constructor trims the title and message when they
 * are not null and stores everything else unchanged. getMasterPhone returns the extra phone value
 * only when extra exists and StringUtils.isNullOrBlank rejects the phone; otherwise it returns
 * null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 메뉴 목록에 대한 정보
/// </summary>
public class ResultMainmenu {
	private bool upgrade;
	private string title;
	private string msg;
	private int partidx;
	private string school;
	/// <summary>
	/// Returned by getRef.
	/// </summary>
	private string re;
	private string useridx;
	private string username;
	private List<MenuItem> menuItems;
	private ResultExtra resultExtra;

	public ResultMainmenu(bool upgrade, string title, string msg, int partidx, string school,
		string re, string useridx, string username, List<MenuItem> menuItems, ResultExtra resultExtra) {
		this.upgrade = upgrade;
		this.title = title;
		if (this.title != null) {
			this.title = this.title.Trim();
		}
		this.msg = msg;
		if (this.msg != null) {
			this.msg = this.msg.Trim ();
		}
		this.partidx = partidx;
		this.school = school;
		this.re = re;
		this.useridx = useridx;
		this.username = username;
		this.menuItems = menuItems;
		this.resultExtra = resultExtra;
	}

	public bool isUpgrade() {
		return this.upgrade;
	}

	public string getTitle() {
		return this.title;
	}

	public string getMsg() {
		return this.msg;
	}

	public int getPartidx() {
		return this.partidx;
	}

	public string getSchool() {
		return this.school;
	}

	public string getRef() {
		return this.re;
	}

	public string getUseridx() {
		return this.useridx;
	}

	public string getUsername() {
		return this.username;
	}

	public List<MenuItem> getMenuItems() {
		return this.menuItems;
	}

	public ResultExtra getResultExtra() {
		return this.resultExtra;
	}

	public string getMasterPhone() {
		if (this.resultExtra != null && !StringUtils.isNullOrBlank (resultExtra.masterPhone)) {
			return resultExtra.masterPhone;
		} else {
			return null;
		}
	}

	/// <summary>
	/// The text is labelled ResultCheck and leaves out username; a null menu list prints as an
	/// empty string through the "" + concatenation.
	/// </summary>
	public override string ToString() {
		return "ResultCheck [upgrade=" + upgrade + ", title=" + title + ", msg=" + msg +
			", partidx=" + partidx + ", school=" + school + ", ref=" + re + ", useridx=" + useridx +
			", menuItems=" + ("" + menuItems) + ", extra=" + resultExtra + "]";
	}
}
