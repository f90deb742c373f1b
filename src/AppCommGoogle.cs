/*
 * Sends login and Google purchase requests to the server and turns the replies into
 * ResultSaveLogin and ResultSavePurchase objects. Each request method wraps an M03Header or
 * C01Header in a NewRequest, sends it through AppComm.getResponse3 or HttpComm.sendPost, and
 * passes the parsed result to the caller's callback. parseLogin has two forms: one reads an
 * already parsed UserHeader, the other cuts tags out of a raw reply string with TagUtils. A reply
 * code that is neither CODE_SUCCESS nor accepted by MenuParser.isSucc yields a result carrying
 * only that code and message.
 */
using System;
using UnityEngine;
using System.Xml;

public class AppCommGoogle {
	public static bool isTesting = false;

	/// <summary>
	/// These tag descriptors are used only by the string form of parseLogin, to find each element
	/// in the raw reply.
	/// </summary>
	private static readonly JTag JTag_XML = new JTag("xml");
	private static readonly JTag JTag_CODE = new JTag("code");
	private static readonly JTag JTag_MSG = new JTag("msg");
	private static readonly JTag JTag_USERIDX = new JTag("useridx");
	private static readonly JTag JTag_USERNAME = new JTag("username");
	private static readonly JTag JTag_TKTNAME = new JTag("tktname");
	private static readonly JTag JTag_ENDDATE = new JTag("enddate");
	private static readonly JTag JTag_LEFTDAY = new JTag("leftday");

	private const string URL_LOGIN      = "https://www.vocabstudy.example/flashxml/appxml/login_google.php";
	private const string URL_LOGIN_TEST = "https://www.vocabstudy.example/flashxml/appxml/testing/login_google.php";

	private const string URL_PURCHASE      = "https://www.vocabstudy.example/flashxml/appxml/purchase_google.php";
	private const string URL_PURCHASE_TEST = "https://www.vocabstudy.example/flashxml/appxml/testing/purchase_google.php";

	private const string sdf = "yyyy-MM-dd hh:mm:ss";

	public AppCommGoogle() {}

	public static void getResultSaveLogin(string appname, string googleEmail,
		string googleName, string add, Action<ResultSaveLogin> callback)
	{
		// The header carries the Google email and name, the icon from the ProfileDialog singleton,
		// and the stored "logintype" preference, which is "none" when it was never set.
		AppComm.getResponse3 (new NewRequest (new M03Header (
			googleEmail, googleName, Scenegleton<ProfileDialog>.Instance.MyIcon, PlayerPrefs.GetString ("logintype", "none"))), 
			delegate(NewHeader header) {
				// If the reply header is any other type, the callback is never called, so the
				// caller gets no result at all.
				if (header is M03Header) {
					callback(parseLogin(header as M03Header));
				}
			}, "로그인 중...");
		 
	}


	public static void getResultGroupLogin(string id, string password, 
		string nick, string icon, Action<ResultSaveLogin> callback)
	{
		// Same flow as getResultSaveLogin, except the header is built from the given id, password,
		// nick and icon plus a fixed login type string.
		AppComm.getResponse3 (new NewRequest (new M03Header (
			id, password, nick, icon, "dorlebex")), 
			delegate(NewHeader header) {
				if (header is M03Header) {
					callback(parseLogin(header as M03Header));
				}
			}, "로그인 중...");
	}

