/// <summary>
/// Header for P02 requests that adds a nullable pup value to the shared fields and formats them for
/// debugging.
/// </summary>
public class P02Header : PHeader
{
	public int? pup;

	public string toString() 
	{
		return "Header{version=" + this.version + ", uid=" + this.uid + ", pidx=" + this.pidx + ", restudy=" + this.restudy + 
			", pup=" + this.pup + "}";
	}

}
