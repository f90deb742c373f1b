/*
 * Builds or parses a T01 request whose header adds menutype and subtype, and offers a static
 * helper that produces response XML. It has no Headers wrapper: its startHeaderTag and
 * endHeaderTag overrides emit appname, device, menutype and subtype directly under XmlRequest with
 * a single-tab indent. The parsing constructor reads these fields from XmlRequest to match.
 */
using System.Text;
using System.Xml;

public class T01Header : Header {
	public string menutype;
	public string subtype;

	public string toString () {
		return "Header{version=" + version + ", appname=" + appname + ", device=" + device + ", uid=" + uid + ", pidx=" + pidx + ", menutype=" + menutype + ", subtype=" + subtype + "}"; 
	}
}

public class T01request : Request {

	public int? getUid () {
		if (header != null) {
			return header.uid;
		}
		return null;
	}
	public T01request (string appname, string version, string device, int uid, int pidx, string menutype, string subtype) { 
		header = new T01Header();
		header.appname = appname;
		header.version = version;
		header.device = device;
		header.uid = uid;
		header.pidx = pidx;

		T01Header head = header as T01Header;
		head.menutype = menutype;
		head.subtype = subtype;
	}

	public T01request (string xml) { 
		header = new T01Header(); 

		if (xml != null)xml = xml.Trim();
		this.xml = xml; 

		SimpleXMLReader reader = new SimpleXMLReader(xml);
		// Reads the header fields from the root element because toXml writes them there, without a
		// Headers element.
		XmlNode nodeHeaders = reader.getNode("XmlRequest");
		if (nodeHeaders != null) { 
			header.version = reader.getAttributeString(nodeHeaders, "version"); 
			header.appname = reader.getString(nodeHeaders, "appname");
			header.device = reader.getString(nodeHeaders, "device");
			header.uid = reader.getInteger(nodeHeaders, "uid");
			header.pidx = reader.getInteger(nodeHeaders, "pidx");
			T01Header head = header as T01Header;
			head.menutype = reader.getString(nodeHeaders, "menutype");
			head.subtype = reader.getString(nodeHeaders, "subtype");
		}
	}

	protected override string tap {
		get {
			return "\t";
		}
	}

	/// <summary>
	/// Request.toXml puts this right after the XmlRequest opening tag, so appname and device come
	/// before uid and pidx.
	/// </summary>
	protected override string startHeaderTag { 
		get {
			return tap + "<appname>" + header.appname + "</appname>\r\n" + 
					tap + "<device>" + header.device + "</device>\r\n";
		}
	}

	/// <summary>
	/// Written after uid, pidx and any headerAppend text. It emits menutype and subtype in place of
	/// a closing header tag.
	/// </summary>
	protected override string endHeaderTag { 
		get {
			T01Header head = header as T01Header;
			return tap + "<menutype>" + head.menutype + "</menutype>\r\n" +
				tap + "<subtype>" + head.subtype + "</subtype>\r\n";
		}
	}

	public string toString() { 
		StringBuilder sb = new StringBuilder();
		sb.Append(header); 
		return sb.ToString();
	}

	/// <summary>
	/// Builds the same element structure as ResponseXml.toXml, but uses \n line ends and indents
	/// XmlResponse itself.
	/// </summary>
	public static string getResponse (string errCode, string errMsg, string uid) {
		return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + 
			"	<XmlResponse>\n" +
			"		<ServiceError>\n" +
			"		<code>" + errCode + "</code>\n" +
			"		<message>" + errMsg + "</message>\n" +
			"		</ServiceError>\n" +
			"	<RequestInfo>\n" +
			"		<uid>" + uid + "</uid>\n" +
			"	</RequestInfo>\n" +
			"	</XmlResponse>\n";
	}
}
