/*
 * One P04 entry with r1co/r1ti and r2co/r2ti values, read by P04request's scores through
 * is1Rcorrect and is2R_trynum.
 */
using System;


public class P04Word : Word
{

	public string r1co;
	public int? r1ti;
	public string r2co;
	public int? r2ti;
	
	public P04Word(int? entidx, string r1co, int? r1ti, string r2co, int? r2ti)
	{
		this.entidx = entidx;
		this.r1co = r1co;
		this.r1ti = r1ti;
		this.r2co = r2co;
		this.r2ti = r2ti;
	}

	/// <summary>
	/// True only when r1co is exactly "0"; null or any other code gives false.
	/// </summary>
	public bool is1Rcorrect()
	{
		if(this.r1co != null && this.r1co.Equals("0"))
			return true;
		return false;
	}


	/// <summary>
	/// r2co is parsed with -1 as the second argument, then 1 is added: "0" gives 1, "3" gives 4,
	/// and a -1 result gives 0; a null r2co gives 0.
	/// </summary>
	public int is2R_trynum()
	{
		if( this.r2co != null)
		{
			return PacketFunc.parseInt(this.r2co, -1) + 1;
		}
		return 0;
	}

	
	public string toString() 
	{
		return "Word{entidx=" + this.entidx + ", r1co=" + this.r1co + ", r1ti=" + this.r1ti + ", r2co=" + this.r2co + ", r2ti=" + this.r2ti + " }";
	}
}
