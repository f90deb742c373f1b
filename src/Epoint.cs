using System.Collections.Generic;

/// <summary>
/// Point a lesson starts from, keyed by the status string the server and TagWriterOptions use;
/// instances are compared by reference, so only the static fields may exist.
/// </summary>
public class Epoint {

	public static readonly Epoint PRECHECK = new Epoint ("P");
	public static readonly Epoint GUESS_AND_CHECK1 = new Epoint ("G1");
	public static readonly Epoint GUESS_AND_CHECK2 = new Epoint ("G2");
	public static readonly Epoint GUESS_AND_CHECK3 = new Epoint ("G3");
	public static readonly Epoint BASIC_TEST = new Epoint ("B");
	public static readonly Epoint STUDYCHECK = new Epoint ("SC");

	/// <summary>
	/// Unknown values fall back to this through getOrDefault.
	/// </summary>
	public static readonly Epoint DEFAULT = PRECHECK;

	private static readonly List<Epoint> LIST_OF_ALL = new List<Epoint> () {
		PRECHECK,
		GUESS_AND_CHECK1,
		GUESS_AND_CHECK2,
		GUESS_AND_CHECK3,
		BASIC_TEST,
		STUDYCHECK
	};

	private string value;

	private Epoint (string value)
	{
		this.value = value;
	}

	public string getValue ()
	{
		return value;
	}

	/// <summary>
	/// Case-sensitive, like the status strings of TagWriterOptions; a null argument never matches.
	/// </summary>
	public bool equals (string value)
	{
		return this.value.Equals (value);
	}

	public static Epoint getOrDefault (string value)
	{
		foreach (Epoint epoint in LIST_OF_ALL)
			if (epoint.equals (value))
				return epoint;
		return DEFAULT;
	}

	public override string ToString ()
	{
		return value;
	}
}
