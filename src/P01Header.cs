/// <summary>
/// Header for P01 requests, adding a grade string to the shared PHeader fields and formatting them
/// all into one debug line.
/// </summary>
public class P01Header : PHeader
{
	public string grade;

	
	public string tostring()
	{
		return "Header{version=" + version + ", appname=" + this.appname + ", device=" + this.device + ", uid=" + this.uid + ", pidx=" + this.pidx + 
			", grade=" + this.grade + ", restudy=" + this.restudy + "}";
	}
}
