/*
 * Holds a parsed menu response. A required header supplies success, code and message, and the
 * optional parts are a title and lists of background, menu and animation items. toString joins
 * every part for logging, and toXml writes the data back out as a <menu> document. The forEdit
 * flag decides whether blank fields are still written as empty tags and whether version tags are
 * dropped. The count getters treat null lists as empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class ResultMenu {
	private ResultHeader header;
	private string title;
	private List<BgItem> bgitems;
	private List<MenuItem> menuitems;
	private List<AniItem> aniitems;
	
	/// <summary>
	/// Builds a header-only instance. The title and all three lists stay null, so every count
	/// getter returns 0.
	/// </summary>
	public ResultMenu(ResultHeader header) : this(header, null, null, null, null){
	}
	
	public ResultMenu(ResultHeader header, string title, List<BgItem> bgitems, List<MenuItem> menuitems, List<AniItem> aniitems){
		// The header is required because isSucc, getCode, getMessage and toString all dereference
		// it.
		if( header == null)
			throw new ArgumentException("header is null");
		this.header = header;
		this.title = title;
		this.bgitems = bgitems;
		this.menuitems = menuitems;
		this.aniitems = aniitems;
	}
    
    /// <summary>
    /// Ignores this object's own state and builds a new instance purely from the arguments.
    /// </summary>
    public ResultMenu makeInstance(ResultHeader header, string title, List<BgItem> bgitems, List<MenuItem> menuitems, List<AniItem> aniitems){
    	return new ResultMenu(header, title, bgitems, menuitems, aniitems);
    }

	public bool isSucc() {
		return header.isSucc();
	}

	public string getCode() {
		return header.getCode();
	}

	public string getMessage() {
		return header.getMessage();
	}

	public string getTitle() {
		return title;
	}

	public List<BgItem> getBgitems() {
		return bgitems;
	}

	public List<MenuItem> getMenuitems() {
		return menuitems;
	}

	public List<AniItem> getAniitems() {
		return aniitems;
	}
	
	public string toString(){
		StringBuilder sb = new StringBuilder();
		sb.Append(header.toString());
		sb.Append(", title=" + title);
		if( bgitems != null){
			foreach( BgItem item in bgitems){
				sb.Append(", bgItem=[" + item + "]");
			}
		}
		if( menuitems != null){
			foreach( MenuItem item in menuitems){
				sb.Append(", menuItem=[" + item + "]");
			}
		}
		if( aniitems != null){
			foreach( AniItem item in aniitems){
				sb.Append(", aniItem=[" + item + "]");
			}
		}
		return sb.ToString();
	}
	
	
	/// <summary>
	/// The normal output: blank optional fields are left out and version tags are included.
	/// </summary>
	public string toXml(){
		return toXml(false);
	}
	
	/// <summary>
	/// With forEdit true, the image, audio, name, text, styles and data tags are written even when
	/// blank, and ver tags are dropped. Title and subtype are written only when non-blank in both
	/// modes.
	/// </summary>
	public string toXml(bool forEdit){
		StringBuilder sb = new StringBuilder();
		// Each line ends with CRLF, and nesting is shown with tabs.
		sb.Append("<menu>\r\n");
		if( title != null){
			sb.Append("\t<title>" + title + "</title>\r\n");
		}
		if( bgitems != null && bgitems.Count>0){
			foreach( BgItem menu in bgitems){
				sb.Append("\t<bgitem>\r\n");
					// Each bgitem always gets name and image tags. It gets a ver tag only outside
					// edit mode and only when a version is set.
					sb.Append("\t\t<name>" + menu.getNameForXml() + "</name>\r\n");
				if(!forEdit){
					if( menu.getVer() != null){
						sb.Append("\t\t<ver>" + menu.getVerForXml() + "</ver>\r\n");
					}
				}
					sb.Append("\t\t<image>" + menu.getImageForXml() + "</image>\r\n");
				sb.Append("\t</bgitem>\r\n");
			}
		}
		if( menuitems != null && menuitems.Count>0){
			foreach( MenuItem menu in menuitems){
		        sb.Append("\t<menuitem>\r\n");
				sb.Append("\t\t<type>" + (menu.getMenuType()?.ToString()) + "</type>\r\n");
				sb.Append("\t\t<key>" + menu.getMenuKeyForXml() + "</key>\r\n");
				if( ! StringUtils.isNullOrBlank(menu.getTitle())){
				sb.Append("\t\t<title>" + menu.getTitleForXml() + "</title>\r\n");
				}
				if(forEdit || ! StringUtils.isNullOrBlank(menu.getImage())){
					sb.Append("\t\t<image>" + menu.getImageForXml() + "</image>\r\n");
				}
				if( forEdit || ! StringUtils.isNullOrBlank(menu.getAudio())){
					sb.Append("\t\t<audio>" + menu.getAudioForXml() + "</audio>\r\n");
				}
				// The name, ver and text tags are nested under this check. Outside edit mode, an
				// item with blank text gets none of the three, even when its name is set.
				if( forEdit || ! StringUtils.isNullOrBlank(menu.getText())){
					if( forEdit || ! StringUtils.isNullOrBlank(menu.getName())){
					sb.Append("\t\t<name>" + menu.getName() + "</name>\r\n");
					}
					if(!forEdit){
						if( menu.getVer() != null){
							sb.Append("\t\t<ver>" + menu.getVerForXml() + "</ver>\r\n");
						}
					}
					// The text is wrapped in CDATA, so any markup inside it is kept as character
					// data.
					sb.Append("\t\t<text><![CDATA[" + menu.getTextForXml() + "]]></text>\r\n");
				}
				if( forEdit || ! StringUtils.isNullOrBlank(menu.getStyles())){
					sb.Append("\t\t<styles>" + menu.getStylesForXml() + "</styles>\r\n");
				}
				if( ! StringUtils.isNullOrBlank(menu.getSubtype())){
					sb.Append("\t\t<subtype>" + menu.getSubtypeForXml() + "</subtype>\r\n");
				}
				string data = menu.getData();
				if( forEdit || ! StringUtils.isNullOrBlank(data)){
					sb.Append("\t\t<data>" + data + "</data>\r\n");
				}
				// The arlevel, lexile and coursecode tags are written in both modes whenever their
				// values are non-null.
				if( menu.getArlevel() != null){
					sb.Append("\t\t<arlevel>" + menu.getArlevel().ToString() + "</arlevel>\r\n");
				}
				if( menu.getLexile() != null){
					sb.Append("\t\t<lexile>" + menu.getLexile() + "</lexile>\r\n");
				}
				if(menu.getCourseCode() != null){
					sb.Append("\t\t<coursecode>" + menu.getCourseCode() + "</coursecode>\r\n");
				}
		        sb.Append("\t</menuitem>\r\n");
			}
		}
   		sb.Append("</menu>\r\n");
		return sb.ToString();
	}
	
	//배경, 메뉴, 애니메이션
	
	
	public int getMenuitemCnt(){
		// A null list counts as 0, the same as an empty one. The other two count getters follow
		// the same rule.
		if( menuitems == null)
			return 0;
		return menuitems.Count;
	}
	
	public int getAniitemCnt(){
		if( aniitems == null)
			return 0;
		return aniitems.Count;
	}
	
	public int getBgitemCnt(){
		if( bgitems == null)
			return 0;
		return bgitems.Count;
	}
	
}
