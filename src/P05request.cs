/*
 * Builds or parses a P05 request whose header holds appname, device, uid, pidx, restudy and
 * entrylist. Like P01, it reads all fields from the XmlRequest root and supplies tab-indented
 * header lines through startHeaderTag and endHeaderTag.
 */
using System;

using System.Text;

using System.Xml;


public class P05request : Request
{

	new public int? getUid()
	{
		if (header != null)
		{
			return this.header.uid;
		}
		
		return null;
	}


	/// <summary>
	/// uid and pidx are non-nullable here, so a built request always has both set.
	/// </summary>
	public P05request(string version, string appname, string device, int uid, int pidx, string restudy, string entrylist)
	{
		this.header = new P05Header();
		this.header.version = version;
		this.header.appname = appname;
		this.header.device = device;
		this.header.uid = uid;
		this.header.pidx = pidx;
		((P05Header)this.header).restudy = restudy;
		((P05Header)this.header).entrylist = entrylist;
	}

	
	public P05request(string xml) 
	{
		this.header = new P05Header();
	
		if ( xml != null ) 
		{
			xml = xml.Trim();
		}
		
		this.xml = xml;
		SimpleXMLReader reader = new SimpleXMLReader(xml);

		XmlNode rootNode = reader.getNode("XmlRequest");
		// Without an XmlRequest root, every header field keeps its default.
		if (rootNode != null) 
		{
			this.header.appname = reader.getString(rootNode, "appname");
			// version comes from the root's attribute; the other fields are child elements.
			this.header.version = reader.getAttributeString(rootNode, "version");
			this.header.device = reader.getString(rootNode, "device");
			this.header.uid = reader.getInteger(rootNode, "uid");
			this.header.pidx = reader.getInteger(rootNode, "pidx");
			((P05Header)this.header).restudy = reader.getString(rootNode, "restudy");
			((P05Header)this.header).entrylist = reader.getString(rootNode, "entrylist");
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
			// Reads the header fields without a cast, since appname and device belong to the
			// shared header type.
			return tap+"<appname>"+header.appname+"</appname>\r\n" +
				tap+"<device>"+header.device+"</device>\r\n";
		}
	}

	override protected string endHeaderTag
	{
		get
		{ 
			P05Header ph = (P05Header)this.header;
			// A null entrylist yields an empty element.
			return tap+"<entrylist>"+ph.entrylist+"</entrylist>\r\n";
		}
	}

	public string toString() 
	{
		StringBuilder sb = new StringBuilder();

		sb.Append(this.header);

		return sb.ToString();
	}
}
