/*
 * Defines a fixed set of menu item kinds as static MenuType instances. Each carries a lowercase
 * value, a display label and an optional sub-type, forming chains such as CURRISET to CURRI to
 * WORDGROUPS to WORDGROUP to WORDSET. The constructors are private, so these instances are the
 * only ones, and the helpers test identity with ==. get maps a string to an instance through a few
 * alternative spellings and then a scan of LIST_OF_ALL. getOrDefault falls back to NOACTION.
 */
using System;
using System.Collections.Generic;

public class MenuType {
	
	public static readonly MenuType APP = new MenuType ("app", "앱");
	public static readonly MenuType SALESMAN = new MenuType ("salesman", "세일즈맨");
	public static readonly MenuType MAINMENU = new MenuType ("mainmenu", "메인메뉴");
	public static readonly MenuType MAINMENUS = new MenuType ("mainmenus", "메인메뉴확장");
	public static readonly MenuType MAINMENU_SAVED = new MenuType ("mainmenu_s", "메인메뉴(저장)");
	public static readonly MenuType FOLDER = new MenuType ("folder", "폴더");
	public static readonly MenuType PARTLIST = new MenuType ("partlist", "파트목록");
	public static readonly MenuType WORDLIST = new MenuType ("wordlist", "단어목록");
	public static readonly MenuType COURSE = new MenuType ("course", "코스");
	public static readonly MenuType WORDPART = new MenuType ("wordpart", "단어장파트");
	public static readonly MenuType WORDSET = new MenuType ("wordset", "단어장");
	/// <summary>
	/// The sub-type must be declared above the field that uses it. Static initializers run in
	/// textual order, so a field declared later would still be null here.
	/// </summary>
	public static readonly MenuType WORDGROUP = new MenuType ("wordgroup", "단어장그룹", WORDSET);
	public static readonly MenuType WORDGROUPS = new MenuType ("wordgroups", "단어장그룹셋", WORDGROUP);
	public static readonly MenuType CURRI = new MenuType ("curri", "커리큘럼", WORDGROUPS);
	public static readonly MenuType CURRISET = new MenuType ("curriset", "커리큘럼셋", CURRI);
	public static readonly MenuType IMAGE = new MenuType ("image", "이미지");
	public static readonly MenuType IMAGESET = new MenuType ("imageset", "이미지셋", IMAGE);
	public static readonly MenuType IMAGEGROUP = new MenuType ("imggroup", "이미지그룹", IMAGESET);
	public static readonly MenuType BGSET = new MenuType ("bgset", "배경이미지셋");
	public static readonly MenuType BGGROUP = new MenuType ("bggroup", "배경이미지그룹", BGSET);
	public static readonly MenuType ENTRY = new MenuType ("entry", "표제어");
	public static readonly MenuType MEANING = new MenuType ("meaning", "의미");
	public static readonly MenuType SNT = new MenuType ("snt", "예문");
	public static readonly MenuType SNTSET = new MenuType ("sntset", "예문집");
	public static readonly MenuType TALKSET = new MenuType ("talkset", "대화집");
	public static readonly MenuType ALLSET = new MenuType ("allset", "컨텐츠팩");
	public static readonly MenuType TONGTRANS = new MenuType ("tongtrans", "통");
	public static readonly MenuType TONGTRANS_DEMO = new MenuType ("tongtrans_demo", "통데모");
	public static readonly MenuType INI = new MenuType ("ini", "INI스크립트");
	public static readonly MenuType URL = new MenuType ("url", "URL로 이동");
	public static readonly MenuType WEBAPP = new MenuType ("webapp", "웹App 열기");
	public static readonly MenuType YOUTUBE = new MenuType ("youtube", "Youtube 열기");
	public static readonly MenuType YOUTUBE_LIGHTBOX = new MenuType ("youtube_lb", "Youtube Lightbox");
	public static readonly MenuType YOUTUBE_APP = new MenuType ("youapp", "Youtube App");
	public static readonly MenuType YOUTUBE_APP_FULL = new MenuType ("youapp_fl", "Youtube App Full");
	public static readonly MenuType BACK = new MenuType ("back", "상위메뉴");
	public static readonly MenuType SETTINGS = new MenuType ("settings", "설정메뉴");
	public static readonly MenuType SEARCH_INPUT = new MenuType ("sch_input", "검색어입력");
	public static readonly MenuType SEARCH_RESULT = new MenuType ("sch_result", "검색결과");
	public static readonly MenuType COURSE_SELECT = new MenuType ("course_sel", "코스선택");
	public static readonly MenuType ACTUALTEST = new MenuType ("actualtest", "복습");
	public static readonly MenuType PURCHASE = new MenuType ("purchase", "구매하기");
	public static readonly MenuType LOGIN = new MenuType ("login", "로그인하기");
	public static readonly MenuType DEMO = new MenuType ("demo", "Basic데모");
	public static readonly MenuType SLIDESET = new MenuType ("slideset", "슬라이드셋");
	public static readonly MenuType APPTEXT = new MenuType ("apptext", "부가텍스트");
	

