/*
 * Builds or parses a P02 request: a header plus a list of P02Word results with entidx, co and ti.
 * Built requests gain words through add, and XmlAppend writes them as a Words block, while
 * headerAppend contributes the pup line. Parsed requests take appname, version and device from the
 * XmlRequest root, and the remaining header fields and the word list from a Headers element.
 * getGcword counts the words not marked correct.
 */
using System;

using System.Text;

using System.Xml;
using System.Collections.Generic;


public class P02request : Request
{
	public List<P02Word> words = new List<P02Word>();

	new public int? getUid()
	{
		if (header != null)
		{
			return this.header.uid;
		}
		
		return null;
	}

	/// <summary>
	/// Counts every word whose co is not "0", including null, "9" and "E"; e.g. co values "0", "9"
	/// and null give 2.
	/// </summary>
	public int getGcword()
	{
		int gcword_num = 0;
		foreach (P02Word item in this.words)
		{
			if (!item.isCorrect())
				gcword_num++;
		}
		return gcword_num;
	}


	/// <summary>
	/// Sets version, uid, pidx, restudy and pup on a new P02Header.
	/// </summary>
	public P02request(string appname, string version, string device, int? uid, int? pidx, string restudy, int pup)
	{
		this.header = new P02Header();
		this.header.version = version;
		this.header.uid = uid;
		this.header.pidx = pidx;
		((P02Header)this.header).restudy = restudy;
		((P02Header)this.header).pup = pup;
	}

	public void add(int entidx, string co, int ti)
	{
		this.words.Add(new P02Word(entidx, co, ti));
	}

	override protected string headerAppend
	{
		get
		{ 
			P02Header ph = (P02Header)this.header;
			// A null pup yields an empty <pup></pup> element.
			return tap+"<pup>"+ph.pup+"</pup>\r\n";
		}
	}

	override protected void XmlAppend(StringBuilder sb)
	{
		sb.Append("	<Words>\r\n");
		foreach( P02Word word in this.words)
		{
			// Null entries are skipped, and null fields are written as empty elements; e.g. (5,
			// "9", 1200) becomes <word><entidx>5</entidx><co>9</co><ti>1200</ti></word>.
			if ( word != null)
			{
				sb.Append("		<word><entidx>"+word.entidx+"</entidx>");
				sb.Append("<co>"+(word.co != null? word.co:"")+"</co>");
				sb.Append("<ti>"+(word.ti.HasValue? word.ti.ToString():"")+"</ti>");
				sb.Append("</word>\r\n");
			}
		}
		sb.Append("	</Words>\r\n");
	}


	public P02request(string xml) 
	{
		this.header = new P02Header();
	
		if ( xml != null ) 
		{
			xml = xml.Trim();
		}
		
		this.xml = xml;
		SimpleXMLReader reader = new SimpleXMLReader(xml);

		XmlNode rootNode = reader.getNode("XmlRequest");
		if (rootNode != null) 
		{
			this.header.appname = reader.getString(rootNode, "appname");
			this.header.version = reader.getAttributeString(rootNode, "version");
			this.header.device = reader.getString(rootNode, "device");
		}

		// The word list is read only inside this block, so without a Headers element the request
		// has no words even if Words is present.
		XmlNode headerNode = reader.getNode("Headers");
		if (headerNode != null) 
		{
			this.header.uid = reader.getInteger(headerNode, "uid");
			this.header.pidx = reader.getInteger(headerNode, "pidx");
			((P02Header)this.header).restudy = reader.getString(headerNode, "restudy");
			((P02Header)this.header).pup = reader.getInteger(headerNode, "pup");

			XmlNode entriesNode = reader.getNode("Words");
			XmlNodeList items = reader.getNodeList(entriesNode, "word");
			// When getNodeList returns null, words stays empty.
			if (items != null) 
			{
				for(int i=0; i<items.Count; i++) 
				{
					XmlNode node = items.Item(i);
					int? entidx = reader.getInteger(node, "entidx");
					string co = reader.getString(node, "co");
					int? ti = reader.getInteger(node, "ti");
					this.words.Add(new P02Word(entidx, co, ti));
				}
			}
		}
	}

	public string toString() 
	{
		StringBuilder sb = new StringBuilder();

		sb.Append(this.header);

		// Each word follows on its own line, via its ToString().
		if (this.words != null)
		{
			foreach(P02Word dw in this.words) 
			{
				sb.Append("\n"+dw);
			}
		}

		return sb.ToString();
	}
}
