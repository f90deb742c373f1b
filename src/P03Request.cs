/*
 * Builds or parses a P03 request whose words carry two pairs of results, gco/gti and rco/rti. It
 * follows the P02 layout: add or the XML constructor fills words, headerAppend supplies pup and
 * set lines, and XmlAppend writes the Words block. getR1Score and getR2Score turn the word list
 * into integer percentages, using P03Word.is1Rcorrect and is2R_trynum.
 */
using System;

using System.Text;

using System.Xml;

using System.Collections.Generic;

public class P03request : Request
{

	public List<P03Word> words = new List<P03Word>();

	new public int? getUid()
	{
		if (header != null)
		{
			return this.header.uid;
		}
		
		return null;
	}

	/// <summary>
	/// Percentage of entries whose gco is "0", truncated by integer division; num counts null
	/// entries too. E.g. 2 correct of 3 gives 200/3 = 66, and an empty list gives 100.
	/// </summary>
	public int getR1Score()
	{
		int num = this.words.Count;
		int corr_num = 0;
		foreach (P03Word dw in this.words)
		{
			if( dw != null && dw.is1Rcorrect() ) 
			{
				corr_num = corr_num + 1;
			}
		}
		if (num == 0)
			return 100;
		else
			return corr_num*100/num;
	}
	
	/// <summary>
	/// Over the words that failed round one, divides their count by the sum of their is2R_trynum
	/// values. E.g. two such words with rco "0" and "2" give tries 1 and 3, so 2*100/4 = 50.
	/// </summary>
	public int getR2Score()
	{
		int wrong_num = 0;
		int wrong_sum = 0;
		foreach (P03Word dw in this.words)
		{
			if( dw != null && !dw.is1Rcorrect() ) 
			{
				wrong_sum += dw.is2R_trynum();
				wrong_num = wrong_num + 1;
			}
		}
		// 100 is also returned when failed words exist but their tries sum to zero, e.g. when
		// every rco is null.
		if (wrong_sum == 0)
			return 100;
		else
			return wrong_num*100/wrong_sum;
	}

	/// <summary>
	/// Sets version, uid, pidx, restudy, pup and set; appname and device are not set by this
	/// constructor.
	/// </summary>
	public P03request(string version, int? uid, int? pidx, string restudy, int pup, int set)
	{
		this.header = new P03Header();
		this.header.version = version;
		this.header.uid = uid;
		this.header.pidx = pidx;
		((P03Header)this.header).restudy = restudy;
		((P03Header)this.header).pup = pup;
		((P03Header)this.header).set = set;
	}

	public void add(int entidx, string gco, int gti, string rco, int rti)
	{
		this.words.Add(new P03Word(entidx, gco, gti, rco, rti));
	}

	override protected string headerAppend
	{
		get
		{ 
			P03Header ph = (P03Header)this.header;
			// A null pup or set gives an empty element.
			return tap+"<pup>"+ph.pup+"</pup>\r\n"+tap+"<set>"+ph.set+"</set>\r\n";
		}
	}

	override protected void XmlAppend(StringBuilder sb)
	{
		sb.Append("	<Words>\r\n");
		foreach( P03Word word in this.words)
		{
			// Null entries are skipped, and each null field becomes an empty element.
			if ( word != null)
			{
				sb.Append("		<word><entidx>"+word.entidx+"</entidx>");
				sb.Append("<gco>"+(word.gco != null? word.gco.ToString():"")+"</gco>");
				sb.Append("<gti>"+(word.gti.HasValue? word.gti.ToString():"")+"</gti>");
				sb.Append("<rco>"+(word.rco != null? word.rco.ToString():"")+"</rco>");
				sb.Append("<rti>"+(word.rti.HasValue? word.rti.ToString():"")+"</rti>");
				sb.Append("</word>\r\n");
			}
		}
		sb.Append("	</Words>\r\n");
	}

	public P03request(string xml) 
	{
		this.header = new P03Header();
	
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

		// uid, pidx, restudy, pup, set and the words come only from inside Headers; the root
		// supplies appname, version and device.
		XmlNode headerNode = reader.getNode("Headers");
		if (headerNode != null) 
		{
			this.header.uid = reader.getInteger(headerNode, "uid");
			this.header.pidx = reader.getInteger(headerNode, "pidx");
			((P03Header)this.header).restudy = reader.getString(headerNode, "restudy");
			((P03Header)this.header).pup = reader.getInteger(headerNode, "pup");
			((P03Header)this.header).set = reader.getInteger(headerNode, "set");

			XmlNode entriesNode = reader.getNode("Words");
			XmlNodeList items = reader.getNodeList(entriesNode, "word");
			// If getNodeList returns null, the word list stays empty.
			if (items != null) 
			{
				for(int i=0; i<items.Count; i++) 
				{
					XmlNode node = items.Item(i);
					int? entidx = reader.getInteger(node, "entidx");
					string gco = reader.getString(node, "gco");
					int? gti = reader.getInteger(node, "gti");
					string rco = reader.getString(node, "rco");
					int? rti = reader.getInteger(node, "rti");
					this.words.Add(new P03Word(entidx, gco, gti, rco, rti));
				}
			}
		}
	}

	public string toString() 
	{
		StringBuilder sb = new StringBuilder();

		sb.Append(this.header);

		if (this.words != null)
		{
			foreach(P03Word dw in this.words) 
			{
				sb.Append("\n"+dw);
			}
		}

		return sb.ToString();
	}
}
