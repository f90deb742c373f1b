/*
 * A closed set of course kinds, built as a class with fixed static instances. Each instance holds
 * a value string, a label and a demo flag. A static constructor registers every instance in LIST,
 * and get and getLabel find an instance by scanning that list for a matching value. Lookups of
 * unknown values return null from get and "-" from getLabel.
 */
using System.Collections.Generic;

//한두 번이 아니라 잘 쓰는 표준형 enum구조..
public class CourseType {

	public static readonly CourseType COURSE = new CourseType("course", false);
	public static readonly CourseType WORDPART = new CourseType("wordpart", false);
	public static readonly CourseType TONGTRANS = new CourseType("tongtrans", false);
	public static readonly CourseType TONGTRANS_DEMO = new CourseType("tongtrans_demo", true);

	public static readonly CourseType SHADOWING = new CourseType("shadowing", false);
	public static readonly CourseType TALKSET = new CourseType("talkset", false);
	public static readonly CourseType ANDROID_ONLY = new CourseType("android_only", false);
	
	public static readonly CourseType OUTLINK_DEMO = new CourseType("outlink_demo", true);
	public static readonly CourseType NORMAL_DEMO = new CourseType("normal_demo", true);
	public static readonly CourseType SPECIAL_DEMO = new CourseType("special_demo", true);
	public static readonly CourseType INI = new CourseType("ini", true);
	
	public static readonly CourseType ACTUAL_TEST = new CourseType("actual_test", false);
	
	public static readonly CourseType LOGIN = new CourseType("login", false);
	public static readonly CourseType PURCHASE = new CourseType("purchase", false);
	
	/// <summary>
	/// All fourteen registered values are distinct, so each value maps to exactly one instance.
	/// </summary>
	public static List<CourseType> LIST = new List<CourseType>();
	/// <summary>
	/// Static field initializers run before this body, so every field added here is already
	/// constructed.
	/// </summary>
	static CourseType(){
		LIST.Add(COURSE);
		LIST.Add(WORDPART);
		LIST.Add(TONGTRANS);
		LIST.Add(TONGTRANS_DEMO);
		LIST.Add(SHADOWING);
		LIST.Add(TALKSET);
		LIST.Add(ANDROID_ONLY);
		LIST.Add(OUTLINK_DEMO);
		LIST.Add(NORMAL_DEMO);
		LIST.Add(SPECIAL_DEMO);
		LIST.Add(INI);
		LIST.Add(ACTUAL_TEST);
		LIST.Add(LOGIN);
		LIST.Add(PURCHASE);
	}
	private string value;
	private string label;
	private bool isDemo;
	
	/// <summary>
	/// Every instance shown is built through this overload, so its label equals its value. For
	/// example, TALKSET has the value "talkset" and the label "talkset".
	/// </summary>
	private CourseType(string value, bool isDemo) : this(value, value, isDemo){
	}

	private CourseType(string value, string label, bool isDemo){
		this.value = value;
		this.label = label;
		this.isDemo = isDemo;
	}

	public string getValue(){
		return value;
	}
	
	public string getLabel(){
		return label;
	}
	
	public bool IsDemo(){
		return isDemo;
	}
	
	/**
		값을 비교한다.
	*/
	public bool equals(string value){
		// Returns true when both values are null, or when the stored value equals the argument
		// exactly. The match is case-sensitive, so COURSE.equals("Course") is false.
		return ((this.value == null && value == null) || (this.value != null && this.value.Equals(value)));
	}
	
	public static CourseType get(string value){	//static
		foreach(CourseType courseType in LIST){
			if(courseType.equals(value))
				return courseType;
		}
		// No instance has a null value, so get(null) also ends here and returns null.
		return null;
	}
	
	public static string getLabel(string value){
		CourseType courseType = get(value);
		if( courseType != null){
			return courseType.getLabel();
		}
		return "-";
	}
	
	/// <summary>
	/// Compares by value string rather than by reference. A null argument yields false.
	/// </summary>
	public bool equals(CourseType obj){
		if (obj != null && getValue().Equals(obj.getValue()))
			return true;
		return false;
	}
	
	public override string ToString(){
		return value;
	}
}
