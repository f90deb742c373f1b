/*
 * Builds or parses a P01 request whose header carries appname, device, uid, pidx, restudy and
 * grade. One constructor fills a P01Header from arguments; the other trims incoming XML, keeps it
 * in xml and reads every field from the XmlRequest root. The tap, startHeaderTag and endHeaderTag
 * overrides supply tab-indented header lines for the base Request, and getResponse builds a fixed
 * error reply.
 */
using System;

using System.Text;

using System.Xml;


public class P01request : Request
{

	/// <summary>
	/// Hides the base getUid; returns null only when header is null, otherwise the header's uid,
	/// which may itself be null.
	/// </summary>
	new public int? getUid()
	{
		if (header != null)
		{
			return this.header.uid;
		}
		
		return null;
	}

    public P01request(string appname, string version, string device, int? uid, int pidx, string restudy, string grade)
	{
		this.header = new P01Header();
		this.header.appname = appname;
		this.header.version = version;
		this.header.device = device;
		this.header.uid = uid;
		this.header.pidx = pidx;
		((P01Header)this.header).restudy = restudy;
		((P01Header)this.header).grade = grade;
	}

	public P01request(string xml) 
	{
		this.header = new P01Header();
	
		if ( xml != null ) 
		{
			xml = xml.Trim();
		}
		
		this.xml = xml;
		SimpleXMLReader reader = new SimpleXMLReader(xml);

		// Unlike the P02 to P04 parsers, every field here is read from the XmlRequest root; if
		// that element is absent the header keeps its defaults.
		XmlNode rootNode = reader.getNode("XmlRequest");
		if (rootNode != null) 
		{
			this.header.appname = reader.getString(rootNode, "appname");
			// version is an attribute of the root element, while the other fields are child
			// elements.
			this.header.version = reader.getAttributeString(rootNode, "version");
			this.header.device = reader.getString(rootNode, "device");
			this.header.uid = reader.getInteger(rootNode, "uid");
			this.header.pidx = reader.getInteger(rootNode, "pidx");
			((P01Header)this.header).restudy = reader.getString(rootNode, "restudy");
			((P01Header)this.header).grade = reader.getString(rootNode, "grade");
		}
	}

	override protected string tap 
	{
		get{ return "\t"; }
	}

    override protected string startHeaderTag
	{
		get
		{ 
			P01Header ph = (P01Header)this.header;
			// Each line is tap-indented and ends in CRLF; a null appname or device becomes an
			// empty element because string concatenation turns null into "".
			return tap+"<appname>"+ph.appname+"</appname>\r\n" +
				tap+"<device>"+ph.device+"</device>\r\n";
		}
	}

	override protected string endHeaderTag
	{
		get
		{ 
			P01Header ph = (P01Header)this.header;
			return tap+"<grade>"+ph.grade+"</grade>\r\n";
		}
	}

	public string toString() 
	{
		StringBuilder sb = new StringBuilder();

		// Append(object) writes the header's ToString() result.
		sb.Append(this.header);

		return sb.ToString();
	}

	/// <summary>
	/// Argument values are inserted verbatim between the tags, so a null one yields an empty
	/// element.
	/// </summary>
	public static string getResponse(string errCode, string errMsg, string uid) 
	{
		return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"+
			"	<XmlResponse>\n"+
			"		<ServiceError>\n"+
			"		<code>"+errCode+"</code>\n"+
			"		<message>"+errMsg+"</message>\n"+
			"		</ServiceError>\n"+
			"	<RequestInfo>\n"+
			"		<uid>"+uid+"</uid>\n"+
			"	</RequestInfo>\n"+
			"	</XmlResponse>\n";
	}


}