	public static ResultSaveLogin parseLogin(UserHeader login) {
		Debug.LogError("parseLogin... \r\n");
		string code = login.ServiceError.code;
		string msg = login.ServiceError.message;
		// A code passes if it equals CODE_SUCCESS or if MenuParser.isSucc accepts it; otherwise
		// only the code and message are returned, and no user fields are read.
		if (!code.Equals(ResultSaveLogin.CODE_SUCCESS) 
			&& !MenuParser.isSucc(code)) {
			Debug.LogError("ERR " + code);
			return new ResultSaveLogin(code, msg);
		}

		int? userIdx = login.GetIntegerValue(login.UserNode, "useridx");
		// The user name is taken from GLogin.googleName, not from the reply.
		string userName = GLogin.googleName;
		string customName = login.GetStringValue(login.UserNode, "name");
		string icon = login.GetStringValue(login.UserNode, "icon");

		string tktName = null;
		string endDate = null;
		int? leftDay = null;
		// Only the first coupon whose coupon_cover_range is "ALL" fills the ticket fields, and the
		// loop stops there; if none matches, they stay null.
		if (login.CouponNodeList != null)
		{
			for(int i=0; i<login.CouponNodeList.Count; i++)
			{
				XmlNode parentNode = login.GetChildNode(login.CouponNodeList, i);
				if (login.GetStringValue(parentNode, "coupon_cover_range") == "ALL")
				{
					XmlNode child = login.GetSubNode(parentNode, "coupon");
					tktName = login.GetStringValue(child, "cpn_name");
					endDate = login.GetStringValue(child, "cpn_enddate");
					leftDay = login.GetIntegerValue(child, "cpn_leftdat");
					break;
				}
			}
		}

		// Hands the whole header to the main screen's coupon list, but only when that screen
		// exists; this runs on every successful parse, before the result is built.
		if (Screenton<ScreenMain>.Instance != null) {
			Screenton<ScreenMain>.Instance.CouponList (login);
		}

		// A missing left-day value becomes -1, which hasLeftDay on the result reports as false.
		return new ResultSaveLogin(code, msg, userIdx, userName, customName, icon, 
			tktName, endDate, 
			!leftDay.HasValue ? -1 : leftDay,
			login.GetStringValue(login.UserNode, "ssid"));
	}

	/// <summary>
	/// A null or whitespace-only reply gives code "501" without parsing, and a TagParseException
	/// from any tag lookup gives code "502" with the exception's message.
	/// </summary>
	public static ResultSaveLogin parseLogin(string b) 
	{
		if (b == null || string.IsNullOrEmpty (b.Trim ())) {
			return new ResultSaveLogin ("501", "파싱할 데이타가 없습니다.");
		}
		Debug.LogError ("parseLogin... \r\n" + b);
		try {
			// Every later lookup searches only inside the outer xml element.
			b = TagUtils.getInside (b, JTag_XML);
			string code = TagUtils.getInside (b, JTag_CODE);
			string msg  = TagUtils.getInside (b, JTag_MSG);

			if (!code.Equals (ResultSaveLogin.CODE_SUCCESS) && !MenuParser.isSucc(code)) {
				Debug.LogError ("ERR " + code);
				return new ResultSaveLogin (code, msg);
			}

			// Optional fields fall back to defaults: user index 0, left days -1, and null for the
			// strings. Custom name and icon are always null and ssid is empty in this form.
			int    userIdx  = TagUtils.getInsideInt (b, JTag_USERIDX, 0);
			string userName = TagUtils.getInsideString (b, JTag_USERNAME, null);
			string tktName  = TagUtils.getInsideString (b, JTag_TKTNAME, null);
			string endDate  = TagUtils.getInsideString (b, JTag_ENDDATE, null);
			int    leftDay  = TagUtils.getInsideInt (b, JTag_LEFTDAY, -1);

			return new ResultSaveLogin (code, msg, userIdx, userName, null, null, tktName, endDate, leftDay, "");
		} catch (TagParseException e) {
			return new ResultSaveLogin ("502", e.Message);
		}
	}

	public static void getResultGooglePurchase(int? useridx, 
		string appname, string purResult, string itemType, 
		string sku, string orderID, string googleEmail,
		string googleName, string device, Action<ResultSavePurchase> callback)
	{
		NewRequest request = new NewRequest (new C01Header(purResult, sku, orderID, googleEmail, googleName));
		// The reply XML is loaded back into the same request object and its header is parsed; when
		// the reply is null, the callback is never invoked.
		HttpComm.sendPost("https://www.vocabstudy.example/flashxml/appxml2/packet2_mc.jsp", request.toXml(), delegate(string xml) {
			if (xml != null) {
				request.fromXml(xml);
				callback(parseGooglePurchase(request.header));
			}
		}, false, false, null);
	}

	private static ResultSavePurchase parseGooglePurchase(NewHeader header) {
		// A null header or a missing service error gives code "901"; otherwise the service error's
		// code and message are copied.
		if (header == null || header.ServiceError == null) {
			return new ResultSavePurchase (new Google.ResultHeader ("901", "No data to parse."));
		} else {
			return new ResultSavePurchase (new Google.ResultHeader (header.ServiceError.code, header.ServiceError.message));
		}
	}
}
