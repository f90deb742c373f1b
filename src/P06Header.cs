/// <summary>
/// Header type adding a nullable pup value to the shared fields and formatting them for debugging.
/// </summary>
public class P06Header : PHeader
{
	public int? pup;
	public string toString() 
	{
		return "Header{version=" + this.version + ", uid=" + this.uid + ", pidx=" + this.pidx + ", restudy=" + this.restudy + 
			", pup=" + this.pup + "}";
	}
}
