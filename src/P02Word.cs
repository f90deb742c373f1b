/*
 * One P02 answer entry holding entidx, co and ti, with checks for three co values.
 */
using System;


public class P02Word : Word
{
	public string co;
	public int? ti;
	
	public P02Word(int? entidx, string co, int? ti)
	{
		this.entidx = entidx;
		this.co = co;
		this.ti = ti;
	}

	public string toString() 
	{
		return "Word{entidx=" + this.entidx + ", co=" + this.co + ", ti=" + this.ti + "}";
	}

	/// <summary>
	/// The three checks compare co case-sensitively with "0", "9" and "E"; null or any other code
	/// makes all three false.
	/// </summary>
	public bool isCorrect()
	{
		if(this.co != null && this.co.Equals("0"))
			return true;
		return false;
	}

	public bool isIncorrect()
	{
		if(this.co != null && this.co.Equals("9"))
			return true;
		return false;
	}

	public bool isUnknown()
	{
		if(this.co != null && this.co.Equals("E"))
			return true;
		return false;
	}
}
