/// <summary>
/// Holds fixed user index constants. isValid accepts only non-null values above 9999, so every
/// listed constant counts as invalid.
/// </summary>
public class Useridx{
	public const int PREVIEW=0;
	public const int TODAY_WORD=1;
	public const int CMS_WORD=3;
	public const int EBS=100;
	public const int LOCAL_START=210;
	public const int LOCAL_NOLOGIN=220;
	public const int LOCAL_DEVICE=230;
	public const int UNKKWON=999;
	
	public static bool isValid(int? useridx){
		if( useridx != null && useridx.Value > 9999)
			return true;
		return false;
	}
}
