/// <summary>
/// Header for P04 requests, adding nullable pup and rnd values to the shared fields, with a debug
/// formatter.
/// </summary>
public class P04Header : PHeader
{
	public int? pup;
	public int? rnd;

	public string toString() 
	{
		return "Header{version=" + this.version + ", uid=" + this.uid + ", pidx=" + this.pidx + ", restudy=" + this.restudy + 
			", pup=" + this.pup + ", rnd=" + this.rnd + "}";
	}

}
