/*
 * A base for enum-like classes. Each instance adds itself to a shared static list and takes its
 * list position as its number unless a non-negative number is passed.
 */
using System.Collections.Generic;

public abstract class Enum{
	protected Enum(string title, int enumber=-1){
		if( enumber<0)
			enumber = enums.Count;
		this.enumber = enumber;
		this.title = title;
		enums.Add(this);
	}

	protected int enumber;
	protected string title;

	private static List<Enum> enums = new List<Enum>();
	
	public override string ToString() {
		return name();
	}
	
	public string name() {
		return "";
	}
}
