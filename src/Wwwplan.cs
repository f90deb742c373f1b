/*
 * A closed set of plan kinds, each with a code value and a display label, which a static
 * constructor registers in LIST. get and getOrDefault scan LIST for the first matching code. For
 * an unmatched code, get returns null and getOrDefault returns NONE.
 */
using System.Collections.Generic;

public class Wwwplan{
	public static readonly Wwwplan ELEMENTARY = new Wwwplan("ELEM", "초등과정");
	public static readonly Wwwplan MIDDLE = new Wwwplan("MIDD", "중등과정");
	public static readonly Wwwplan HIGH = new Wwwplan("HIGH", "고등과정");
	public static readonly Wwwplan TOEIC = new Wwwplan("TOEIC", "토익");
	public static readonly Wwwplan OFFICIAL = new Wwwplan("OFFI", "공무원");
	public static readonly Wwwplan TED = new Wwwplan("TED", "TED");
	public static readonly Wwwplan ALL = new Wwwplan("ALL", "전체");
	/// <summary>
	/// NONE is the only entry with a null value, so lookups by a null code match it.
	/// </summary>
	public static readonly Wwwplan NONE = new Wwwplan(null, "자유이용권 아님");
	
	public static readonly List<Wwwplan> LIST = new List<Wwwplan>();

	static Wwwplan(){
		LIST.Add(ELEMENTARY);
		LIST.Add(MIDDLE);
		LIST.Add(HIGH);
		LIST.Add(TOEIC);
		LIST.Add(OFFICIAL);
		LIST.Add(TED);
		LIST.Add(ALL);
		LIST.Add(NONE);
	}
	
	public string value;
	
	private string label;
	
	private Wwwplan(string value, string label){
		this.value = value;
		this.label = label;
	}
	
	public string getValue(){
		return value;
	}
	
	public string getLabel(){
		return label;
	}
	
	/// <summary>
	/// Compares by code value. A null argument throws NullReferenceException when its value is
	/// read.
	/// </summary>
	public bool equals(Wwwplan wwwplan){
		return equals(wwwplan.getValue());
	}
	
	/// <summary>
	/// The match is exact and case-sensitive. For example, "ELEM" matches ELEMENTARY but "elem"
	/// matches nothing.
	/// </summary>
	public bool equals(string value){
		if( this.value == null && value == null ||
				this.value != null && this.value.Equals(value))
			return true;

		return false;
	}
	
	/// <summary>
	/// get(null) returns NONE because NONE's value is null.
	/// </summary>
	public static Wwwplan get(string value){
		foreach(Wwwplan wwwplan in LIST){
			if( wwwplan.equals(value))
				return wwwplan;
		}
		return null;
	}
	
	public static Wwwplan getOrDefault(string value){
		foreach(Wwwplan wwwplan in LIST){
			if( wwwplan.equals(value))
				return wwwplan;
		}
		return NONE;
	}
	
	/// <summary>
	/// NONE returns null here, since its value is null.
	/// </summary>
	public override string ToString(){
		return value;
	}
	
}
