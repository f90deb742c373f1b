/*
 * Holds one menu entry: display text and media, a typed key, placement coordinates, price and
 * purchase state, and an attached object. It is built in one of two ways. The typed constructors
 * check the menu type and fill fields through setters that trim strings. The string constructor
 * only stores a copy of tagged text; Parsing() later reads each tag through TagUtils into the same
 * setters and then drops the text. getData writes placement values as "name=value;" pairs, and
 * setData and the static parse helpers read them back.
 */
using UnityEngine;
using Libs;

public class MenuItem {
	
	public const string PRICE_NOTICE = "${notice}";
	
	/// <summary>
	/// Key names the static parse helpers look up in a data line such as "x=10;y=20;price=0;";
	/// getData writes the same names as literals.
	/// </summary>
	public const string VAR_PRICE = "price";

	public const string VAR_X = "x";
	public const string VAR_Y = "y";
	public const string VAR_SMSX = "smsx";
	public const string VAR_SMSY = "smsy";
	public const string VAR_PHONECALLX = "phonecallx";
	public const string VAR_PHONECALLY = "phonecally";
	public const string VAR_EPOINT = "epoint";
	public const string VAR_COVER_IMAGE = "cover_image";
	public const string VAR_COVER_IMAGE_X = "cover_image_x";
	public const string VAR_COVER_IMAGE_Y = "cover_image_y";
	public const string VAR_COVER_IMAGE_HALIGN = "cover_image_halign";
	public const string VAR_COVER_IMAGE_VALIGN = "cover_image_valign";
	public const string VAR_WWWPLAN = "wwwplan";
	
	/// <summary>
	/// The parameterless constructor sets this to MenuType.NOACTION, but the string constructor
	/// leaves it null until Parsing runs, so haveYoutube needs one of those first.
	/// </summary>
	private MenuType type;
	/// <summary>
	/// May be filled lazily by getMenuKeyString from the stored tagged text before Parsing has run.
	/// </summary>
	private MenuKey menukey;
	private string title;
	private string subtitle;
	private string image;
	private string audio;
	private string name;
	/// <summary>
	/// Null means no version; getVerForXml turns it into an empty string.
	/// </summary>
	private int? ver;
	private string text;
	private string styles;
	private string subtype;

	private int? x;
	private int? y;
	private int? smsx;
	private int? smsy;
	private string phone;
	private int? phonecallx;
	private int? phonecally;
	private Epoint epoint;
	private string price;
	private string cover_image;
	/// <summary>
	/// Defaults to 0, and getData leaves out a zero offset, so 0 and unset look the same in the
	/// data line.
	/// </summary>
	private float cover_image_x;
	private float cover_image_y;
	/// <summary>
	/// Compared to null in getData, so an unset alignment is simply skipped there.
	/// </summary>
	private Halign cover_image_halign;
	private Valign cover_image_valign;
	private string wwwplan;

	/// <summary>
	/// Parsing stores this only when the tag gives a value above zero; otherwise it stays null.
	/// </summary>
	private float? arlevel;
	private string lexile;
	private string courseCode;

	private bool purchased = false;
	private int? rate;

	private string grade;
	private string basicstatus;
	private string restudy;

	/// <summary>
	/// Any caller-supplied object carried along with the entry; withObject sets it and returns this
	/// for chaining.
	/// </summary>
	private object obj;

	private bool hasCloseButton = false;
	private bool shadow = false;

	/// <summary>
	/// Raw tagged text kept from the string constructor until Parsing finishes, which sets it to
	/// null; while it is non-null, getMenuKeyString can derive the key from it.
	/// </summary>
	private string menuitem_string;

	public bool HasCloseButton {
		get {
			return hasCloseButton;
		}
		set {
			hasCloseButton = value;
		}
	}

	public bool Shadow {
		get {
			return shadow;
		}
		set {
			shadow = value;
		}
	}

	public string getName() {
		return name;
	}

	public void setName(string name) {
		setName(name, true);
	}
	
