/*
 * Parses a P06 request from XML into a header and a list of words, each with an entidx and a retry
 * count. The constructor creates the header first, fills the shared and P06-specific header fields
 * from Headers, and then reads every word under Words. P06Word turns retry into a try count that
 * decides correctness.
 */
using System;  
using System.Text;
using System.Xml;
using System.Collections.Generic;

public class P06request : Request {

	public List<P06Word> words = new List<P06Word>();

	public int? getUid () {
		if (header != null) { 
			return header.uid;
		}
		return null;
	}
	public P06request (string xml) { 
		// The header is created before any parsing, so even unreadable XML leaves a non-null
		// header with empty fields.
		header = new P06Header(); 
		
		if (xml != null)xml = xml.Trim();
		this.xml = xml; 

		SimpleXMLReader reader = new SimpleXMLReader(xml);
		XmlNode nodeHeaders = reader.getNode("Headers");

		// Words are read only inside this branch, so without a Headers element the request also
		// has no words.
		if (nodeHeaders != null) { 
			header.appname = reader.getString(nodeHeaders, "appname");
			header.version = reader.getAttributeString(nodeHeaders, "version");
			header.device = reader.getString(nodeHeaders, "device");
			header.uid = reader.getInteger(nodeHeaders, "uid");
			header.pidx = reader.getInteger(nodeHeaders, "pidx");  
			
			P06Header head = header as P06Header;
			head.restudy = reader.getString(nodeHeaders, "restudy");
			head.pup = reader.getInteger(nodeHeaders, "pup"); 

			XmlNode nodeWords = reader.getNode("Words");
			XmlNodeList nodeWordlist = reader.getNodeList(nodeWords, "word");

			if (nodeWordlist != null) {
				for (int i = 0; i < nodeWordlist.Count; i++) {
					XmlNode node = nodeWordlist.Item(i);
					int? entidx = reader.getInteger(node, "entidx");
					int? retry = reader.getInteger(node, "retry");
					words.Add(new P06Word(entidx, retry));
				}
			}
		}
	}

	public string toString() { 
		StringBuilder sb = new StringBuilder();
		sb.Append(header); 
		if (words != null) {
			foreach (P06Word word in words) {
				sb.Append("\n" + word);
			}
		}
		return sb.ToString();
	} 
}   


public class P06Word : Word { 
	public int? retry;
	
	public P06Word (int? entidx, int? retry) { 
		this.entidx = entidx; 
		this.retry = retry;
	}

	public bool isCorrect () {
		if (this.getTrynum() == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The try number is retry plus one. For example, retry 0 gives 1, which isCorrect accepts, and
	/// retry 2 gives 3; a missing retry gives 0.
	/// </summary>
	public int getTrynum () {
		if (retry.HasValue) {
			return PacketFunc.parseInt(retry, -1) + 1;
		}
		return 0;
	}

	public string toString () {
		return "Word{entidx=" + entidx + ", retry=" + retry + " }";
	}
}
