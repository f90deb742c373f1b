/// <summary>
/// Stores a name, an optional year and a date string, and renders them either as a readable string
/// or as a small XML fragment.
/// </summary>
public class RcmMan
{
	private string name;
	private int? year;
	private string date;

	public RcmMan (string name, int? year, string date)
	{
		this.name = name;
		this.year = year;
		this.date = date;
	}

	public string getName ()
	{
		return name;
	}

	public void setName (string name)
	{
		this.name = name;
	}

	public int? getYear ()
	{
		return year;
	}

	public void setYear (int? year)
	{
		this.year = year;
	}

	public string getDate ()
	{
		return date;
	}

	public void setDate (string date)
	{
		this.date = date;
	}

	public override string ToString ()
	{
		return "RcmMan [name=" + name + ", year=" + year + ", date=" + date + "]";
	}

	/// <summary>
	/// Only name is wrapped in CDATA; year and date are inserted as they are. A null year or date
	/// becomes empty element text.
	/// </summary>
	public string toXml (){
		return "<RcmMan><name><![CDATA["+name+"]]></name><year>"+year+"</year><date>"+date+"</date></RcmMan>";
	}
}