	/// <summary>
	/// With removeSpecial the name is trimmed and every "." and space becomes "_", e.g. " my.file
	/// name " becomes "my_file_name"; without it only trimming happens.
	/// </summary>
	public void setName(string name, bool removeSpecial) {
		if (removeSpecial) {
			this.name = StringUtils.replaceAll(name!=null ? name.Trim() : name, ".", "_");
			this.name = StringUtils.replaceAll(this.name, " ", "_");
		} else {
			this.name = name!=null ? name.Trim() : name;
		}
	}

	public int? getVer() {
		return ver;
	}

	/// <summary>
	/// Gives the decimal text of the version, e.g. 3 becomes "3", or an empty string when there is
	/// none.
	/// </summary>
	public string getVerForXml() {
		if (ver == null) {
			return "";
		} else {
			return ""+ver;
		}
	}
	
	public void setVer(int? ver) {
		this.ver = ver;
	}
	
	public string getTitle() {
		return title;
	}
	
	public string getTitleForXml() {
		if (title == null) {
			return "";
		} else {
			return title;
		}
	}

	/// <summary>
	/// Like the other string setters here, trims surrounding whitespace and keeps null as null.
	/// </summary>
	public void setTitle(string title) {
		this.title = title!=null ? title.Trim() : title;
	}

	public string getSubtitle() {
		return subtitle;
	}
	
	public string getSubtitleForXml() {
		if (subtitle == null) {
			return "";
		} else {
			return subtitle;
		}
	}
	
	public void setSubtitle(string subtitle) {
		this.subtitle = subtitle!=null ? subtitle.Trim() : subtitle;
	}
	
	public MenuType getMenuType() {
		return type;
	}
	
	public void setMenuType(MenuType menuType) {
		this.type = menuType;
	}
	
	public MenuKey getMenuKey() {
		return menukey;
	}

	/// <summary>
	/// Prefers an existing key. Otherwise, if the raw text is still held, it builds and caches a
	/// key from parsingKey without a menu type, so no YouTube cleanup is applied yet; Parsing later
	/// re-cleans that cached key with the type. Returns null when neither source exists, and can
	/// throw TagParseException when neither key tag is found.
	/// </summary>
	public string getMenuKeyString() {
		if (menukey != null) {
			return menukey.toString();
		} else if (menuitem_string!=null) {
			this.menukey = new MenuKey(parsingKey());
			return menukey.toString();
		}
		return null;
	}

	/// <summary>
	/// Returns an empty string when there is no key object or its value is null.
	/// </summary>
	public string getMenuKeyForXml() {
		if (menukey == null || menukey.getValue()==null) {
			return "";
		} else {
			return menukey.getValue();
		}
	}
	
	public void setMenuKey(MenuKey menukey) {
		this.menukey = menukey;
	}
	
	public string getPrice() { // 상품코드(또는 포인트)
		return price;
	}

	/// <summary>
	/// Only null or the exact string "0" count as free; "0.0" or "00" count as priced.
	/// </summary>
	public bool isFree() {
		return price==null || price.Equals("0");
	}
	
	public void setPrice(string price) { // 상품코드(또는 포인트)
		this.price = price!=null ? price.Trim() : price;
	}

	public float? getArlevel() {
		return arlevel;
	}
	
	public void setArlevel(float? arlevel) {
		this.arlevel = arlevel;
	}

	public string getLexile() {
		return lexile;
	}
	
	public void setLexile(string lexile) {
		this.lexile = lexile;
	}

	public string getCourseCode() { // 과정 기본교과서 코드
		return courseCode;
	}
	
	public void setCourseCode(string courseCode) {
		this.courseCode = courseCode;
	}
	
	public string getImage() {
		return image;
	}

	public string getImageForXml() {
		if (image == null) {
			return "";
		} else {
			return image;
		}
	}

	public void setImage(string image) {
		this.image = image!=null ? image.Trim() : image;
	}
	
	public bool isHttpImage() {
		return image!=null && image.ToLower().StartsWith("http://");
	}

	public bool isFtpImage() {
		return image!=null && image.ToLower().StartsWith("ftp://");
	}
	
	/// <summary>
	/// True for paths that start at a leading slash, e.g. "/img/a.png".
	/// </summary>
	public bool isRootImage() {
		return image!=null && image.ToLower().StartsWith("/");
	}

