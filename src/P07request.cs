/*
 * Parses a P07 request into P07Header and P07Word objects, where each word holds a list of content
 * entries with cidx, retry and ti. The constructor creates the header first, then fills the shared
 * header fields and the extras pup and epass from Headers. Next it walks each word's first
 * contents element and collects its content children. P07Header, P07Content and P07Word each
 * render themselves as short text.
 */
using System; 
using System.Text;
using System.Xml; 
using System.Collections.Generic; 

/// <summary>
/// Unlike the P06 and P08 words, this entry keeps retry as raw text rather than a parsed integer.
/// </summary>
public class P07Content { 
	public int? cidx; 
	public string retry;
	public int? ti;

	public P07Content(int? cidx, string retry, int? ti) {
		this.cidx = cidx;
		this.retry = retry;
		this.ti = ti;
	}

	public string toString () {
		return "Word{cidx=" + cidx + ", retry=" + retry + ", ti=" + ti + " }";
	}
}

public class P07Header : PHeader {
	public int? pup;
	public int? epass;

	public string toString () {
		return "Header{version=" + version + ", uid=" + uid + ", pidx=" + pidx + ", restudy=" + restudy + ", pup=" + pup + ", epass=" + epass + "}";
	}
}

public class P07request : Request { 

	public List<P07Word> words = new List<P07Word>();

	public int? getUid () {
		if (header != null) {
			return header.uid;
		}
		return null;
	}

	/// <summary>
	/// Counts the word objects actually built, which can be fewer than the word elements in the
	/// XML.
	/// </summary>
	public int getWordcnt () { 
		if (words != null) {
			return words.Count;
		}
		return 0;
	}

	public P07request (string xml) { 
		header = new P07Header(); 
		
		if (xml != null)xml = xml.Trim();
		this.xml = xml; 

		SimpleXMLReader reader = new SimpleXMLReader(xml);
		XmlNode nodeHeaders = reader.getNode("Headers");
		// Words are parsed only when a Headers element exists.
		if (nodeHeaders != null) { 
			header.appname = reader.getString(nodeHeaders, "appname");
			header.version = reader.getAttributeString(nodeHeaders, "version");
			header.device = reader.getString(nodeHeaders, "device");
			header.uid = reader.getInteger(nodeHeaders, "uid");
			header.pidx = reader.getInteger(nodeHeaders, "pidx");
		
			// This cast finds a P07Header because the constructor assigned one above.
			P07Header head = header as P07Header;
			head.restudy = reader.getString(nodeHeaders, "restudy");
			head.pup = reader.getInteger(nodeHeaders, "pup"); 
			head.epass = reader.getInteger(nodeHeaders, "epass"); 

			XmlNode nodeWords = reader.getNode("Words");
			XmlNodeList nodeWordlist = reader.getNodeList(nodeWords, "word");

			if (nodeWordlist != null) {
				for (int i = 0; i < nodeWordlist.Count; i++) {
					XmlNode node = nodeWordlist.Item(i);
					int? entidx = reader.getInteger(node, "entidx");
					XmlNodeList nodeContentsList = reader.getNodeList(node, "contents");
					// A word without any contents element is skipped entirely. When several
					// contents elements exist, only the first one is read.
					if (nodeContentsList != null && nodeContentsList.Count > 0) {
						XmlNodeList nodeContentlist = reader.getNodeList(nodeContentsList.Item(0), "content");

						List<P07Content> contents = new List<P07Content>();
						// A contents element with no content children still yields a word, with an
						// empty content list.
						if (nodeContentlist != null) { 
							for (int j = 0; j < nodeContentlist.Count; j++) {
								XmlNode nodeContent = nodeContentlist.Item(j);
								int? cidx = reader.getInteger(nodeContent, "cidx");
								string retry = reader.getString(nodeContent, "retry");
								int? ti = reader.getInteger(nodeContent, "ti");
								contents.Add(new P07Content(cidx, retry, ti));
							}
						}
						words.Add(new P07Word(entidx, contents));
					}
				}
			}
		}
	}

	public string toString() { 
		StringBuilder sb = new StringBuilder();
		sb.Append(header); 
		if (words != null) {
			foreach (P07Word word in words) {
				sb.Append("\n" + word);
			}
		}
		return sb.ToString();
	} 
}   

public class P07Word : Word {

	public List<P07Content> contents = new List<P07Content>();
	
	public P07Word (int? entidx, List<P07Content> contents) { 
		this.entidx = entidx;  
		this.contents = contents;
	}

	public string toString () {
		return "Word{entidx=" + entidx + ", Contents=" + contents + "}";
	}
}
