/*
 * Builds or parses a P08 request whose words carry an entidx, a type text and a retry count, and
 * scores them. One constructor takes the header values directly, and words are then added with
 * add. After that, the inherited toXml emits pup, co and reco through headerAppend and the words
 * through XmlAppend. The other constructor reads the same layout back from XML.
 */
using System; 
using System.Xml; 
using System.Text;
using System.Collections.Generic;

public class P08Header : PHeader { 
	public int? pup;
	public int? co;
	public int? reco;

	public string toString () {
		return "Header{version=" + version + ", uid=" + uid + ", pidx=" + pidx + ", restudy=" + restudy + ", pup=" + pup + ", co=" + co + ", reco=" + reco + "}";
	}
}

public class P08request : Request { 

	public List<P08Word> words = new List<P08Word>();  

	public int? getUid () {
		if (header != null) {
			return header.uid;
		}
		return null;
	}

	/// <summary>
	/// The integer arguments become non-null header values, so toXml always writes uid, pidx, pup,
	/// co and reco with content.
	/// </summary>
	public P08request (string version, int uid, int pidx, string restudy, int pup, int co, int reco) {
		header = new P08Header();
		header.version = version;
		header.uid = uid;
		header.pidx = pidx;

		P08Header head = header as P08Header;
		head.restudy = restudy;
		head.pup = pup;
		head.co = co;
		head.reco = reco;
	}

	/// <summary>
	/// Both constructors install a P08Header, so the cast in this setter and in setReco finds one.
	/// </summary>
	public void setCo (int co) { 
		P08Header head = header as P08Header;
		head.co = co;
	}

	public void setReco (int reco) { 
		P08Header head = header as P08Header;
		head.reco = reco;  
	}

	public void add (int entidx, string type, int retry) {
		words.Add(new P08Word(entidx, type, retry));
	} 

	/// <summary>
	/// Request.toXml inserts this after restudy and before the end header tag, using the same tap
	/// indentation as the other header lines.
	/// </summary>
	protected override string headerAppend { 
		get {
			P08Header head = header as P08Header;
			return tap + "<pup>" + head.pup + "</pup>\r\n" +
					tap + "<co>" + head.co + "</co>\r\n" +
					tap + "<reco>" + head.reco + "</reco>\r\n";
		}
	}

	/// <summary>
	/// Null words are skipped. A null type or a missing retry is written as an empty element, so
	/// each word keeps all three child elements.
	/// </summary>
	protected override void XmlAppend(StringBuilder sb) { 
		sb.Append("\t<Words>\r\n");  
		foreach (P08Word word in words) {
			if (word != null) {
				sb.Append("\t\t <word><entidx>" + word.entidx + "</entidx>");
				sb.Append("<type>" + (word.type != null ? (word.type) : "") + "</type>");
				sb.Append("<retry>" + (word.retry.HasValue ? (word.retry.ToString()) : "") + "</retry>");
				sb.Append("</word>\r\n");
			}
		} 
		sb.Append("\t</Words>\r\n");  
	}

	/// <summary>
	/// The score is words times 100 divided by the total tries, truncated. For example, retries 0,
	/// 0, 1 and 3 give tries 1+1+2+4=8, so 4*100/8=50. A word without retry adds a word but no
	/// tries, and an empty list returns null.
	/// </summary>
	public int? getActualScore () {
		int sum = 0;
		int trysum = 0;
		foreach (P08Word word in words) {
			trysum += word.getTrynum();
			sum++;
		}
		if (trysum == 0) {
			return null;
		}
		return sum * 100 / trysum;
	}


	/// <summary>
	/// Mirrors the layout that toXml writes: Headers holds pup, co and reco, and Words holds the
	/// word elements.
	/// </summary>
	public P08request (string xml) { 
		header = new P08Header(); 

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
		
			P08Header head = header as P08Header;
			head.restudy = reader.getString(nodeHeaders, "restudy");
			head.pup = reader.getInteger(nodeHeaders, "pup");
			head.co = reader.getInteger(nodeHeaders, "co");
			head.reco = reader.getInteger(nodeHeaders, "reco");

			XmlNode nodeWords = reader.getNode("Words");
			XmlNodeList nodeWordlist = reader.getNodeList(nodeWords, "word");

			if (nodeWordlist != null) {
				for (int i = 0; i < nodeWordlist.Count; i++) {
					XmlNode node = nodeWordlist.Item(i);
					int? entidx = reader.getInteger(node, "entidx");
					string type = reader.getString(node, "type");
					int? retry = reader.getInteger(node, "retry");
					words.Add(new P08Word(entidx, type, retry));
				}
			}
		}
	}

	public string toString() { 
		StringBuilder sb = new StringBuilder();
		sb.Append(header); 
		if (words != null) {
			foreach (P08Word word in words) {
				sb.Append("\n" + word);
			}
		}
		return sb.ToString();
	} 
}   


public class P08Word : Word {
	public string type;
	public int? retry;
	
	public P08Word (int? entidx, string type, int? retry) { 
		this.entidx = entidx; 
		this.type = type;
		this.retry = retry;
	}

	public bool isCorrect () {
		if (this.getTrynum() == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same rule as P06Word: retry plus one, or 0 when retry is missing. getActualScore
	/// sums these values.
	/// </summary>
	public int getTrynum () {
		if (retry.HasValue) {
			return PacketFunc.parseInt(retry, -1) + 1;
		}
		return 0;
	}

	public string toString () {
		return "Word{entidx=" + entidx + ", type=" + type + ", retry=" + retry + " }";
	}
}
