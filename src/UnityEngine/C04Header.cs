/*
 * Builds a C04 request whose body holds one cpnno element, set from the constructor.
 */
namespace UnityEngine
{
public class C04Header : NewHeader
{
	private string cpnno;
	
	override protected string packetName
	{
		get{ return "C04"; }
	}
	
	override protected void addBody()
	{
		xmlWriter.StartTag(bodyTag);
		xmlWriter.AppendTag("cpnno", cpnno);
	}
	
	public C04Header(string cpnno)
	{
		this.cpnno = cpnno;
	}
}
}