	/// <summary>
	/// NOACTION must stay above DEFAULT and LIST_OF_ALL for the same initialization-order reason.
	/// DEFAULT refers to the same object.
	/// </summary>
	public static readonly MenuType NOACTION		= new MenuType ("noaction", "액션없음");
	
	public static readonly MenuType DEFAULT = NOACTION;

	/// <summary>
	/// get finds a type only through this list or one of its alternative spellings, so a new
	/// constant must be added here too. The scan stops at the first value match, so a repeated
	/// value would resolve to the earlier entry.
	/// </summary>
	public static readonly List<MenuType> LIST_OF_ALL = new List<MenuType> () {
		NOACTION,
		APP,
		SALESMAN,
		MAINMENU,
		MAINMENUS,
		MAINMENU_SAVED,
		FOLDER,
		PARTLIST,
		WORDLIST,
		SLIDESET,
		APPTEXT,
		COURSE,
		DEMO,
		WORDPART,
		WORDSET,
		WORDGROUP,
		WORDGROUPS,
		CURRI,
		CURRISET,
		IMAGE,
		IMAGESET,
		IMAGEGROUP,
		BGSET,
		BGGROUP,
		ENTRY,
		MEANING,
		SNT,
		SNTSET,
		TALKSET,
		ALLSET,
		TONGTRANS,
		TONGTRANS_DEMO,
		INI,
		ACTUALTEST,
		URL,
		WEBAPP,
		YOUTUBE,
		YOUTUBE_LIGHTBOX,
		YOUTUBE_APP,
		YOUTUBE_APP_FULL,
		BACK,
		SETTINGS,
		SEARCH_INPUT,
		SEARCH_RESULT,
		COURSE_SELECT,
		PURCHASE,
		LOGIN
	};

	private string value;
	private string label;

	/// <summary>
	/// Null for every type built with the two-argument constructor.
	/// </summary>
	private MenuType subMenuType;

	private MenuType (string value, string label) : this(value, label, null)
	{
		
	}
	
	private MenuType (string value, string label, MenuType subMenuType)
	{
		this.value = value;
		this.label = label;
		this.subMenuType = subMenuType;
	}

	public string getValue ()
	{
		return value;
	}

	public string getLabel ()
	{
		return label;
	}

	/// <summary>
	/// Identity checks against the four video instances; a new video type must be added here to be
	/// treated the same way.
	/// </summary>
	public bool haveYoutube() {
		return this == YOUTUBE || this == YOUTUBE_LIGHTBOX || this == YOUTUBE_APP || this == YOUTUBE_APP_FULL;
	}

	public bool equals (MenuType entrytype)
	{
		return equals (entrytype.getValue ());
	}

	/// <summary>
	/// True when both values are null, or when the strings match exactly and case-sensitively. The
	/// stored values are lowercase, so raw text should go through get, which lowercases it first.
	/// </summary>
	public bool equals (string value)
	{
		if (this.value == null && value == null || (this.value != null && this.value.Equals (value)))
			return true;
		return false;
	}

	/// <summary>
	/// Lowercases the input first, so "URL" finds URL. Some spellings map to types whose stored
	/// value differs: "slide" gives SLIDESET, and "youtube_app" gives YOUTUBE_APP, whose value is
	/// "youapp". Unknown text, such as "foo", returns null.
	/// </summary>
	public static MenuType get (string value)
	{
		if (value == null)
			return null;
		value = value.ToLower ();
		if(value.Equals("slide")) {
			return SLIDESET;
		} 
		if(value.Equals("youtube_box")) {
			return YOUTUBE_LIGHTBOX;
		}
		if(value.Equals("youtube_app")) {
			return YOUTUBE_APP;
		}
		if(value.Equals("youtube_app_full")) {
			return YOUTUBE_APP_FULL;
		}
		if(value.Equals("sntset")) {
			return SNTSET;
		}
		if(value.Equals("talkset")) {
			return TALKSET;
		}
		foreach (MenuType menuType in LIST_OF_ALL)
			if (menuType.equals (value))
				return menuType;
		return null;
	}

	/// <summary>
	/// For example, getOrDefault(null) and getOrDefault("foo") both return NOACTION.
	/// </summary>
	public static MenuType getOrDefault (string value)
	{
		MenuType res = get (value);
		if (res == null)
			return DEFAULT;
		return res;
	}

	public bool hasUrl ()
	{
		return this == URL || this == WEBAPP;
	}


	/// <summary>
	/// Returns the stored value, so concatenating YOUTUBE_APP into a string yields "youapp".
	/// </summary>
	public override string ToString()
	{
		return this.value;
	}
}
