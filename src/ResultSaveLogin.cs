/*
 * Holds a parsed login reply: result code and message, user index, session id, names, icon and
 * coupon ticket data. isSucc accepts only the current CODE_SUCCESS value, even though
 * AppCommGoogle.parseLogin also lets codes accepted by MenuParser.isSucc through to the full
 * constructor. The two-argument constructor is the failure form and leaves every user field null
 * with an empty session id.
 */
using System;

public class ResultSaveLogin : ResultLogin {
	public static string CODE_SUCCESS = "100";
	public static string CODE_INVALID_MD5    = "201";
	public static string CODE_INVALID_UID      = "202";
	public static string CODE_INVALID_USERNAME = "203";
	public static string CODE_WRONG_MD5      = "301";

	private string code;
	private string msg;
	private int?   userIdx;
	private string ssid;
	private string userName;
	private string customName;
    private string icon;
	private string tktName;
	private string endDate;
	/// <summary>
	/// AppCommGoogle.parseLogin stores -1 here when the reply has no left-day value.
	/// </summary>
	private int?   leftDay;

	 public ResultSaveLogin(string code, string msg)
		: this(code, msg, null, null, null, null, null, null, null, "") {
	}

	public ResultSaveLogin(string code, string msg, int? userIdx, string userName,
         string customName, string icon, string tktName, string endDate, int? leftDay, string ssid) {
        this.code = code;
        this.msg = msg;;
		this.userIdx = userIdx;
		this.userName = userName;
		this.customName = customName;
        this.icon = icon;
		this.tktName = tktName;
		this.endDate = endDate;
		this.leftDay = leftDay;
		this.ssid = ssid;
	}

	public bool isSucc() {
		return code != null && code.Equals(CODE_SUCCESS);
	}

	public string getCode() {
		return code;
	}

	public string getMessage() {
		return msg;
	}

	public int? getUseridx() {
		return userIdx;
	}

	public string getSSID() {
		return ssid;
	}

	public string getUserName() {
		return userName;
	}

	public string getCustomName() {
		return customName;
	}

	public void setCustomName(string name) {
		customName = name;
	}

    public string getIcon()
    {
        return icon;
    }
    public void setIcon(string icon)
    {
        this.icon = icon;
    }
    
	public string getTktName() {
		return tktName;
	}

	public string getEndDate() {
		return endDate;
	}

	public int? getLeftDay() {
		return leftDay;
	}

	/// <summary>
	/// Returns true only for 0 or more; the -1 stored for a missing value gives false.
	/// </summary>
	public bool hasLeftDay() {
		return leftDay != null && leftDay >= 0;
	}

	/// <summary>
	/// Only fields that are not null are added, and ssid, customName and icon are never included.
	/// </summary>
	public override string ToString() {
		AddedString builder = new AddedString (", ");
		if (code != null)
			builder.append("code=" + code);
		if (msg != null)
			builder.append("msg=" + msg);
		if (userIdx != null)
			builder.append("userIdx=" + userIdx);
		if (userName != null)
			builder.append("userName=" + userName);
		if (tktName != null)
			builder.append("tktName=" + tktName);
		if (endDate != null)
			builder.append("endDate=" + endDate);
		if (leftDay != null)
			builder.append("leftDay=" + leftDay);
		return builder.toString ();
	}

	/// <summary>
	/// Returns the same value as getUserName. It is not built from a name and email pair as in
	/// ResultLoginDorlebex.
	/// </summary>
	public string getFullName() {
		return userName;
	}

	/// <summary>
	/// Always returns "NO" here, whereas ResultLoginDorlebex returns null.
	/// </summary>
	public string getOrgName() {
		return "NO";
	}
}
