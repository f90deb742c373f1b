using System.Collections.Generic;

/// <summary>
/// School grade a lesson is written for, keyed by the grade letter the server sends (E, M or H);
/// instances are compared by reference, so only the static fields may exist.
/// </summary>
public class FlashGrade {

	public static readonly FlashGrade ELEMENTARY = new FlashGrade ("E");
	public static readonly FlashGrade MIDDLE = new FlashGrade ("M");
	public static readonly FlashGrade HIGH = new FlashGrade ("H");

	/// <summary>
	/// Unknown or missing grades fall back to this through getOrDefault.
	/// </summary>
	public static readonly FlashGrade DEFAULT = ELEMENTARY;

	private static readonly List<FlashGrade> LIST_OF_ALL = new List<FlashGrade> () {
		ELEMENTARY,
		MIDDLE,
		HIGH
	};

	private string value;

	private FlashGrade (string value)
	{
		this.value = value;
	}

	/// <summary>
	/// Ignores case and surrounding spaces, so " e" gives ELEMENTARY.
	/// </summary>
	public static FlashGrade getOrDefault (string value)
	{
		if (value != null) {
			value = value.Trim ().ToUpper ();
			foreach (FlashGrade grade in LIST_OF_ALL)
				if (grade.value.Equals (value))
					return grade;
		}
		return DEFAULT;
	}
}
