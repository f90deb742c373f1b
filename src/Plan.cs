/// <summary>
/// Holds a plan's name and end date as plain strings with getters and setters; it does no date
/// parsing or validation.
/// </summary>
public class Plan
{
	private string name, enddate;

	public string getName ()
	{
		return name;
	}

	public void setName (string name)
	{
		this.name = name;
	}

	public  string getEnddate ()
	{
		return enddate;
	}

	public void setEnddate (string enddate)
	{
		this.enddate = enddate;
	}

	public Plan (string name, string enddate)
	{
		this.name = name;
		this.enddate = enddate;
	}


}
