/*
 * Base request that serialises its header to XML. toXml fixes the outline, and subclasses change
 * indentation, wrapper tags, extra header lines and the body through the overridable properties
 * and XmlAppend.
 */
using System.Text;

public class Request { 

	protected const string xmlTag = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n";
	public string xml;
	public Header header;

	protected virtual string tap {
		get {
			return "\t\t";
		}
	}

	protected virtual string startHeaderTag { 
		get {
			return "\t<Headers>\r\n";
		}
	}

	protected virtual string endHeaderTag { 
		get {
			return "\t</Headers>\r\n";
		}
	}

	protected virtual string headerAppend { 
		get {
			return "";
		}
	}

	protected virtual void XmlAppend(StringBuilder sb) {
	}

	/// <summary>
	/// Restudy is written only for a PHeader. Null values concatenate as empty text, so a missing
	/// uid gives an empty uid element.
	/// </summary>
	public virtual string toXml() { 
		StringBuilder sb = new StringBuilder(	Request.xmlTag
				+ "<XmlRequest version=\"" + header.version + "\">\r\n"
				+ startHeaderTag
				+ tap + "<uid>" + header.uid + "</uid>\r\n"
				+ tap + "<pidx>" + header.pidx + "</pidx>\r\n" 
				+ (header is PHeader ? (tap + "<restudy>" + ((header as PHeader).restudy) + "</restudy>\r\n") : "")
				+ headerAppend 
				+ endHeaderTag);
		XmlAppend(sb);
		
		sb.Append("</XmlRequest>");
		return sb.ToString();
	}
	
}
