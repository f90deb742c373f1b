// The top of the scene, in place of the missing Unity scene: a Canvas with its CanvasScaler, the intro Image
// with its title, the object holding ActivityMain with its top bar, and under the Canvas the objects whose
// serialized arrays and lists the code reads (the scene stand-in fills single fields by itself, not arrays),
// with the parts their code expects in a given place: row templates as prefabs, parts shown and hidden
// through their parents nested in holders, dialog panels hidden. All is built under the inactive Canvas
// and then activated, so Awake sees the fields set, as it would in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerScene {
	public static void Build() {
		GameObject canvasObj = new GameObject("Canvas");
		canvasObj.SetActive(false);
		Canvas canvas = canvasObj.AddComponent<Canvas>();
		canvasObj.AddComponent<CanvasScaler>();
		Transform top = canvasObj.transform;

		UnityEngine.UI.Image intro = Child(top, "intro").AddComponent<UnityEngine.UI.Image>();
		Child(intro.transform, "title").AddComponent<UnityEngine.UI.Image>();

		// The top bar is shown by ActivityMain.SetTopBar; its close button calls OnTopClose.
		GameObject topbar = Child(top, "Topbar");
		Text topbarTitle = Child(topbar.transform, "TopbarTitle").AddComponent<Text>();
		GameObject btnBack = Child(topbar.transform, "BtnBack");
		GameObject btnClose = Child(topbar.transform, "BtnClose");
		topbar.SetActive(false);

		ScreenIntro screenIntro = Make<ScreenIntro>(top);
		screenIntro.intro = Replace(screenIntro.intro, intro);
		BuildScreenMain(Make<ScreenMain>(top));
		BuildScreenLoginPurchase(Make<ScreenLoginPurchase>(top));
		BuildScreenManage(Make<ScreenManage>(top));
		BuildScreenLearn(Make<ScreenLearn>(top));
		Make<ScreenMillion>(top);
		BuildDialog(Make<Dialog>(top));
		BuildDialog2(Make<Dialog2>(top));
		BuildProfileDialog(Make<ProfileDialog>(top));
		// The wait overlay shows its message on its background, hidden at first.
		Networking networking = Make<Networking>(top);
		Into(networking.BG, networking.Message);
		Hide(networking.BG);

		GameObject main = new GameObject("ActivityMain");
		main.SetActive(false);
		ActivityMain activity = main.AddComponent<ActivityMain>();
		activity.canvas = Replace(activity.canvas, canvas);
		activity.intro = Replace(activity.intro, intro);
		activity.Topbar = Replace(activity.Topbar, topbar);
		activity.TopbarTitle = Replace(activity.TopbarTitle, topbarTitle);
		activity.BtnBack = Replace(activity.BtnBack, btnBack);
		activity.BtnClose = Replace(activity.BtnClose, btnClose);
		btnBack.AddComponent<Button>().onClick.AddListener(activity.onBackPressed);
		btnClose.AddComponent<Button>().onClick.AddListener(activity.OnTopClose);

		SceneStandIn.MarkSceneContent(canvasObj);
		SceneStandIn.MarkSceneContent(main);
		canvasObj.SetActive(true);
		main.SetActive(true);
	}

	static void BuildScreenMain(ScreenMain screen) {
		screen.MenuSprites = Resources.LoadAll<Sprite>("menu_images");
		screen.AccountCouponTitles = Many<Text>(screen.AccountObj.transform, "AccountCouponTitle", 1);
		// The full-screen notice is drawn over whichever screen is current, so it stands beside the screens.
		screen.Notices = Many<Text>(screen.Trans_bg75.transform, "Notice", 5);
		screen.Trans_bg75.transform.SetParent(screen.transform.parent, false);
		Hide(screen.Trans_bg75);
		screen.Sub_labels = Many<Text>(screen.Sub_menu.transform, "Sub_label", 7);
		// ScreenMain shows Course_select[1] only.
		screen.Course_select = new GameObject[] { Child(screen.transform, "Course_select0"), Child(screen.transform, "Course_select1") };
		// Row templates the code copies are prefabs, not objects of the screen (which hides its own).
		screen.ListMenuItemObj = Replace(screen.ListMenuItemObj, Resources.Load<ListMenuItemObject>("prefabs/Scene/ListMenuItemObj"));
		screen.SlideMenuItem = Replace(screen.SlideMenuItem, Resources.Load<SlideMenuItemObject>("prefabs/Scene/SlideMenuItem"));
		// The slide menu serves both ScreenMain (slides) and ScreenLoginPurchase (the recommend list), so it
		// stands beside the screens, hidden until shown.
		screen.SlideMenu.transform.SetParent(screen.transform.parent, false);
		Hide(screen.SlideMenu.gameObject);
		// A slide's text image writes its lines into the Text it holds.
		Child(screen.SlideMenuItem.TextImage.transform, "Text").AddComponent<Text>();
		// The home row holds five books a page, the library popup two rows of five.
		MenuPages(screen.BatangMainMenu, 5);
		MenuPages(screen.PopupMainMenu, 10);
		// Shown and hidden through their parents.
		Nest(screen.Profile, "ProfileBadge");
		Nest(screen.PartProgress, "PartProgressBar");
		// The logo is the home button on the background of a book's page (Sub_bg shows and hides "home").
		screen.Logo = Replace(screen.Logo, screen.Sub_bg.transform.Find("home").gameObject);
		// The group login form holds its ID and password fields.
		Into(screen.GroupLoginObj, screen.GroupID, screen.GroupPW);
		// The site icon stands in the profile badge; the popups and the account panel hold their parts.
		Into(screen.Profile.transform.parent.gameObject, screen.AccountSite);
		Into(screen.ProfilePopupObj, screen.ProfilePopupLogout);
		Into(screen.AccountObj, screen.AccountIcon, screen.AccountNick, screen.AccountID, screen.ChargePeriod, screen.AccountVersion,
			screen.BtnGoogleLogin.transform, screen.BtnDeviceLogin.transform);
		Into(screen.AccountObj.transform.Find("Coupon").gameObject, screen.CouponInput);
		// Home holds its book row and its library and search buttons; the library popup its book rows and the
		// no-book notice; the bottom bar its back button, title, announce line, characters and search icon.
		Into(screen.Batang, screen.BatangMainMenu.transform, screen.Btn_menu, screen.Btn_search);
		Into(screen.Popup, screen.PopupMainMenu.transform, screen.NoVoca.transform);
		Hide(screen.NoVoca);
		Into(screen.BottomBar, screen.Btn_Back.transform, screen.SubTitle, screen.Announce, screen.BottomBoy.transform,
			screen.BottomGirl.transform, screen.SearchIcon.transform);
		// The search page holds its board, keyword field and magnifier button.
		Into(screen.Bg_search, screen.BoardLine, screen.searchKwd, screen.Btn_magnify.transform);
		// The manage-mode header (a book chosen for a goal) holds its title and back button.
		Into(screen.ManageBookBG, screen.ManageTitle, screen.ManageBackBtn.transform);
		// A book's header (Sub_menu) holds its cover, progress bar and buttons.
		Into(screen.Sub_menu, screen.Sub_book, screen.PartProgress.transform.parent, screen.Btn_choice2, screen.Btn_cancel, screen.Btn_goal,
			screen.Btn_cancel2, screen.Btn_series, screen.Btn_buybook, screen.Btn_buy, screen.Btn_dochi);
		CategoryPages(screen);
	}

	// The library's category pages on the second course panel (hidden until shown): two pages as in MenuPages,
	// each with a header image and a button to copy, their holders at the page's centre, from where the code
	// places the server's images. The sub-box buttons are copies of LittleBoxD.
	static void CategoryPages(ScreenMain screen) {
		PageControl2 pages = screen.CoursePage;
		Into(screen.Course_select[1], pages.transform);
		Hide(screen.Course_select);
		RectTransform content = pages.content;
		pages.viewport.sizeDelta = new Vector2(1280, 720);
		for (int n = 0; n < 2; n++) {
			RectTransform page = Page(content, n == 0 ? pages.ContentItem : null, n);
			foreach (string holder in new string[] { "Subtitles", "Menus" }) {
				Transform box = Child(page, holder).transform;
				box.localPosition = new Vector3(640, -360, 0);
				Child(Child(box, holder.TrimEnd('s')).AddComponent<RawebImage>().transform, "Text").AddComponent<Text>();
			}
		}
		Child(screen.LittleBoxD.AddComponent<RawebImage>().transform, "Text").AddComponent<Text>();
	}

	// Page n of a page control's content (the given object, or a new one), of screen width, n screens right.
	static RectTransform Page(RectTransform content, RectTransform page, int n) {
		if (page == null) {
			page = (RectTransform)Child(content, "ContentItem" + n).transform;
		}
		page.sizeDelta = new Vector2(1280, 720);
		page.pivot = new Vector2(0, 1);
		page.SetParent(content, false);
		page.localPosition = new Vector3(1280 * n, 0, 0);
		return page;
	}

	// Two pages of screen width with their book tiles under the page control's content, side by side as the
	// scene's layout left them (the page control reuses them in turn, and tells a page's place from its left
	// edge); the code counts the tiles a page from the first. The tiles stand where MainMenu places them: five
	// columns, filled column by column when there are two rows; they are numbered on from page to page.
	static void MenuPages(MainMenu menu, int tiles) {
		RectTransform content = menu.pageCtrl.content;
		menu.pageCtrl.viewport.sizeDelta = new Vector2(1280, 720);
		int rows = tiles / 5;
		for (int n = 0; n < 2; n++) {
			RectTransform page = Page(content, n == 0 ? menu.pageCtrl.ContentItem : null, n);
			for (int i = 0; i < tiles; i++) {
				MainMenuItemObject tile = Child(page, "Book" + (n * tiles + i)).AddComponent<MainMenuItemObject>();
				tile.transform.localPosition = new Vector3(224 + 208 * (i / rows), i % rows == 0 ? -366 : -504, 0);
				Nest(tile.Progress, "ProgressBar");
			}
		}
		// The menu's arrows turn its pages.
		menu.ButtonLeft.AddComponent<Button>().onClick.AddListener(menu.pageCtrl.OnLeft);
		menu.ButtonRight.AddComponent<Button>().onClick.AddListener(menu.pageCtrl.OnRight);
	}

	// The first product button is the one the others are copied from.
	static void BuildScreenLoginPurchase(ScreenLoginPurchase screen) {
		Into(screen.Btn_purchases.gameObject, screen.Btn_purchase.transform);
		// The submenu buttons stand in their holder, the login state's text on the profile panel.
		Into(screen.Btn_submenus, screen.Btn_submenu_01.transform, screen.Btn_submenu_02.transform, screen.Btn_submenu_03.transform,
			screen.Btn_submenu_04.transform);
		Into(screen.Panel_profile.gameObject, screen.Profile);
	}

	static void BuildScreenManage(ScreenManage screen) {
		// Three small tabs (latest, first, title), each with a sprite for each of the three orders.
		screen.TabSprites = new Sprite[9];
		for (int i = 0; i < screen.TabSprites.Length; i++) {
			screen.TabSprites[i] = new Sprite("tab" + i / 3 + "_" + i % 3);
		}
		screen.MyRecordByGoalTab = Many<UnityEngine.UI.Image>(screen.MyRecordByGoal.transform, "Tab", 3);
		screen.EducatorRecordByGoalTab = Many<UnityEngine.UI.Image>(screen.EducatorRecordByGoal.transform, "Tab", 3);
		// today_ and total_ of word, book and minute counts.
		screen.MyStudyStats = Many<Text>(screen.MyStudy.transform, "Stat", 6);
		// Shown and hidden through their parents or grandparents.
		Nest(screen.CheckedStudents, "SelectLearnerPopup", "Box");
		Nest(screen.LearnerGoalList, "LearnerGoalPopup", "Box");
		Nest(screen.MyNick, "ProfileArea", "Badge");
		Nest(screen.InputIDNotice, "InputIDNoticeBox");
		Nest(screen.InputNickNotice, "InputNickNoticeBox");
		// The title stands on the top background, which every state shows.
		Into(screen.MainBG, screen.Title);

		// My study: the stats and goal ratios over the record tabs. The by-goal tab holds its sub tabs
		// (finished, in progress, not started), the sort tabs (MyRecordByGoal), the summary and the goal pages;
		// the by-day and by-month tabs their figures and lists.
		Into(screen.MyStudy, screen.MyFinishRatio, screen.MyLateRatio, screen.MyUnfinRatio);
		GameObject myByGoal = Child(screen.MyStudy.transform, "ByGoalPanel");
		Transform myTabs = TabRow(screen.MyStudy, "RecordTabs");
		Tab(myTabs, screen.ToggleMyRecordByGoal, null, on => { myByGoal.SetActive(on); screen.OnMyRecordByGoal(on); }, true);
		Tab(myTabs, null, "ToggleMyRecordByDay", screen.OnMyRecordByDay);
		Tab(myTabs, null, "ToggleMyRecordByMonth", screen.OnMyRecordByMonth);
		Transform myGoalTabs = TabRow(myByGoal, "GoalTabs");
		Tab(myGoalTabs, null, "ToggleMyRecordByGoalByFinish", screen.OnMyRecordByGoalByFinish);
		Tab(myGoalTabs, null, "ToggleMyRecordByGoalByLate", screen.OnMyRecordByGoalByLate, true);
		Tab(myGoalTabs, null, "ToggleMyRecordByGoalByUnfinish", screen.OnMyRecordByGoalByUnfinish);
		Into(myByGoal, screen.MyRecordByGoal.transform, screen.MyRecordBtnSet.transform, screen.MyRecordInfo, screen.MyRecordListByGoal);
		Pages(screen.MyRecordListByGoal, 6);
		Into(screen.MyRecordByDay, screen.MyRecByDayPeriod, screen.MyRecByDayBookCount, screen.MyRecByDayWordCount, screen.MyRecByDayLearnTime,
			screen.MyRecordListByDay);
		Rows(screen.MyRecordListByDay, 0);
		Into(screen.MyRecordByMonth, screen.MyRecByMonPeriod, screen.MyRecByMonBookCount, screen.MyRecByMonWordCount, screen.MyRecByMonLearnTime,
			screen.MyRecordListByMonth);
		Rows(screen.MyRecordListByMonth, 0);
		Into(screen.MyStudy, screen.MyRecordByDay.transform, screen.MyRecordByMonth.transform);
		Hide(screen.MyRecordByGoal, screen.MyRecordBtnSet, screen.MyRecordByDay, screen.MyRecordByMonth);

		// Parents/teachers: the notice, the ID and nick fields with their notices and the add button, and the
		// educator rows (three a row; a tap on one opens its modify panel).
		Into(screen.Adducator, screen.AdducatorRect);
		Into(screen.AdducatorRect.gameObject, screen.AdducatorNotice, screen.AdducatorInput, screen.EducatorList);
		Into(screen.AdducatorInput.gameObject, screen.InputID, screen.InputNick, screen.InputIDNotice.transform.parent,
			screen.InputNickNotice.transform.parent, screen.BtnAddEducatorFull.transform);
		screen.BtnAddEducatorFull.AddComponent<Button>().onClick.AddListener(screen.OnAddEducator);
		Hide(screen.InputIDNotice.transform.parent.gameObject, screen.InputNickNotice.transform.parent.gameObject);
		foreach (Transform item in Rows(screen.EducatorList, 3)) {
			Call(item.gameObject, screen, "ModifyEducator");
		}

		// Educator study: the learner and waiting tabs (the waiting count on its tab), the learner rows (four a
		// row; a tap opens the learner's goals, the pencil or minus their modify panel), the records and
		// learner-goal buttons and the tooltips.
		Transform learnerTabs = TabRow(screen.EducatorStudy, "LearnerTabs");
		Tab(learnerTabs, screen.ToggleLearnerList, null, screen.OnLearnerList);
		Tab(learnerTabs, screen.ToggleWaitingList, null, screen.OnWaitList);
		Into(screen.ToggleWaitingList.gameObject, screen.WaitingCount);
		Into(screen.EducatorStudy, screen.LearnerList, screen.BtnStudyRecord, screen.BtnLearnerGoal, screen.WaitLearnerTooltip.transform,
			screen.AddLearnerTooltip.transform);
		screen.BtnStudyRecord.onClick.AddListener(screen.OnEducatorRecord);
		screen.BtnLearnerGoal.onClick.AddListener(screen.OnAddGoal);
		foreach (Transform item in Rows(screen.LearnerList, 4)) {
			Call(item.gameObject, screen, "OnLearnerGoalList");
			GameObject nick = Child(item, "Nick");
			Call(Child(nick.transform, "Modify"), screen, "OnModifyUser", item.gameObject);
			Call(Child(nick.transform, "Delete"), screen, "OnModifyUser", item.gameObject);
		}
		// A learner's goals: the learner and the goal pages, each goal with its put-away button.
		Into(screen.LearnerGoalList.transform.parent.gameObject, screen.DetailLearner);
		foreach (Transform tile in Pages(screen.LearnerGoalList, 6)) {
			Call(Child(tile, "Remove"), screen, "OnGoalModify", tile.gameObject);
		}
		// The learners to check for a goal, four a row.
		Into(screen.CheckedStudents.transform.parent.gameObject, screen.LearnerCheckList);
		foreach (Transform item in Rows(screen.LearnerCheckList, 4)) {
			item.gameObject.AddComponent<Toggle>();
			Call(item.gameObject, screen, "OnCheckStudent");
		}

		// Adding goals: the learners (for an educator) and the books chosen, the goal date with its calendar
		// buttons, and the accept button. A book page holds six books, each with its remove button.
		Into(screen.AddGoal, screen.AddedStudents, screen.BtnModifyStudents.transform, screen.BtnAddStudents, screen.BtnAddStudentsGlow.transform,
			screen.AddStuendtsTooltip.transform, screen.BtnAddBooks, screen.BtnAddBooksGlow.transform, screen.AddBooksTooltip.transform,
			screen.BookList, screen.BtnOpenCalendar.transform, screen.GoalDateText, screen.BtnModifyDate.transform, screen.BtnGoalAccept);
		screen.BtnAddStudents.gameObject.AddComponent<Button>().onClick.AddListener(screen.OnAddLearner);
		screen.BtnModifyStudents.AddComponent<Button>().onClick.AddListener(screen.OnAddLearner);
		screen.BtnOpenCalendar.AddComponent<Button>().onClick.AddListener(screen.OnDDay);
		screen.BtnModifyDate.AddComponent<Button>().onClick.AddListener(screen.OnDDay);
		screen.BtnGoalAccept.onClick.AddListener(screen.OnSetupGoal);
		foreach (Transform tile in Pages(screen.BookList, 6)) {
			Call(Child(tile, "Remove"), screen, "OnRemoveGoalBook", tile.gameObject);
		}

		// Educator records: the tabs by goal (the goal ratios, sub tabs, sort tabs, summary and goal pages), by
		// day and by month (the month rows with their detail buttons, and the detail of a month), and the
		// learner filter (a tap on the filtered nick opens the rows of learners).
		GameObject eduByGoal = Child(screen.EducatorRecord.transform, "ByGoalPanel");
		Transform eduTabs = TabRow(screen.EducatorRecord, "RecordTabs");
		Tab(eduTabs, screen.ToggleEducatorRecordByGoal, null, on => {
			eduByGoal.SetActive(on);
			if (on) {
				screen.OnEducatorByGoal();
			}
		}, true);
		Tab(eduTabs, screen.ToggleEducatorRecordByDay, null, screen.OnEducatorByDay);
		Tab(eduTabs, null, "ToggleEducatorRecordByMonth", screen.OnEducatorByMonth);
		Transform eduGoalTabs = TabRow(eduByGoal, "GoalTabs");
		Tab(eduGoalTabs, screen.ToggleEducatorRecordByGoalByFinish, null, screen.OnEducatorRecordByGoalByFinish);
		Tab(eduGoalTabs, screen.ToggleEducatorRecordByGoalByLate, null, screen.OnEducatorRecordByGoalByLate, true);
		Tab(eduGoalTabs, screen.ToggleEducatorRecordByGoalByUnfinish, null, screen.OnEducatorRecordByGoalByUnfinish);
		Into(eduByGoal, screen.FinishRatio, screen.LateRatio, screen.UnfinRatio, screen.EducatorRecordByGoal.transform,
			screen.EducatorRecordInfo, screen.EducatorRecordListByGoal);
		Pages(screen.EducatorRecordListByGoal, 6);
		Into(screen.EducatorRecordByDay, screen.EduRecByDayPeriod, screen.EduRecByDayStuCount, screen.EduRecByDayBookCount,
			screen.EduRecByDayWordCount, screen.EduRecByDayLearnTime, screen.RecordListByDay);
		Rows(screen.RecordListByDay, 0);
		Into(screen.EducatorRecordByMonth, screen.EduRecByMonPeriod, screen.EduRecByMonStuCount, screen.EduRecByMonBookCount,
			screen.EduRecByMonWordCount, screen.EduRecByMonLearnTime, screen.RecordListByMonth, screen.DetailRecordListByMonth);
		Rows(screen.RecordListByMonth, 0);
		Into(screen.DetailRecordListByMonth.gameObject, screen.MonthDetailTop);
		Rows(screen.DetailRecordListByMonth, 0);
		Into(screen.EducatorRecord, screen.EducatorRecordByDay.transform, screen.EducatorRecordByMonth.transform, screen.FilteredNick,
			screen.StudentFilterList);
		screen.FilteredNick.gameObject.AddComponent<Button>().onClick.AddListener(screen.OnStudentFilter);
		foreach (Transform row in Rows(screen.StudentFilterList, 0)) {
			Call(row.gameObject, screen, "OnSelectFilter");
		}
		Hide(screen.EducatorRecordByGoal, screen.EducatorRecordByDay, screen.EducatorRecordByMonth,
			screen.DetailRecordListByMonth.gameObject);
	}

	// A row of tabs: a holder with a ToggleGroup, so that one tab is on at a time.
	static Transform TabRow(GameObject panel, string name) {
		GameObject row = Child(panel.transform, name);
		row.AddComponent<ToggleGroup>();
		return row.transform;
	}

	// A tab of the row: the screen's toggle, or a new one of that name where the screen has no field for it. It
	// starts on or off and calls its handler when it changes.
	static void Tab(Transform row, Toggle toggle, string name, UnityEngine.Events.UnityAction<bool> handler, bool on = false) {
		if (toggle == null) {
			toggle = Child(row, name).AddComponent<Toggle>();
		}
		toggle.transform.SetParent(row, false);
		toggle.isOn = on;
		toggle.group = row.GetComponent<ToggleGroup>();
		toggle.onValueChanged.AddListener(handler);
	}

	// A list's row template under its content, a row of the viewport's width (the code copies it for the
	// rows it shows). Returns the row's items (that many new children), or the row itself with none.
	static List<Transform> Rows(VerticalScrollRect list, int items) {
		RectTransform content = list.content;
		list.viewport.sizeDelta = new Vector2(1000, 500);
		RectTransform row = list.ContentItem;
		row.sizeDelta = new Vector2(1000, 100);
		row.SetParent(content, false);
		List<Transform> parts = new List<Transform>();
		for (int i = 0; i < items; i++) {
			parts.Add(Child(row, "Item" + i).transform);
		}
		return items == 0 ? new List<Transform> { row } : parts;
	}

	// A page control's two pages of screen width side by side under its content, each with that many tiles in
	// a row (the page control reuses them in turn, and tells a page's place from its tiles). Returns the tiles.
	static List<Transform> Pages(PageControl2 pages, int tiles) {
		RectTransform content = pages.content;
		pages.viewport.sizeDelta = new Vector2(1280, 720);
		List<Transform> parts = new List<Transform>();
		for (int n = 0; n < 2; n++) {
			RectTransform page = n == 0 ? pages.ContentItem : (RectTransform)Child(content, "ContentItem" + n).transform;
			page.sizeDelta = new Vector2(1280, 720);
			page.pivot = new Vector2(0, 1);
			page.SetParent(content, false);
			page.localPosition = new Vector3(1280 * n, 0, 0);
			for (int i = 0; i < tiles; i++) {
				Transform tile = Child(page, "Tile" + i).transform;
				tile.localPosition = new Vector3(140 + 200 * i, -360, 0);
				parts.Add(tile);
			}
		}
		return parts;
	}

	// Wires the object's click (a new Button, or its Toggle's change) to the screen's handler, as the scene's
	// row templates do.
	static void Call(GameObject go, MonoBehaviour target, string method, GameObject argument = null) {
		if (go.GetComponents<Toggle>().Length == 0) {
			go.AddComponent<Button>();
		}
		SceneCall call = go.AddComponent<SceneCall>();
		call.target = target;
		call.method = method;
		call.argument = Replace(call.argument, argument ?? go);
	}

	// One blank prefab of each concrete TagObject type, which TagObject.MakeTagObject copies; the back button.
	static void BuildScreenLearn(ScreenLearn screen) {
		List<TagObject> prefabs = new List<TagObject>();
		foreach (Type type in typeof(TagObject).Assembly.GetTypes()) {
			if (type.IsSubclassOf(typeof(TagObject)) && !type.IsAbstract) {
				prefabs.Add((TagObject)Resources.Load("prefabs/TagObjects/" + type.Name, type));
			}
		}
		screen.TagObjects = prefabs.ToArray();
		// Shown and hidden with the screen and the video, not cleared with the screen's parts.
		screen.BackButton.transform.SetParent(screen.transform.parent, false);
	}

	// The toast, the yes/no panel with its two buttons and the progress panel, all hidden at first.
	static void BuildDialog(Dialog dialog) {
		Into(dialog.Background.gameObject, dialog.Content);
		Into(dialog.YesNoObj, dialog.YesNoTitle, dialog.YesNoContent, dialog.Line.transform);
		GameObject yes = Child(dialog.YesNoObj.transform, "BtnYes");
		yes.AddComponent<Button>().onClick.AddListener(dialog.OnYes);
		Into(yes, dialog.YesButtonText);
		Into(dialog.YesNoObj, dialog.NoObj.transform);
		dialog.NoObj.AddComponent<Button>().onClick.AddListener(dialog.OnNo);
		Into(dialog.NoObj, dialog.NoButtonText);
		Into(dialog.ProgressObj, dialog.ProgressText, dialog.ProgresSlider);
		Hide(dialog.Modal, dialog.Background.gameObject, dialog.YesNoObj, dialog.ProgressObj);
	}

	static void BuildDialog2(Dialog2 dialog) {
		dialog.ButtonSprites = new Sprite[7];
		string[] labels = { "확인", "확인", "취소", "삭제", "넣어두기", "거절", "수락" };
		for (int i = 0; i < labels.Length; i++) {
			dialog.ButtonSprites[i] = new Sprite(labels[i]);
		}
		dialog.AcceptButton.gameObject.AddComponent<Button>().onClick.AddListener(dialog.OnAccept);
		dialog.RejectButton.gameObject.AddComponent<Button>().onClick.AddListener(dialog.OnReject);
		// The check box row is shown and hidden as CheckObj's parent.
		Into(Child(dialog.NormalObj.transform, "CheckRow"), dialog.CheckObj, dialog.CheckMessage);
		dialog.CheckObj.onValueChanged.AddListener(dialog.OnCheck);
		Into(dialog.NormalObj, dialog.NormalLayout, dialog.NormalBG, dialog.Title, dialog.Content, dialog.AcceptButton, dialog.RejectButton);
		Into(dialog.AddLearnerObj, dialog.ProfileIcon.transform, dialog.InputFrame, dialog.InputLearnerID, dialog.PlaceHolder,
			dialog.AddLearnerTitle, dialog.InputLabel, dialog.ProfileNick, dialog.InputNotice);
		Into(dialog.ModifyLearnerObj, dialog.ModifyLearnerTitle, dialog.ModifyNick, dialog.ModifyID);
		Hide(dialog.NormalObj, dialog.AddLearnerObj, dialog.ModifyLearnerObj, dialog.CouponObj);
	}

	// Awake clones Icons[0] for each student icon, so one toggle is there to start with.
	static void BuildProfileDialog(ProfileDialog dialog) {
		dialog.Nick = Many<Text>(dialog.NormalPopup.transform, "Nick", 1);
		dialog.Icon = Many<UnityEngine.UI.Image>(dialog.NormalPopup.transform, "Icon", 1);
		Into(dialog.NickPopup, dialog.NickInput);
		Into(dialog.IconPopup, dialog.IconList);
		Toggle icon = Child(dialog.IconList.transform, "Icon").AddComponent<Toggle>();
		icon.gameObject.AddComponent<UnityEngine.UI.Image>();
		icon.group = dialog.IconList;
		dialog.Icons = new List<Toggle> { icon };
		Hide(dialog.NormalPopup, dialog.NickPopup, dialog.IconPopup);
	}

	static GameObject Child(Transform parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	// The component on a new object under the (still inactive) parent; the scene stand-in fills its fields.
	static T Make<T>(Transform parent) where T : Component {
		return Child(parent, typeof(T).Name).AddComponent<T>();
	}

	static T[] Many<T>(Transform parent, string name, int count) where T : Component {
		T[] items = new T[count];
		for (int i = 0; i < count; i++) {
			items[i] = Child(parent, name + i).AddComponent<T>();
		}
		return items;
	}

	// Drops the blank the scene stand-in made for a field and gives the object to set instead.
	static T Replace<T>(T blank, T value) where T : UnityEngine.Object {
		GameObject go = blank is Component ? (blank as Component).gameObject : blank as GameObject;
		if (go != null) {
			UnityEngine.Object.DestroyImmediate(go);
		}
		return value;
	}

	static void Into(GameObject panel, params Component[] parts) {
		foreach (Component part in parts) {
			part.transform.SetParent(panel.transform, false);
		}
	}

	// Puts the part under new holders (outermost first) where it stood.
	static void Nest(Component part, params string[] holders) {
		Transform parent = part.transform.parent;
		foreach (string name in holders) {
			parent = Child(parent, name).transform;
		}
		part.transform.SetParent(parent, false);
	}

	static void Hide(params GameObject[] panels) {
		foreach (GameObject panel in panels) {
			panel.SetActive(false);
		}
	}
}

// A click that the missing scene wires on a row template: the Button on this object (or its Toggle's change)
// calls the target's handler with an object of the row (this one by default) as a GameObject, or its Transform
// or Toggle. A copy of the row calls it with its own object, as the copies of the scene's prefabs do.
public class SceneCall : MonoBehaviour {
	public MonoBehaviour target;
	public string method;
	public GameObject argument;

	void Awake() {
		foreach (Selectable s in GetComponents<Selectable>()) {
			if (s is Button) {
				((Button)s).onClick.AddListener(Call);
			} else if (s is Toggle) {
				((Toggle)s).onValueChanged.AddListener(on => Call());
			}
		}
	}

	void Call() {
		System.Reflection.MethodInfo m = Array.Find(target.GetType().GetMethods(),
			x => x.Name == method && x.GetParameters().Length == 1);
		Type type = m.GetParameters()[0].ParameterType;
		m.Invoke(target, new object[] { type == typeof(GameObject) ? (object)argument : argument.GetComponent(type) });
	}
}
