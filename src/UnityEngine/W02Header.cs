/*
 * Builds a W02 request that lists each word index with a true/false mode as word_map elements
 * inside word_map_list.
 */
namespace UnityEngine
{
using System.Collections.Generic;

public class W02Header : NewHeader
{
	private Dictionary<int, bool> words;
	
	override protected string packetName
	{
		get{ return "W02"; }
	}
	
	public W02Header(Dictionary<int, bool> words)
	{
		this.words = words;
	}

	override protected void addBody()
	{
		xmlWriter.StartTag(bodyTag);
		xmlWriter.StartTag("word_map_list");

		if (words != null)
		{
			foreach(KeyValuePair<int, bool> item in words)
			{
				xmlWriter.StartTagWithAttribute("word_map");
				xmlWriter.AppendAttribute("wordidx", item.Key);
				// true maps to 1 and false to -1; e.g. {12: true, 40: false} gives wordidx 12
				// mapmode 1 and wordidx 40 mapmode -1, in dictionary enumeration order.
				xmlWriter.AppendAttribute("mapmode", item.Value ? 1 : -1);
				xmlWriter.EndTagWithAttribute(null);
			}
			xmlWriter.EndTag();
		}
	}
}
}
