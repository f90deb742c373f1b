/*
 * Builds or parses a P04 request with word results named r1co/r1ti and r2co/r2ti. It mirrors
 * P03request, with rnd in place of set and setRound to change it after construction. Its scores
 * return null instead of 100 when there is nothing to divide by, so callers must handle a missing
 * score.
 */
using System;

using System.Text;

using System.Xml;

using System.Collections.Generic;

public class P04request : Request
{

	public List<P04Word> words = new List<P04Word>();

	new public int? getUid()
	{
		if (header != null)
		{
			return this.header.uid;
		}
		
		return null;
	}

	/// <summary>
	/// Integer percentage of entries whose r1co is "0"; null entries count in the divisor. E.g. 3
	/// of 4 gives 75, and an empty list gives null.
	/// </summary>
	public int? getR1Score()
	{
		int num = this.words.Count;
		int corr_num = 0;
		foreach (P04Word dw in this.words)
		{
			if( dw != null && dw.is1Rcorrect() ) 
			{
				corr_num = corr_num + 1;
			}
		}
		if (num != 0)
			return corr_num*100/num;
		else
			return null;
	}
	
	/// <summary>
	/// Failed round-one words divided by the sum of their tries; e.g. r2co "1" and "1" give tries 2
	/// and 2, so 2*100/4 = 50.
	/// </summary>
	public int? getR2Score()
	{
		int wrong_num = 0;
		int wrong_sum = 0;
		foreach (P04Word dw in this.words)
		{
			if( dw != null && !dw.is1Rcorrect() ) 
			{
				wrong_sum += dw.is2R_trynum();
				wrong_num = wrong_num + 1;
			}
		}
		// Null when there are no failed words or their tries sum to zero.
		if (wrong_sum != 0)
			return wrong_num*100/wrong_sum;
		else
			return null;
	}


	public P04request(string version, int? uid, int? pidx, string restudy, int pup, int rnd)
	{
		this.header = new P04Header();
		this.header.version = version;
		this.header.uid = uid;
		this.header.pidx = pidx;
		((P04Header)this.header).restudy = restudy;
		((P04Header)this.header).pup = pup;
		((P04Header)this.header).rnd = rnd;
	}

	/// <summary>
	/// Casts header to P04Header, so it needs a header of that type, which both constructors
	/// create.
	/// </summary>
	public void setRound(int rnd)
	{
		((P04Header)this.header).rnd = rnd;
	}

	public void add(int entidx, string r1co, int r1ti, string r2co, int r2ti)
	{
		this.words.Add(new P04Word(entidx, r1co, r1ti, r2co, r2ti));
	}

	override protected string headerAppend
	{
		get
		{ 
			P04Header ph = (P04Header)this.header;
			// A null pup or rnd gives an empty element.
			return tap+"<pup>"+ph.pup+"</pup>\r\n"+tap+"<rnd>"+ph.rnd+"</rnd>\r\n";
		}
	}

	override protected void XmlAppend(StringBuilder sb)
	{
		sb.Append("	<Words>\r\n");
		foreach( P04Word word in this.words)
		{
			// Null entries are skipped, and null fields are written as empty elements.
			if ( word != null)
			{
				sb.Append("		 <word><entidx>"+word.entidx+"</entidx>");
				sb.Append("<r1co>"+(word.r1co != null? word.r1co:"")+"</r1co>");
				sb.Append("<r1ti>"+(word.r1ti.HasValue? word.r1ti.ToString():"")+"</r1ti>");
				sb.Append("<r2co>"+(word.r2co != null? word.r2co:"")+"</r2co>");
				sb.Append("<r2ti>"+(word.r2ti.HasValue? word.r2ti.ToString():"")+"</r2ti>");
				sb.Append("</word>\r\n");
			}
		}
		sb.Append("	</Words>\r\n");
	}
	public P04request(string xml) 
	{
		this.header = new P04Header();
	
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

		// Header values other than appname, version and device, and the word list, are read only
		// when Headers exists.
		XmlNode headerNode = reader.getNode("Headers");
		if (headerNode != null) 
		{
			this.header.uid = reader.getInteger(headerNode, "uid");
			this.header.pidx = reader.getInteger(headerNode, "pidx");
			((P04Header)this.header).restudy = reader.getString(headerNode, "restudy");
			((P04Header)this.header).pup = reader.getInteger(headerNode, "pup");
			((P04Header)this.header).rnd = reader.getInteger(headerNode, "rnd");

			XmlNode entriesNode = reader.getNode("Words");
			XmlNodeList items = reader.getNodeList(entriesNode, "word");
			// A null result from getNodeList leaves words empty.
			if (items != null) 
			{
				for(int i=0; i<items.Count; i++) 
				{
					XmlNode node = items.Item(i);
					int? entidx = reader.getInteger(node, "entidx");
					string r1co = reader.getString(node, "r1co");
					int? r1ti = reader.getInteger(node, "r1ti");
					string r2co = reader.getString(node, "r2co");
					int? r2ti = reader.getInteger(node, "r2ti");
					this.words.Add(new P04Word(entidx, r1co, r1ti, r2co, r2ti));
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
			foreach(P04Word dw in this.words) 
			{
				sb.Append("\n"+dw);
			}
		}

		return sb.ToString();
	}
}
