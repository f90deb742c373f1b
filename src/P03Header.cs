/// <summary>
/// Header for P03 requests adding nullable pup and set values to the shared fields, with a debug
/// formatter.
/// </summary>
public class P03Header : PHeader
{
	public int? pup;
	public int? set;

	public string toString() 
	{
		return "Header{version=" + this.version + ", uid=" + this.uid + ", pidx=" + this.pidx + ", restudy=" + this.restudy + 
			", pup=" + this.pup + ", set=" + this.set + "}";
	}

}