	public string getAudio() {
		return audio;
	}
	
	public string getAudioForXml() {
		if (audio == null) {
			return "";
		} else {
			return audio;
		}
	}
	
	public void setAudio(string audio) {
		this.audio = audio!=null ? audio.Trim() : audio;
	}
	
	public bool isHttpAudio() {
		return audio!=null && audio.ToLower().StartsWith("http://");
	}
	
	public bool isFtpAudio() {
		return audio!=null && audio.ToLower().StartsWith("ftp://");
	}
	
	public bool isRootAudio() {
		return audio!=null && audio.ToLower().StartsWith("/");
	}

	public bool isPurchased() {
		return purchased;
	}
	
	public void setPurchased(bool b) {
		this.purchased = b;
	}
	
	public string getText() {
		return text;
	}

	/// <summary>
	/// Hands the raw text straight to StringUtils.text2brtext with no null check of its own.
	/// </summary>
	public string getTextForXml() {
		return StringUtils.text2brtext(text);
	}

	public void setText(string text) {
		this.text = text!=null ? text.Trim() : text;
	}
	
	public string getStyles() {
		return styles;
	}
	
	public string getStylesForXml() {
		if (styles == null) {
			return "";
		} else {
			return styles;
		}
	}

	public void setStyles(string styles) {
		this.styles = styles!=null ? styles.Trim() : styles;
	}
	
	
	/// <summary>
	/// Appends pairs in a fixed order, and only for values that are set; x/y, sms and phonecall are
	/// written only when both halves of the pair are non-null. E.g. x=10, y=20 and price "0" give
	/// "x=10;y=20;price=0;". Cover image offsets and alignments are written only when a cover image
	/// exists.
	/// </summary>
	public string getData() {
		System.Text.StringBuilder data = new System.Text.StringBuilder();
		if (x != null && y != null) {
			data.Append("x=" + x + ";" + "y=" + y + ";");
		}
		if (smsx != null && smsy != null) {
			data.Append("smsx=" + smsx + ";" + "smsy=" + smsy + ";");
		}
		if (phonecallx != null && phonecally != null) {
			data.Append("phonecallx=" + phonecallx + ";" + "phonecally=" + phonecally + ";");
		}
		if (epoint != null) {
			data.Append("epoint=" + epoint + ";");
		}
		if (price != null) {
			data.Append("price=" + price + ";");
		}
		if (cover_image != null) {
			data.Append("cover_image=" + cover_image + ";");
			if (cover_image_x != 0) {
				data.Append("cover_image_x=" + cover_image_x + ";");
			}
			if (cover_image_y != 0) {
				data.Append("cover_image_y=" + cover_image_y + ";");
			}
			if (cover_image_halign != null) {
				data.Append("cover_image_halign=" + cover_image_halign + ";");
			}
			if (cover_image_valign != null) {
				data.Append("cover_image_valign=" + cover_image_valign + ";");
			}
		}
		if (wwwplan != null) {
			data.Append("wwwplan=" + wwwplan + ";");
		}

		return data.ToString();
	}

	/// <summary>
	/// Overwrites each listed field from the line, so a key missing from data sets that field to
	/// null. Cover image offsets and alignments are not read here and keep their current values,
	/// and price is stored without trimming.
	/// </summary>
	public void setData(string data) {
		this.x = parseX(data);
		this.y = parseY(data);
		this.smsx = parseSmsx(data);
		this.smsy = parseSmsy(data);
		this.phonecallx = parsePhonecallx(data);
		this.phonecally = parsePhonecally(data);
		this.epoint = parseEpoint(data);
		this.price = parsePrice(data);
		this.cover_image = parseCoverImage(data);
		this.wwwplan = parseWwwPlan(data);
	}

	/// <summary>
	/// Each helper looks up its key with "=" between name and value and ";" ending the value,
	/// returning null when the key is absent.
	/// </summary>
	public static int? parseX(string data) {
		return StringUtils.getIntegerValueFromLine(data, VAR_X, "=", ";");
	}
	
	public static int? parseY(string data) {
		return StringUtils.getIntegerValueFromLine(data, VAR_Y, "=", ";");
	}

