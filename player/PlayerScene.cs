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
		BuildDialog(Make<Dialog>(top));
		BuildDialog2(Make<Dialog2>(top));
		BuildProfileDialog(Make<ProfileDialog>(top));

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
		screen.Notices = Many<Text>(screen.Trans_bg75.transform, "Notice", 5);
		screen.Sub_labels = Many<Text>(screen.Sub_menu.transform, "Sub_label", 7);
		// ScreenMain shows Course_select[1] only.
		screen.Course_select = new GameObject[] { Child(screen.transform, "Course_select0"), Child(screen.transform, "Course_select1") };
		// Row templates the code copies are prefabs, not objects of the screen (which hides its own).
		screen.ListMenuItemObj = Replace(screen.ListMenuItemObj, Resources.Load<ListMenuItemObject>("prefabs/Scene/ListMenuItemObj"));
		screen.SlideMenuItem = Replace(screen.SlideMenuItem, Resources.Load<SlideMenuItemObject>("prefabs/Scene/SlideMenuItem"));
		// The home row holds five books a page, the library popup two rows of five.
		MenuPages(screen.BatangMainMenu, 5);
		MenuPages(screen.PopupMainMenu, 10);
		// Shown and hidden through their parents.
		Nest(screen.Profile, "ProfileBadge");
		Nest(screen.PartProgress, "PartProgressBar");
	}

	// A page of screen width with its book tiles, the first under the page control's content (the page
	// control copies it for the pages it needs, and tells a page's place from its left edge); the code
	// counts the tiles a page from it. The tiles stand where MainMenu places them: five columns, filled
	// column by column when there are two rows.
	static void MenuPages(MainMenu menu, int tiles) {
		RectTransform content = menu.pageCtrl.content;
		menu.pageCtrl.viewport.sizeDelta = new Vector2(1280, 720);
		RectTransform page = menu.pageCtrl.ContentItem;
		page.sizeDelta = new Vector2(1280, 720);
		page.pivot = new Vector2(0, 1);
		page.SetParent(content, false);
		int rows = tiles / 5;
		for (int i = 0; i < tiles; i++) {
			MainMenuItemObject tile = Child(page, "Book" + i).AddComponent<MainMenuItemObject>();
			tile.transform.localPosition = new Vector3(224 + 208 * (i / rows), i % rows == 0 ? -366 : -504, 0);
			Nest(tile.Progress, "ProgressBar");
		}
	}

	// The first product button is the one the others are copied from.
	static void BuildScreenLoginPurchase(ScreenLoginPurchase screen) {
		Into(screen.Btn_purchases.gameObject, screen.Btn_purchase.transform);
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
	}

	// One blank prefab of each concrete TagObject type, which TagObject.MakeTagObject copies.
	static void BuildScreenLearn(ScreenLearn screen) {
		List<TagObject> prefabs = new List<TagObject>();
		foreach (Type type in typeof(TagObject).Assembly.GetTypes()) {
			if (type.IsSubclassOf(typeof(TagObject)) && !type.IsAbstract) {
				prefabs.Add((TagObject)Resources.Load("prefabs/TagObjects/" + type.Name, type));
			}
		}
		screen.TagObjects = prefabs.ToArray();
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
