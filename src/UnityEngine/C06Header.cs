/*
 * Builds a C06 request carrying name, mobileno, juminno, address, bankname and bankaccount as body
 * elements, all set from the constructor.
 */
namespace UnityEngine
{
public class C06Header : NewHeader
{
	private string name;
	private string mobileno;
	private string juminno;
	private string address;
	private string bankname;
	private string bankaccount;
	
	override protected string packetName
	{
		get{ return "C06"; }
	}
	
	override protected void addBody()
	{
		// Elements are written in fixed order, with tag names matching C05Header's constants, so
		// renaming a tag means changing both classes.
		xmlWriter.StartTag(bodyTag);
		xmlWriter.AppendTag("name", name);
		xmlWriter.AppendTag("mobileno", mobileno);
		xmlWriter.AppendTag("juminno", juminno);
		xmlWriter.AppendTag("address", address);
		xmlWriter.AppendTag("bankname", bankname);
		xmlWriter.AppendTag("bankaccount", bankaccount);
	}
	
	public C06Header(string name, string mobileno, string juminno, string address, string bankname, string bankaccount)
	{
		this.name = name;
		this.mobileno = mobileno;
		this.juminno = juminno;
		this.address = address;
		this.bankname = bankname;
		this.bankaccount = bankaccount;
	}
}
}
