/*
 * Builds a W01 request with one idx element and parses the reply into a summary string and a list
 * of word strings, exposed read-only.
 */
namespace UnityEngine
{
using System.Collections.Generic;
using System.Xml;

public class W01Header : NewHeader
{
	private int idx;
	
	private string summary;
	private List<string> wordList;
	
	override protected string packetName
	{
		get{ return "W01"; }
	}

	public W01Header(int idx)
	{
		this.idx = idx;
	}
	
	override protected void addBody()
	{
		xmlWriter.StartTag(bodyTag);
		xmlWriter.AppendTag("idx", idx);
	}

	override
	public void fromXml(string xml)
	{
		base.fromXml(xml);
		// A missing body or word_list leaves summary or wordList with its earlier value, which is
		// null on a fresh instance.
		if (body != null)
		{
			summary = reader.getString(body, "word_summary");

			XmlNode listNode = reader.getSubNode(body, "word_list");
			if (listNode != null)
			{
				wordList = reader.getStringList(listNode, "word");
			}
		}
	}

	public string Summary
	{
		get{ return summary; }
	}

	public List<string> WordList
	{
		get{ return wordList; }
	}
}
}