	public static int? parseSmsx(string data) {
		return StringUtils.getIntegerValueFromLine(data, VAR_SMSX, "=", ";");
	}
	
	public static int? parseSmsy(string data) {
		return StringUtils.getIntegerValueFromLine(data, VAR_SMSY, "=", ";");
	}
	
	public static int? parsePhonecallx(string data) {
		return StringUtils.getIntegerValueFromLine(data, VAR_PHONECALLX, "=", ";");
	}
	
	public static int? parsePhonecally(string data) {
		return StringUtils.getIntegerValueFromLine(data, VAR_PHONECALLY, "=", ";");
	}

	/// <summary>
	/// Returns null when the key is absent; otherwise maps the text through Epoint.getOrDefault.
	/// </summary>
	public static Epoint parseEpoint(string data) {
		string str = StringUtils.getStrValueFromLine(data, VAR_EPOINT, "=", ";");
		if(str==null) return null;
		return Epoint.getOrDefault(str);
	}

	public static string parsePrice(string data) {
		return StringUtils.getStrValueFromLine(data, VAR_PRICE, "=", ";");
	}

	public static string parseCoverImage(string data) {
		return StringUtils.getStrValueFromLine(data, VAR_COVER_IMAGE, "=", ";");
	}
	
	public static float? parseCoverImageX(string data) {
		return StringUtils.getFloatValueFromLine(data, VAR_COVER_IMAGE_X, "=", ";");
	}

	public static float? parseCoverImageY(string data) {
		return StringUtils.getFloatValueFromLine(data, VAR_COVER_IMAGE_Y, "=", ";");
	}

	/// <summary>
	/// The looked-up text, which may be null, goes straight to Halign.getOrDefault.
	/// </summary>
	public static Halign parseCoverImageHalign(string data) {
		return Halign.getOrDefault(StringUtils.getStrValueFromLine(data, VAR_COVER_IMAGE_HALIGN, "=", ";"));
	}

	public static Valign parseCoverImageValign(string data) {
		return Valign.getOrDefault(StringUtils.getStrValueFromLine(data, VAR_COVER_IMAGE_VALIGN, "=", ";"));
	}

	public static string parseWwwPlan(string data) {
		return StringUtils.getStrValueFromLine(data, VAR_WWWPLAN, "=", ";");
	}

	public Epoint getEpoint() {
		return epoint;
	}
	
	public string getSubtype() {
		return subtype;
	}
	
	public string getSubtypeForXml() {
		if (subtype == null) {
			return "";
		} else {
			return subtype;
		}
	}
	
	public void setSubtype(string subtype) {
		this.subtype = subtype!=null ? subtype.Trim() : subtype;
	}
	
	
	///////////////// position & pair

	public int? getX() {
		return x;
	}

	public int? getY() {
		return y;
	}

	public void setX(int? x) {
		this.x = x;
	}
	
	public void setY(int? y) {
		this.y = y;
	}

	public int? getSmsX() {
		return smsx;
	}

	public int? getSmsY() {
		return smsy;
	}

	public int? getPhonecallX() {
		return phonecallx;
	}

	public int? getPhonecallY() {
		return phonecally;
	}

	public string getCoverImage() {
		return this.cover_image;
	}
	
	public float getCoverImageX() {
		return this.cover_image_x;
	}

	public float getCoverImageY() {
		return this.cover_image_y;
	}
	
	public Halign getCoverImageHalign() {
		return this.cover_image_halign;
	}

	public Valign getCoverImageValign() {
		return this.cover_image_valign;
	}

	public void setCoverImage(string coverImage) {
		this.cover_image = coverImage;
	}
	
	/// <summary>
	/// Sets the cover image together with its offsets and alignments; the single-argument overload
	/// leaves those four untouched.
	/// </summary>
	public void setCoverImage(string coverImage, float x, float y, Halign halign, Valign valign) {
		setCoverImage(coverImage);
		this.cover_image_x = x;
		this.cover_image_y = y;
		this.cover_image_halign = halign;
		this.cover_image_valign = valign;
	}
	
	public string getWwwplan() {
		return this.wwwplan;
	}
	public void setWwwplan(string plan) {
		this.wwwplan = plan;
	}
	
