/*
 * Holds a NewHeader and hands XML conversion to it, after cutting incoming text down to its last
 * XML declaration.
 */
using System;

public class NewRequest : Request
{
	private const int packet_version = 1;
	
	public NewHeader header;
	
	public NewRequest(NewHeader header)
	{
		this.header = header;
	}
	
	override public string toXml() 
	{
		return header.toXml();
	}
	
	public void fromXml(string xml) 
	{
		xml = xml.Trim();
		
		// Each pass cuts at the next "<?xml" after index 0; e.g. "<?xml?><a/><?xml?><b/>" ends as
		// "<?xml?><b/>".
		while (true) 
		{
			int idx = xml.IndexOf("<?xml", 1);
			
			if (idx == -1) 
			{
				break;
			}
		
			xml = xml.Substring(idx);
		}

		header.fromXml(xml);
	}
}
