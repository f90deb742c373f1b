/*
 * Loads a properties file from Resources in the AppConfig constructor and copies its values into
 * static fields that the rest of the app reads as settings. Typed readers turn the raw strings
 * into values, and they handle missing or malformed entries in different ways. Strict readers
 * throw IOException. Defaulted readers catch it and return a fallback, and getPropertyInteger
 * returns null. Until a constructor runs, every static field that is filled there keeps the C#
 * default for its type (0, false, null). Device and OS strings are built on first request and
 * cached.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Security.Cryptography;
using Random = System.Random;
using UnityEngine;
using UnityEngine.UI;

public class AppConfig : Singleton<AppConfig> {

	//──── 사용자 설정 Defined ──────────────────────────
	public static bool COMM_TESTING 	= false;	
	public static string APPNAME 	= "book1"; 

	public static bool	USE_LOG_REAL 		= false;

	public static bool USE_PRELOAD_VIDEO 	= false;
	public static bool	USE_PRELOAD_AUDIO 	= false;

	//──── V1 Defined ──────────────────────────
	public const bool V1_USE_BANNER 	= false;
	//──── V4 Defined ──────────────────────────
	public const bool V4_PURCHASE_6M_SUPPORTED = false;
	//──── V5 Defined ──────────────────────────
	public const bool V5_LEEDOVOCA_SERVER_BOOK = true;

	public const bool DEBUGGING = false;

	public static int WORDLIST_MAX_LINE = 6;

	public static string BOOK_PRICE_FREE 					= "course_book/book_price_free.png";
	public static string BOOK_PRICE_ON 						= "course_book/book_price_on.png";
	public static string BOOK_PRICE_OFF 					= "course_book/book_price_off.png";

	public static string ACTUALTEST_WORDNUM_COLOR;

	public static int SHOW_INTRO_TIME;

	public static float SHOW_INTRO_FADEIN_TIME;
	public static float SHOW_INTRO_FADEOUT_TIME;
	public static bool INTRO_BGM_LOOP;

	public static int? PAGECTRL_X, PAGECTRL_Y, PAGECTRL_INTERVAL;

	public static int? ROW1_Y1;
	public static int? ROW2_Y1, ROW2_Y2;

	//전체 회차보기
	public static int COURSE_POPUP_ROWCNT;
	public static float COURSE_POPUP_SCALE;
	public static int? COURSE_POPUP_X, COURSE_POPUP_Y;
	public static int? COURSE_POPUP_PAGECTRL_X, COURSE_POPUP_PAGECTRL_Y, COURSE_POPUP_PAGECTRL_INTERVAL;
	public static int? COURSE_POPUP_TITLE_X, COURSE_POPUP_TITLE_Y;
	public static Color COURSE_POPUP_TITLE_COLOR;
	public static int? COURSE_POPUP_TITLE_SIZE;

	public static int? BATANG_ARROWS_X1, BATANG_ARROWS_X2, BATANG_ARROWS_Y;
	public static int? POPUP_ARROWS_X1, POPUP_ARROWS_X2, POPUP_ARROWS_Y;

	public static int MAIN_BOOK_TITLE_LINE_NUM;

	public static bool IS_DEBUG_SCREEN;




	// Font Valuable
	public static string FONT_NAME = "fonts/seoul_namsan_b.ttf";

	//──── Config File Defined ──────────────────────────
	public const string CONFIG_FILE				= "config/config";
	public const string AUTO_MYCOURSE_XML_FILE = "xml/automycourse.xml";

	//──── System Defined ───────────────────────────────
	private static bool DEFAULT_DEBUG_SCREEN = false;

	/// <summary>
	/// Read through getScreenWidth and getScreenHeight. Both are assigned only in the constructor,
	/// from required keys.
	/// </summary>
	private static int screen_width;
	private static int screen_height;

	//──── UI Defined ───────────────────────────────────
	public const float FONT_SIZE	= 35f;

	/// <summary>
	/// IS_DEBUG_SCREEN is the AND of DEFAULT_DEBUG_SCREEN and b. While DEFAULT_DEBUG_SCREEN is
	/// false, the flag stays false whatever is passed.
	/// </summary>
	public static void setDebugScreen(bool b) {
		AppConfig.IS_DEBUG_SCREEN = DEFAULT_DEBUG_SCREEN && b;
	}

	public static int getScreenWidth() {
		return AppConfig.screen_width;
	}

	public static int getScreenHeight() {
		return AppConfig.screen_height;
	}

	public const string VALUE_START = @"=";
	public const string VALUE_END = @";";

	public static readonly System.Random MyRand = new System.Random();

	public const float LIST_VIEW_GRAVITY = 200f;

	/// <summary>
	/// Fills the static fields in the order shown. SCREEN_WIDTH and SCREEN_HEIGHT use the strict
	/// reader, so a missing or non-numeric value throws and ends the constructor before any later
	/// field is set. Every other key falls back to a default or to null.
	/// </summary>
	public AppConfig () {
		var p = new Properties ();
		p.load (Resources.Load(CONFIG_FILE) as TextAsset);

		AppConfig.screen_width = getProperty<int>(p, "SCREEN_WIDTH");
		AppConfig.screen_height = getProperty<int>(p, "SCREEN_HEIGHT");

		// ToHtmlStringRGB gives the hex digits without a leading '#', so the default is the text
		// "000000".
		AppConfig.ACTUALTEST_WORDNUM_COLOR = getProperty(p, "ACTUALTEST_WORDNUM_COLOR", ColorUtility.ToHtmlStringRGB(Color.black));

		AppConfig.SHOW_INTRO_TIME	= getProperty(p, "SHOW_INTRO_TIME", 0);

		AppConfig.SHOW_INTRO_FADEIN_TIME	= getProperty (p, "SHOW_INTRO_FADEIN_TIME", 0f);
		AppConfig.SHOW_INTRO_FADEOUT_TIME	= getProperty (p, "SHOW_INTRO_FADEOUT_TIME", 0f);
		AppConfig.INTRO_BGM_LOOP = getProperty(p, "INTRO_BGM_LOOP", false);

		// These int? fields stay null when the key is absent or not a whole number, so code that
		// reads them has to handle null.
		AppConfig.PAGECTRL_X = getPropertyInteger(p, "PAGECTRL_X");
		AppConfig.PAGECTRL_Y = getPropertyInteger(p, "PAGECTRL_Y");
		AppConfig.PAGECTRL_INTERVAL = getPropertyInteger (p, "PAGECTRL_INTERVAL");

		AppConfig.ROW1_Y1 = getPropertyInteger(p, "ROW1_Y1");

		AppConfig.ROW2_Y1 = getPropertyInteger(p, "ROW2_Y1");
		AppConfig.ROW2_Y2 = getPropertyInteger(p, "ROW2_Y2");

		AppConfig.COURSE_POPUP_ROWCNT = getProperty(p, "COURSE_POPUP_ROWCNT", 2);
		AppConfig.COURSE_POPUP_SCALE = getProperty(p, "COURSE_POPUP_SCALE", 0.9f);
		// T is inferred as int here, so a missing or non-numeric key gives 640 rather than null.
		// Fields set this way are never null, unlike the getPropertyInteger fields. For example,
		// COURSE_POPUP_X=abc yields 640.
		AppConfig.COURSE_POPUP_X = getProperty(p, "COURSE_POPUP_X", 640);
		AppConfig.COURSE_POPUP_Y = getProperty(p, "COURSE_POPUP_Y", 620);
		AppConfig.COURSE_POPUP_PAGECTRL_X = getPropertyInteger(p, "COURSE_POPUP_PAGECTRL_X");
		AppConfig.COURSE_POPUP_PAGECTRL_Y = getPropertyInteger(p, "COURSE_POPUP_PAGECTRL_Y");
		AppConfig.COURSE_POPUP_PAGECTRL_INTERVAL = getPropertyInteger(p, "COURSE_POPUP_PAGECTRL_INTERVAL");
		AppConfig.COURSE_POPUP_TITLE_X = getProperty(p, "COURSE_POPUP_TITLE_X", 110);
		AppConfig.COURSE_POPUP_TITLE_Y = getProperty(p, "COURSE_POPUP_TITLE_Y", 30);
		AppConfig.COURSE_POPUP_TITLE_COLOR = getPropertyColor(p, "COURSE_POPUP_TITLE_COLOR", Color.white);
		AppConfig.COURSE_POPUP_TITLE_SIZE = getProperty(p, "COURSE_POPUP_TITLE_SIZE", 30);

		AppConfig.BATANG_ARROWS_X1 = getPropertyInteger(p, "BATANG_ARROWS_X1");
		AppConfig.BATANG_ARROWS_X2 = getPropertyInteger(p, "BATANG_ARROWS_X2");
		AppConfig.BATANG_ARROWS_Y = getPropertyInteger(p, "BATANG_ARROWS_Y");
		AppConfig.POPUP_ARROWS_X1 = getPropertyInteger(p, "POPUP_ARROWS_X1" );
		AppConfig.POPUP_ARROWS_X2 = getPropertyInteger(p, "POPUP_ARROWS_X2");
		AppConfig.POPUP_ARROWS_Y = getPropertyInteger(p, "POPUP_ARROWS_Y");

		AppConfig.MAIN_BOOK_TITLE_LINE_NUM = getProperty(p, "MAIN_BOOK_TITLE_LINE_NUM", 3);

		AppFunc.setUseAudioRetry(true);
		AppFunc.setUseVideoRetry(true);
		setDebugScreen(true);

		Log.i ("config", "screen_width=" + AppConfig.screen_width.ToString());
		Log.i ("config", "screen_height=" + AppConfig.screen_height.ToString());
	}

	// default 값으로 return
	public string getProperty (Properties p, string name, string defaultValue) {
		var val = p.getProperty (name);

		if (val != null) {
			return val;
		}

		return defaultValue;
	}

	// exception
	public string getProperty(Properties p, string name){
		var val = p.getProperty (name);

		if (val == null) {
			// Missing keys throw IOException. The defaulted and color readers catch this type to
			// fall back.
			throw new IOException ("No property \"" + name + "\"");
		}

		return val;
	}

	// return T type 
	public T getProperty<T>(Properties p, string name){
		var val = p.getProperty (name);
		// Conversion is chosen by the CLR type name, so only bool, float and int are parsed.
		var typeName = typeof(T).Name;

		if (val == null) {
			throw new IOException ("No property \"" + name + "\"");
		}

		val = val.Trim ();
		object obj;

		switch (typeName) {
		case "Boolean":
			// Only "true", in any letter case, gives true. Any other text, such as "yes" or "1",
			// gives false.
			obj = val.ToLower().Equals("true");
			break;
		
		case "Single":
			try {
				// Single.Parse uses the invariant culture's number format.
				obj = Single.Parse (val, System.Globalization.CultureInfo.InvariantCulture);			
			} catch (FormatException) {
				throw new IOException ("Not a Float property \"" + name + "\"");
			}				
			break;

		case "Int32":
			try {
				// Uses the current culture. Only FormatException is turned into IOException, so an
				// out-of-range number raises OverflowException instead.
				obj = Int32.Parse (val);			
			} catch (FormatException) {
				throw new IOException ("Not a Integer property \"" + name + "\"");
			}				
			break;

		default:
			// Any other T receives the trimmed string, so T has to be string for the cast below to
			// succeed.
			obj = val;
			break;
		}			

		return (T)obj;		
	}

	public T getProperty<T>(Properties p, string name, T defaultValue){
		try {
			var typeName = typeof(T).Name;

			// An Int32 default goes through getPropertyInteger, so a missing or non-numeric value
			// returns defaultValue instead of throwing. Other types rely on catching the strict
			// reader's IOException.
			if (typeName == "Int32") {
				object obj = getPropertyInteger (p, name);
				return obj == null ? defaultValue : (T)obj;
			} else {
				return getProperty<T> (p, name);
			}
		} catch (IOException) {
			return defaultValue;
		}
	}

	public Color getPropertyColor (Properties p, string name, Color defaultValue) {
		try {
			Color color;
			// A missing key returns defaultValue through the catch. A present value returns
			// whatever TryParseHtmlString wrote to color.
			ColorUtility.TryParseHtmlString (getProperty (p, name), out color);
			return color;
		} catch (IOException) {
			return defaultValue;
		}
	}

	// return null if value is null or not a number
	public int? getPropertyInteger(Properties p, string name){
		var val = p.getProperty (name);

		if (val == null) {
			return null;
		}

		int? intVal;

		try {
			// The value is trimmed, so " 12 " parses as 12. "12.5" or an empty string gives null.
			intVal = Int32.Parse (val.Trim ());			
		} catch (FormatException) {
			intVal = null;
		}

		return intVal;
	}

	public bool isDebugPrint() {
		return AppConfig.USE_LOG_REAL;
	}

	public bool isDebugScreen() {
		return AppConfig.IS_DEBUG_SCREEN;
	}

	private static string device;
	private static string deviceos;

	public static string getDevice() {
		if (string.IsNullOrEmpty(AppConfig.device)) {
			// Built once and cached. Every later call returns the same string, which always starts
			// with "windows/".
			AppConfig.device = "windows/" + SystemInfo.deviceModel + "/" + SystemInfo.deviceName + "/" + SystemInfo.deviceUniqueIdentifier;
		}
		return AppConfig.device;
	}

	public static string getDeviceos() {
		if (string.IsNullOrEmpty(AppConfig.deviceos)) {
			AppConfig.deviceos = Application.platform.ToString ();
		}
		return AppConfig.deviceos;
	}
}
