/*
 * Parses a C05 response and exposes six body fields as properties that read their elements by the
 * tag constants on each access. hasBody records whether parsing found a body.
 */
namespace UnityEngine
{
public class C05Header : NewHeader
{
	public const string ReqTimeTag = "reqtime";
	public const string ReqDateTag = "reqdt";
	public const string NameTag = "name";
	/// <summary>
	/// The six field tag values match the literals C06Header writes for the same fields.
	/// </summary>
	public const string MobileNumberTag = "mobileno";
	public const string IDNumberTag = "juminno";
	public const string AddressTag = "address";
	public const string BankNameTag = "bankname";
	public const string BankAccountTag = "bankaccount";
	
	public bool hasBody;
	
	override protected string packetName
	{
		get{ return "C05"; }
	}

	override
	public void fromXml(string xml)
	{
		base.fromXml(xml);
		// Set after base parsing, so it reflects the latest fromXml call.
		hasBody = body != null;
	}

	public string Name
	{
		// Each getter queries body anew through reader; nothing is cached.
		get{ return reader.getString(body, NameTag); }
	}

	public string PhoneNumber
	{
		get{ return reader.getString(body, MobileNumberTag); }
	}

	public string IDNumber
	{
		get{ return reader.getString(body, IDNumberTag); }
	}

	public string Address
	{
		get{ return reader.getString(body, AddressTag); }
	}

	public string BankName
	{
		get{ return reader.getString(body, BankNameTag); }
	}

	public string BankAccount
	{
		get{ return reader.getString(body, BankAccountTag); }
	}
}
}
