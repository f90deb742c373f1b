/// <summary>
/// Header for P05 requests, adding an entrylist string to the shared fields and formatting them
/// into a debug line.
/// </summary>
public class P05Header : PHeader
{
	public string entrylist;

	public string toString() 
	{
		return "Header{version=" + this.version + ", appname=" + this.appname + ", device=" + this.device + ", uid=" + this.uid + ", pidx=" + this.pidx + 
			", restudy=" + this.restudy + ", entrylist=" + this.entrylist + "}";
	}

}
