/*
 * Runs the account screen: login and logout, a coupon box, a store of product buttons, a refund
 * policy page, a login notice page and a recommended-word list. The screen is always in one
 * SubMenu state. Setting subMenu installs the matching DoGame_ handler as currDoGame, and
 * PushButton sends each press to the PushButton_ handler for that state. The recommended list
 * borrows ScreenMain's SlideMenu, restyles it once the server data arrives, and OffRcmList must
 * restore it before leaving that state. Login data arrives asynchronously in
 * GameMain.resultSaveLogin, and coroutines wait for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScreenLoginPurchase : Screenton<ScreenLoginPurchase> {

	/// <summary>
	/// Log tag, prefixed with the app name so this screen's lines can be filtered.
	/// </summary>
	public static readonly string TAG = AppConfig.APPNAME + ".ScreenLoginPurchase";

	public UnityEngine.UI.Image BSprite;

	public UnityEngine.UI.Image Spr_logins;

	public GameObject Home;

	//로그인 정보
	public Button Btn_login;
	public Button Btn_logout;
	public UnityEngine.UI.Image Panel_login;
	public UnityEngine.UI.Image Panel_profile;
	public Text Profile;

	//버튼 모음
	public UnityEngine.UI.Image Spr_submenu_bg;
	public GameObject Btn_submenus;	
	public Button Btn_submenu_01;
	public Button Btn_submenu_02;
	public Button Btn_submenu_03;
	public Button Btn_submenu_04;
	
	//구매하기
	public Text Panel_purchase;
	public UnityEngine.UI.Image Panel_purchase_ios;
	public GameObject Panel_purchase_bottom;
	public GameObject Panel_purchase_bottom_ios;
	public UnityEngine.UI.Image Spr_purchase;
	public GridLayoutGroup Btn_purchases;
	public GameObject Btn_purchase;
	public Button Btn_purchase_m06;
	public Button Btn_purchase_m12;
	public Button Btn_purchase_m24;

	//쿠폰

	public UnityEngine.UI.Image Panel_coupon;
	public InputField Coupon_input;

	//환불!
	public Text Refund_policy;
	public UnityEngine.UI.Image Refund_policy_ios;
	public UnityEngine.UI.Image Spr_refund;
	public Button Btn_refund;
	
	//추천 목록!
	public UnityEngine.UI.Image Panel_rcm;
	public UnityEngine.UI.Image Spr_no_rcm_list;

	//로그인을 하지 않았을 때의 설명
	public Text Panel_login_notice;
	
	/// <summary>
	/// One purchasable item; productID is also used as the name of its button, which is how a press
	/// is matched back to the item.
	/// </summary>
	public class Product {
		public string productID;
		public string title;
		public string url;
		public Product(string productID, string title, string url) {
			this.productID = productID;
			this.title = title;
			this.url = url;
		}
	}
	public List<Product> products = new List<Product>();

	private SubMenu subMenuValue;
	/// <summary>
	/// Only swaps currDoGame when the value differs from the stored one, so assigning the current
	/// state again keeps whatever handler is already installed; the value itself is always stored.
	/// </summary>
	public SubMenu subMenu { get=> subMenuValue; set {
		if (subMenuValue != value) {
			if (value == SubMenu.DEFAULT)
				currDoGame = DoGame_default;
			else if (value == SubMenu.PURCHASE)
				currDoGame = DoGame_purchase;
			else if (value == SubMenu.REFUND)
				currDoGame = DoGame_refund;
			else if (value == SubMenu.RCM_LIST)
				currDoGame = DoGame_rcmlist;
			else if (value == SubMenu.LOGIN_NOTICE)
				currDoGame = DoGame_login_notice;
		}
		subMenuValue = value;
	}}
	/// <summary>
	/// State applied on every appearance by onAppear; can be set in the inspector.
	/// </summary>
	public SubMenu StartSubMenu = SubMenu.DEFAULT;
	public UnityEngine.UI.Image Spr_ok;
	public Button Btn_ok;
	public Button Btn_ok_coupon;
	public GameObject Btn_back;
	private const int login_x1 = 655;
	private bool rcmlist_data_ready = false;
	private SlideMenu slideMenu;
	private Coroutine waitRcmListRoutine;

	public enum SubMenu { DEFAULT, RCM_LIST, PURCHASE, REFUND, LOGIN_NOTICE }

	// Update is called once per frame
	void Update()
    {
		// Forces the first submenu button's image back to opaque white every frame, overriding any
		// tint applied by its Button transitions.
		Btn_submenu_01.image.color = new Color(1, 1, 1, 1);
	}

	protected override void LoadScreenDataInternal() {
		
		Log.i(TAG, "ScreenLoginPurchase.LoadDataInternal()");
		//로그인에 대한 설명
		Panel_login_notice.text = string.Format("■ 리도보카상의 학습결과와 구매내역은 로그인하시는 아이디에 기록됩니다.\n" +
			"\t 로그인 하신 다음, 나의 계정 화면을 스크린캡처하시어 보관해두시기 바랍니다.\n" +
			"■ 리도보카의 판매조건은 개인별 1인에 대한 서비스 제공이며, 단체 이용은 별도 협의를 해주셔야 합니다.\n" +
			"■ 휴대폰, 패드, 노트북, PC 등 공유단말 기기 수는 2대로 제한되며, 동시접속은 제한됩니다.\n" +
			"■ 다른 단말기와 공유시, 구매하실 때 먼저 로그인하신 아이디를 공유하시면 됩니다.\n" +
			"■ 아이디를 타인에게 공유하시는 경우, 본인의 결제 수단및 개인정보가 포함된 상태이기 때문에\n" +
			"\t 매우 위험할 수 있으므로 주의하시기 바랍니다.\n" +
			"■ 리도보카에 로그인한 상태에서, 동일한 아이디에 대한 이메일 등 개인 정보가 노출됩니다.\n" +
			"\t 반드시 개별적으로 본인의 아이디로만 로그인하시기 바랍니다.\n" +
			"<color=#ff0000>■ 구글 패밀리링크 가입으로 인해, 리도보카 사용이 불편한 경우 다음 순서대로 {0} 아이디로 교체하시기 바랍니다.</color>\n\n" +
			"가. 리도보카에서 {0} 아이디로 로그인하기\n" +
			"나. 카톡에서 '리도보카'로 검색한 후, 채널 추가하고 톡보내기\n" +
			"다. 기존 구글 아이디와 바꿀 {0} 아이디 알려주기", "네이버");
		Util.SetLocalPosition(Btn_login.transform, 920, 410);
		Util.SetLocalPosition(Btn_logout.transform, 920, 410);

		Util.SetLocalPosition(Coupon_input.transform, 885, 610);
		Util.SetLocalPosition(Btn_ok_coupon.transform, 1105, 610);

		Util.SetLocalPosition(Btn_purchases.transform, 640, 280);
		Btn_purchases.spacing = new Vector2(22, 22);
	}

	/// <summary>
	/// DoGameCommon draws the shared header, and the default page is installed directly here rather
	/// than through the subMenu setter.
	/// </summary>
	protected override void onAppearInternal() {
		commonDoGame = DoGameCommon;

		currDoGame = DoGame_default;
	}

	/// <summary>
	/// Reuses existing grid children first, clones the Btn_purchase template for any extra, then
	/// hides leftovers. With 3 products and 5 children, children 0–2 are relabelled and 3–4 hidden;
	/// with 5 products and 3 children, two clones are added.
	/// </summary>
	public void SetProduct(List<Product> products) {
		this.products = products;

		int i = 0;
			
		for (; i < products.Count; ++i) {
			GameObject go;
			if (i < Btn_purchases.transform.childCount) {
				go = Btn_purchases.transform.GetChild(i).gameObject;
				go.SetActive(true);
			} else {
				go = Instantiate(Btn_purchase.gameObject, Btn_purchases.transform);
			}
		
			// The button is named after the productID so PushButton_purchase can look the product
			// up from the pressed object's name.
			go.name = products[i].productID;
			go.transform.Find("title").GetComponent<Text>().text = products[i].title;			
		}
		for (; i < Btn_purchases.transform.childCount; ++i) {
			Btn_purchases.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The Home header is handled before the state dispatch, so it works from every submenu; the
	/// recommended list is closed first so the shared SlideMenu is left restored.
	/// </summary>
	public override void PushButton(GameObject pushObject) {
		if (Util.CheckEqualObject(Home,pushObject)) {
			Scenegleton<ResManager>.Instance.PlaySound(1);
			if (subMenu == SubMenu.RCM_LIST) {
				OffRcmList();
			}
			subMenu = SubMenu.DEFAULT;
			if (Screenton<ScreenMain>.Instance != null)
				screenContainer.changeScreen(Screenton<ScreenMain>.Instance, "Logo pressed()");
			return;
		}

		switch (subMenu) {
			case SubMenu.DEFAULT:
				PushButton_default(pushObject);
				break;
			case SubMenu.PURCHASE:
				PushButton_purchase(pushObject);
				break;
			case SubMenu.RCM_LIST:
				PushButton_rcmlist(pushObject);
				break;
			case SubMenu.REFUND:
				PushButton_refund(pushObject);
				break;
			case SubMenu.LOGIN_NOTICE:
				PushButton_login_notice(pushObject);
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Leaves the recommended list the same way the Home press does.
	/// </summary>
	public override void onHomeButton() {
		if (subMenu == SubMenu.RCM_LIST)
			OffRcmList();
		subMenu = SubMenu.DEFAULT;
	}

	void PushButton_default(GameObject pushObject) {
		//로그아웃
		if (GLogin.isLogined() && Util.CheckEqualObject(Btn_logout.gameObject, pushObject)) {
			Log.i(TAG, "call sigout()");
			GameMain.glogin.signOut();

			// Redraws the default page so the profile panel is replaced by the login panel right
			// away.
			DoGame_default(true);
			return;
		} else if (!GLogin.isLogined() && Util.CheckEqualObject(Btn_login.gameObject, pushObject)) {
			subMenu = SubMenu.LOGIN_NOTICE;
		} else if (Util.CheckEqualObject(Btn_submenu_02.gameObject, pushObject)) {
			//추천목록
			if(!GLogin.isLogined()) {
				showMessage("먼저, 구글 아이디로 로그인을 해주세요.");
				return;
			}
			subMenu = SubMenu.RCM_LIST;
			// Cleared so DoGame_rcmlist fetches the list again on each entry.
			rcmlist_data_ready = false;
		} else if(Util.CheckEqualObject(Btn_submenu_04.gameObject, pushObject)) {
			//구매하기!
			if(!GLogin.isLogined()) {
				showMessage("먼저, 구글 아이디로 로그인을 해주세요.");
				return;
			}
			subMenu = SubMenu.PURCHASE;
		}

		// The coupon button only does something here when logged out, where it shows the login
		// prompt.
		if (Util.CheckEqualObject(Btn_ok_coupon.gameObject, pushObject) && !GLogin.isLogined()) {
			showMessage("먼저, 구글 아이디로 로그인을 해주세요.");
			return;
		}
	}

	/// <summary>
	/// Maps the "unknown" and "cancel" codes to fixed toasts, shows any other text as is, and calls
	/// FinishPurchase even when the error is null or empty.
	/// </summary>
	void PurchaseError(string error) {
		if (!String.IsNullOrEmpty(error)) {
			switch (error) {
				case "unknown": Scenegleton<NativePlugin>.Instance.Toast("결제를 완료할 수 없습니다", true); break;
				case "cancel": Scenegleton<NativePlugin>.Instance.Toast("결제를 취소하였습니다.", true); break;
				default: Scenegleton<NativePlugin>.Instance.Toast(error, true); break;
			}
		}
		Scenegleton<UnityPlugin.BillingManager>.Instance.FinishPurchase();
	}

	void PushButton_purchase(GameObject pushObject) {
		// The login check runs for every press in this state, so a logged-out refund press also
		// shows the prompt and then still switches to REFUND below.
		if (GLogin.isLogined()) {
			// Matches the pressed object's name against productIDs; a press on anything other than
			// a product button finds nothing and opens no URL.
			var index = products.FindIndex(product => product.productID == pushObject.name);
			if (index != -1) {
				Application.OpenURL(products[index].url);
			}
		} else
			showMessage("먼저, 구글 아이디로 로그인을 해주세요.");

		if (Util.CheckEqualObject(Btn_refund.gameObject, pushObject)) {
			Log.i(TAG, "call refund()");
			subMenu = SubMenu.REFUND;
		}
	}
	
	void PushButton_rcmlist(GameObject pushObject) {
		slideMenu.PushButton(pushObject);
	}

	void PushButton_refund(GameObject pushObject) {
		if (Util.CheckEqualObject(Btn_ok.gameObject, pushObject)) {
			subMenu = SubMenu.PURCHASE;
		}
	}

	void PushButton_login_notice(GameObject pushObject) {
		if (Util.CheckEqualObject(Btn_ok.gameObject, pushObject)) {
			Log.i(TAG, "call sigin()");
			// Any other login type value leaves the press without effect.
			switch (Screenton<ScreenMain>.Instance.GoogleLogin) {
				case ScreenMain.LoginType.Google:
					GameMain.glogin.signIn();
					break;
				case ScreenMain.LoginType.Naver:
					Scenegleton<NaverLogin>.Instance.Login();
					break;
			}
		}
	}

	/// <summary>
	/// Runs the base per-frame work, then redraws ScreenMain's version and notice overlays when
	/// that screen exists.
	/// </summary>
	public override void DoGame() {
		base.DoGame();

		if (Screenton<ScreenMain>.Instance != null) {
			Screenton<ScreenMain>.Instance.drawVersion();
			Screenton<ScreenMain>.Instance.drawNotice();
		}
	}
	
	/// <summary>
	/// The show flag lets the same method both show and hide the page's parts. When shown, submenus
	/// 03 and 04 are disabled.
	/// </summary>
	void DoGame_default(bool show = true) {
		Spr_submenu_bg.gameObject.SetActive(show);
		Btn_submenus.SetActive(show);

		if (show) {
			Btn_submenu_03.interactable = Btn_submenu_04.interactable = false;
		}

		Util.SetLocalPositionWithActive(Panel_coupon.transform, 750, 500, show);
		Coupon_input.gameObject.SetActive(show);
		Btn_ok_coupon.gameObject.SetActive(show);

		if (GLogin.isLogined()) {
			Panel_login.gameObject.SetActive(false);
			Btn_login.gameObject.SetActive(false);
			Util.SetLocalPositionWithActive(Panel_profile.transform, 806, 130, show);
			// A new coroutine starts on every call; each one fills Profile once the saved-login
			// result is present.
			StartCoroutine(WaitSaveLogin());
			Btn_logout.gameObject.SetActive(show);
		} else {
			Panel_profile.gameObject.SetActive(false);
			Btn_logout.gameObject.SetActive(false);
			Util.SetLocalPositionWithActive(Panel_login.transform, 749, 129, show);
			Btn_login.gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// Waits for the asynchronous login result. It then places Profile relative to the profile
	/// panel: with the panel at (806, 130) it goes to (758 − 806, 290 + 130) = (−48, 420).
	/// </summary>
	IEnumerator WaitSaveLogin() {
		yield return new WaitWhile(() => GameMain.resultSaveLogin == null);

		Util.SetLocalPositionWithActive(Profile.transform, 758- Panel_profile.transform.localPosition.x, 290 + Panel_profile.transform.localPosition.y, true);

		string str = GLogin.getNameEmail()+" 님은\n";

		// Paid users see their remaining days; anyone without days left is labelled a free user.
		if (GameMain.resultSaveLogin.hasLeftDay()) {
			Profile.text = str + "유료 학습기간이 " + GameMain.resultSaveLogin.getLeftDay() + "일 남았습니다.";
		}
		else {
			Profile.text = str + "무료 이용고객입니다.";
		}
	}
	
	void DoGame_purchase(bool show = true) {
		BSprite.gameObject.SetActive(show);
		Util.SetLocalPositionWithActive(Panel_purchase.transform, 150, 125, show);
		// The bottom panels are set the same way whether show is true or false.
		Panel_purchase_bottom.SetActive(true);
		Panel_purchase_bottom_ios.SetActive(false);
		Home.transform.Find("sub_title").GetComponent<Text>().text = "구매하기";
		Btn_purchases.gameObject.SetActive(show);
		Btn_refund.gameObject.SetActive(show);
	}
	
	void DoGame_refund(bool show = true) {
		BSprite.gameObject.SetActive(show);
		Refund_policy.gameObject.SetActive(show);
		if (show) {
			Home.transform.Find("sub_title").GetComponent<Text>().text = "서비스 조건 / 환불정책 / 회사정보";
		}
		Btn_ok.gameObject.SetActive(show);

	}

	void DoGame_login_notice(bool show = true) {
		BSprite.gameObject.SetActive(show);
		Panel_login_notice.gameObject.SetActive(show);
		if (show) {
			Home.transform.Find("sub_title").GetComponent<Text>().text = "아이디에 대한 안내";
		}
		Btn_ok.gameObject.SetActive(show);
	}

	/// <summary>
	/// On entry, any earlier wait is stopped before a new one starts, so only one coroutine
	/// restyles the list. The server is only asked when no data is ready yet.
	/// </summary>
	void DoGame_rcmlist(bool show = true) {
		BSprite.gameObject.SetActive(show);
		if (show) {
			Util.PutObject(Panel_rcm.rectTransform, 78, 128);
			if (waitRcmListRoutine != null)
				StopCoroutine(waitRcmListRoutine);
			waitRcmListRoutine = StartCoroutine(WaitRcmList());

			if (!rcmlist_data_ready && Screenton<ScreenMain>.Instance != null) {
				makeRcmListFromServer((Menu result) => {
					// Rebuilds ScreenMain's slide menu from the result and keeps a reference to
					// it. Setting the flag last lets WaitRcmList proceed only once slideMenu is
					// assigned.
					Screenton<ScreenMain>.Instance.refreshSlideMenu(false, result);

					slideMenu = Screenton<ScreenMain>.Instance.SlideMenu;

					rcmlist_data_ready = true;
				});
			}
		} else {
			Panel_rcm.gameObject.SetActive(false);
			OffRcmList();
		}
	}

	/// <summary>
	/// Restores the shared slide menu to the styling WaitRcmList removed (background, viewport
	/// insets, raycast padding, back button) before hiding it, so ScreenMain sees it unchanged. Before
	/// the first list has arrived slideMenu is unset and only the wait is stopped.
	/// </summary>
	void OffRcmList() {
		Spr_no_rcm_list.gameObject.SetActive(false);
		if (waitRcmListRoutine != null) {
			StopCoroutine(waitRcmListRoutine);
			waitRcmListRoutine = null;
		}
		if (slideMenu == null)
			return;
		slideMenu.GetComponent<RawImage>().enabled = true;

		RectTransform rt = slideMenu.pageCtrl.viewport.GetComponent<RectTransform>();
		rt.offsetMin = new Vector2(0, 0);
		rt.offsetMax = new Vector2(0, 0);

		slideMenu.pageCtrl.viewport.GetComponent<UnityEngine.UI.Image>().raycastPadding = new Vector4(0, 0, 0, 0);

		slideMenu.BackButton.GetComponent<UnityEngine.UI.Image>().color = new Color32(243, 152, 0, 255);
		slideMenu.BackButton.transform.Find("btn_back").gameObject.SetActive(true);
		slideMenu.gameObject.SetActive(false);
	}

	/// <summary>
	/// Resumes once the list data is ready. An empty list shows the no-list sprite instead.
	/// Otherwise the shared menu is restyled for this screen: background off, viewport inset 38 on
	/// the left and 37 on the right, raycast area padded by 100, back button made transparent and
	/// its icon hidden.
	/// </summary>
	IEnumerator WaitRcmList() {
		yield return new WaitUntil(() => rcmlist_data_ready);
		//추천목록 표시!
		if (slideMenu.getMenuSize() == 0) {
			Util.PutObject(Spr_no_rcm_list.rectTransform, 408, 334);
		}
		else {
			slideMenu.GetComponent<RawImage>().enabled = false;

			RectTransform rt = slideMenu.pageCtrl.viewport.GetComponent<RectTransform>();
			rt.offsetMin = new Vector2(38, 0);
			rt.offsetMax = new Vector2(-37, 0);	
			
			slideMenu.pageCtrl.viewport.GetComponent<UnityEngine.UI.Image>().raycastPadding = new Vector4(0, 0, 0, 100) ;
			slideMenu.BackButton.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, 0);

			slideMenu.BackButton.transform.Find("btn_back").gameObject.SetActive(false);
			slideMenu.gameObject.SetActive(true);
			slideMenu.drawSprite();
		}
	}

	/// <summary>
	/// Installed as commonDoGame in onAppearInternal: shows the back button and switches the Home
	/// header from its title to its subtitle.
	/// </summary>
	public void DoGameCommon() {
		Btn_back.SetActive(true);

		Home.SetActive(true);
		Home.transform.Find("title").gameObject.SetActive(false);
		Home.transform.Find("sub_title").gameObject.SetActive(true);
	}

	public override void onAppear() {
		base.onAppear();
		// Goes through the setter, so the StartSubMenu handler replaces the default only when it
		// differs from the stored state.
		subMenu = StartSubMenu;
	}

	public override void onDisappear() {
		// Puts the Home header back to its title-only form and clears the subtitle that the
		// submenu pages set.
		Home.SetActive(false);
		Home.transform.Find("title").gameObject.SetActive(true);
		GameObject obj = Home.transform.Find("sub_title").gameObject;
		obj.GetComponent<Text>().text = "";
		obj.SetActive(false);
		base.onDisappear();

		// Cleared so the next visit fetches the recommended list again.
		rcmlist_data_ready = false;
	}

	public override void onBackPressed() {
		Log.i("main", this.GetType().Name + ".onBackPressed().. ");

		// An open full-screen notice takes the back press and is closed instead of leaving the
		// screen.
		if (GameData.fullNoticeTitle != null) {
			GameData.removeFullNotice();
			return;
		}
	
		if(subMenu == SubMenu.RCM_LIST) {
			OffRcmList();
		}

		subMenu = SubMenu.DEFAULT;

		screenContainer.changeScreen(Screenton<ScreenMain>.Instance, "onBackPressed()");
	}

	public void showMessage(string message) {
		Scenegleton<NativePlugin>.Instance.Accept(message, "OK");
	}

	/// <summary>
	/// Sends the coupon number with the user index and login identity. If the result is not null,
	/// the server message is shown as a full notice whether or not the coupon was accepted.
	/// </summary>
	void couponComsume(string cpnNo) {
		Log.i(TAG, "couponComsume(cpnNo=" + cpnNo+")");
		var reqId = Scenegleton<CoroutineManager>.Instance.RequestID;
		try {
			DateTime t1 = DateTime.Now;
			Log.i(TAG, "couponComsume... call start");
			AppComm.getResultCouponConsume(AppConfig.APPNAME,
											AppFunc.getVersionCode(),
											AppConfig.getDevice(),
											GameMain.resultSaveLogin.getUseridx() + "",
											cpnNo,
											GLogin.googleEmail,
											GLogin.googleName,
											(ResultCouponConsume result) => {
											Log.i(TAG, "couponComsume... call end");
											DateTime t2 = DateTime.Now;
											// Logs the request's round-trip time, measured from t1
											// captured before the call.
											Log.d(TAG, "couponComsume takes " + (t2 - t1).TotalMilliseconds + "ms");
											Log.d(TAG,"\tmessage="+ result.getMessage());
											if (result != null) {
												if (result.isSucc()) {
													// On success the saved-login data is fetched again
													// so the new paid period is picked up, then the
													// screen returns to ScreenMain.
													AppCommGoogle.getResultSaveLogin(AppConfig.APPNAME, GLogin.googleEmail, GLogin.googleName,
														null,
														(resultSaveLogin) => {
															GameMain.resultSaveLogin = resultSaveLogin;
															//화면을 바꾸겠습니다.
															screenContainer.changeScreen(Screenton<ScreenMain>.Instance, "onBackPressed()");
														}
													);
													Coupon_input.text = "";
												}
												
												GameData.setFullNotice("[알립니다]", result.getMessage());
											}
										}
							);
		}
		catch (System.IO.IOException) {
			// On an IO error, the reconnect prompt is shown with the request id taken before the
			// call, and any full notice is cleared.
			AppFunc.showNetworkReconnect(this, reqId);
			GameData.removeFullNotice();
		}
	}

	/// <summary>
	/// Requests the recommended list for the current member, converts the reply into a Menu and
	/// hands it to the callback; any exception from the call shows the reconnect prompt instead.
	/// </summary>
	void makeRcmListFromServer(System.Action<Menu> callback) {
		Log.i(TAG, this.GetType().Name + ".makeRcmListFromServer(");
		var reqId = Scenegleton<CoroutineManager>.Instance.RequestID;
		try {
			AppComm.getResultRecommendList(AppConfig.APPNAME,
											AppFunc.getVersionCode(),
											AppConfig.getDevice(), 
											null,
											null,
											GameData.getMember(),
											(ResultRecommendList result) => {
												Menu menu = result.toMenu(null);

												callback(menu);
											});
		}
		catch (System.Exception) {
			AppFunc.showNetworkReconnect(this, reqId);
		}
	}
}