	public void setObject(object obj) {
		this.obj = obj;
	}
	
	public MenuItem withObject(object obj) {
		setObject(obj);
		return this;
	}

	public object getObject() {
		return obj;
	}
	
	/// <summary>
	/// Delegates to the menu type, so the type must already be set by a typed constructor, the
	/// parameterless one or Parsing.
	/// </summary>
	public bool haveYoutube() {
		return type.haveYoutube();
	}
	
	public void setRate(int? rate) {
		this.rate = rate;
	}
	
	public int? getRate() {
		return rate;
	}

	public string getBasicStatus() {
		return basicstatus;
	}

	public string getGrade() {
		return grade;
	}

	public string getRestudy() {
		return restudy;
	}
	
	/// <summary>
	/// Only the type gets a value (NOACTION); every other field keeps its default.
	/// </summary>
	public MenuItem() {
		type = MenuType.NOACTION;
	}

	/// <summary>
	/// Only copies the text; no field is filled until Parsing is called, and the type stays null
	/// until then.
	/// </summary>
	public MenuItem(string menuitem_string) {
		this.menuitem_string = string.Copy(menuitem_string);
	}

	/// <summary>
	/// Tries the menu-key tag first and falls back to the plain key tag. A missing first tag is
	/// ignored, but a missing second tag throws a TagParseException that names both tags.
	/// </summary>
	private string parsingKey() {
		string key = null;
		try {
			key = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_MENUKEY);
		} catch (TagParseException ex) {
		}
		if (key == null) {
			try {
				key = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_KEY);
			} catch (TagParseException ex) {
				throw new TagParseException("Cannot find ["+MenuParser.Tag_MENUITEM_KEY
				                            + "] or ["+ MenuParser.Tag_MENUITEM_MENUKEY
				                            + "]");
			}
		}
		return key;
	}

	/// <summary>
	/// Returns at once when no raw text is held, which also makes a second call a no-op because the
	/// text is cleared at the end. Optional tags are each read in their own try block, so a missing
	/// tag just leaves that value null.
	/// </summary>
	public void Parsing() {
		if (this.menuitem_string==null) {
			return;
		}

		string name = null;
		try {
			name = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_NAME);
		} catch (TagParseException ex) {
		}

		int? ver = null;
		try {
			ver = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_VER);
		} catch (TagParseException ex) {
		}

		string title = null;
		try {
			title = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_TITLE);
		} catch (TagParseException ex) {
		}

		string subtitle = null;
		try {
			subtitle = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_SUBTITLE);
		} catch (TagParseException ex) {
		}
		
		// Unlike the other tags, this read has no try block, so a failure here ends Parsing before
		// any field or key is set.
		MenuType menuType = MenuType.getOrDefault(TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_TYPE));

		// A key cached earlier by getMenuKeyString is re-cleaned now with the parsed type, so a
		// YouTube type reduces it through FnCmsCommon.parseYoutubeID.
		if (menukey == null) {
			menukey = new MenuKey(parsingKey(), menuType);
		} else {
			menukey.setValue(menukey.getValue(), menuType);
		}
		
		string image = null;
		try {
			image = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_IMAGE);
		} catch (TagParseException ex) {
		}

		string audio = null;
		try {
			audio = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_AUDIO);
		} catch (TagParseException ex) {
		}
		
		string text = null;
		try {
			text = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_TEXT);
		} catch (TagParseException ex) {
		}

		// Fields are assigned only after this check, so a null type throws before title, image and
		// the rest are stored.
		if(menuType == null) throw new System.ArgumentException("menutype is null");

		this.type = menuType;
		setTitle(title);
		setSubtitle(subtitle);
		setImage(image);
		setAudio(audio);
		setName(name);
		setVer(ver);
		setText(text);
		// Clears any earlier rate; the rate tag further down sets it again only when that tag has
		// content.
		setRate(null);

		string styles = null;
		try {
			styles = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_STYLES);
		} catch (TagParseException ex) {
		}
		if (styles == null) {
			// Browser 속성을 textparams(WCR) 또는 WidgetProp(FCR) 형식으로 내려받음. 전역바리안트로 처리.
			try {
				styles = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_TEXTPARAMS);
			} catch (TagParseException ex) {
			}
		}
		setStyles(styles);
		
		string subtype = null;
		try {
			subtype = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_SUBTYPE);
		} catch (TagParseException ex) {
		}
		setSubtype(subtype);
		
		int? x=null, y=null, phonecallx=null, phonecally=null, smsx=null, smsy=null;
		string epoint=null, price=null, cover_image=null, wwwplan=null;
		string data = null;
		try {
			data = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_DATA);
		} catch (TagParseException ex) {
		}
		// When a data tag exists, every placement value comes from its "name=value;" pairs, keyed
		// by the tags' names, and the separate tags are ignored. Otherwise each value is read as
		// its own tag. Each pair shares a try block, so if the x tag is present but y is missing,
		// x keeps its value and y stays null.
		if (data != null) {
			x = StringUtils.getIntegerValueFromLine(data, MenuParser.Tag_MENUITEM_X.getTagName(), "=", ";");
			y = StringUtils.getIntegerValueFromLine(data, MenuParser.Tag_MENUITEM_Y.getTagName(), "=", ";");
			phonecallx = StringUtils.getIntegerValueFromLine(data, MenuParser.Tag_MENUITEM_PHONECALLX.getTagName(), "=", ";");
			phonecally = StringUtils.getIntegerValueFromLine(data, MenuParser.Tag_MENUITEM_PHONECALLY.getTagName(), "=", ";");
			smsx = StringUtils.getIntegerValueFromLine(data, MenuParser.Tag_MENUITEM_SMSX.getTagName(), "=", ";");
			smsy = StringUtils.getIntegerValueFromLine(data, MenuParser.Tag_MENUITEM_SMSY.getTagName(), "=", ";");
			epoint = StringUtils.getStrValueFromLine(data, MenuParser.Tag_MENUITEM_EPOINT.getTagName(), "=", ";");
			price = StringUtils.getStrValueFromLine(data, MenuParser.Tag_MENUITEM_PRICE.getTagName(), "=", ";");
			cover_image = StringUtils.getStrValueFromLine(data, MenuParser.Tag_MENUITEM_COVER_IMAGE.getTagName(), "=", ";");
			wwwplan = StringUtils.getStrValueFromLine(data, MenuParser.Tag_MENUITEM_WWWPLAN.getTagName(), "=", ";");
		} else {
			try {
				x = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_X);
				y = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_Y);
			} catch (TagParseException ex) {
			}		
			try {
				phonecallx = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_PHONECALLX);
				phonecally = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_PHONECALLY);
			} catch (TagParseException ex) {
			}
			try {
				smsx = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_SMSX);
				smsy = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_SMSY);
			} catch (TagParseException ex) {
			}		
			try {
				epoint = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_EPOINT);
			} catch (TagParseException ex) {
			}
			try {
				price = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_PRICE);
			} catch (TagParseException ex) {
			}
			try {
				cover_image = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_COVER_IMAGE);
			} catch (TagParseException ex) {
			}
			try {
				wwwplan = TagUtils.getInside(menuitem_string, MenuParser.Tag_MENUITEM_WWWPLAN);
			} catch (TagParseException ex) {
			}
		}
		setX(x);
		setY(y);
		// Writes all four phone and sms values, so ones not found clear any earlier value.
		withPhone(phonecallx, phonecally, smsx, smsy);
		// The epoint is replaced only when a value was found; otherwise the earlier one stays.
		if (epoint != null) withEpoint(Epoint.getOrDefault(epoint));
		if (subtype != null) withSubtype(subtype);
		setPrice(price);
		setCoverImage(cover_image);
		setWwwplan(wwwplan);

		// -1 is the fallback for a missing tag; only positive values are stored, so 0 or a missing
		// tag leaves arlevel as it was.
		float arlevel = TagUtils.getInsideFloat(menuitem_string, MenuParser.Tag_MENUITEM_ARLEVEL, -1.0f);
		if (arlevel > 0.0f) {
			setArlevel(arlevel);
		}
		
		int? rate = null;
		// The rate is parsed as an integer only when its tag has non-empty text; otherwise it
		// stays null from the reset above.
		if (TagUtils.getInsideString(menuitem_string, MenuParser.Tag_MENUITEM_RATE, "")!="") {
			rate = TagUtils.getInsideInt(menuitem_string, MenuParser.Tag_MENUITEM_RATE);
			setRate(rate);
		}

		// Exact, case-sensitive match, so "True" or a missing tag gives false.
		shadow = "true".Equals(TagUtils.getInsideString(menuitem_string, MenuParser.Tag_BGITEM_SHADOW, ""));

		// Clearing the raw text marks the item as parsed: later Parsing calls return at once, and
		// getMenuKeyString no longer derives a key from it.
		this.menuitem_string = null;
	}

	public MenuItem(MenuType menuType, MenuKey menuKey) 
		: this(menuType, menuKey, null, null, null, null, null, null, null, null) {
	}

	/// <summary>
	/// The int rate defaults to 0 and replaces the null that the chained constructor stores, so
	/// items made here report rate 0, not null; grade, basicstatus and restudy default to empty
	/// strings.
	/// </summary>
	public MenuItem(MenuType menuType, MenuKey menuKey, string title, string subtitle=null, string image=null, string audio=null, int rate=0, string grade="", string basicstatus="", string restudy="") 
		: this(menuType, menuKey, title, subtitle, image, audio, null, null, null, null) {
		setRate(rate);
		this.grade = grade;
		this.basicstatus = basicstatus;
		this.restudy = restudy;
	}

	/// <summary>
	/// Throws ArgumentException for a null type before any field is assigned.
	/// </summary>
	public MenuItem(MenuType menuType, MenuKey menuKey, string title, string subtitle, string image, string audio, string name, int? ver, string text, int? rate=null) {
		if(menuType == null) throw new System.ArgumentException("menutype is null");

		this.type = menuType;
		this.menukey = menuKey;
		setTitle(title);
		setSubtitle(subtitle);
		setImage(image);
		setAudio(audio);
		setName(name);
		setVer(ver);
		setText(text);
		setRate(rate);
	}

	public MenuItem withPhone(int? phonecallx, int? phonecally, int? smsx, int? smsy) {
		this.phonecallx = phonecallx;
		this.phonecally = phonecally;
		this.smsx = smsx;
		this.smsy = smsy;
		
		return this;
	}
	
	public MenuItem withEpoint(Epoint epoint) {
		this.epoint = epoint;
		return this;
	}
	
	public MenuItem withSubtype(string subtype) {
		this.subtype = subtype;
		return this;
	}
	
	public bool hasXY() {
		return x!=null && y!=null;
	}
	
	/// <summary>
	/// Like the other has-checks below, treats both null and the empty string as absent.
	/// </summary>
	public bool hasName() {
		return name != null && !name.Equals("");
	}
	
	public bool hasTitle() {
		return title != null && !title.Equals("");
	}

	public bool hasSubtitle() {
		return subtitle != null && !subtitle.Equals("");
	}
	
	public bool hasImage() {
		return image != null && !image.Equals("");
	}
	
	public bool hasAudio() {
		return audio != null && !audio.Equals("");
	}

	/// <summary>
	/// Joins title and name with "/", e.g. "Intro" and "ch_1" give "Intro/ch_1"; with no name it
	/// gives the title alone, and a null title concatenates as empty, giving "/ch_1".
	/// </summary>
	public string getInfo() {
		return getTitle() + (hasName() ? "/" + getName() : "");
	}
	
	/// <summary>
	/// Does not override object.ToString, so string conversion and logging do not use it unless it
	/// is called by name.
	/// </summary>
	public string toString() {
		return GetType().Name + "[menutype=" + type + ", key=" + menukey + ", title=" + title
			+ (subtitle!=null ? ", subtitle="+subtitle : "")
			+ (text!=null ? ", text="+text : "")
			+ (price!=null ? ", price="+price : "")
			+ (image!=null ? ", image="+image : "")
			+ (audio!=null ? ", audio="+audio : "")
			+ (x==null ? "" : ", x="+x)
			+ (y==null ? "" : ", y="+y)
			+ (wwwplan!=null ? ", wwwplan="+wwwplan : "")
			+ "]";
	}

}
