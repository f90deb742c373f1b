/*
 * One P03 entry whose gco/gti and rco/rti pairs toString labels r1 and r2; the request's scores
 * read is1Rcorrect and is2R_trynum.
 */
using System;


public class P03Word : Word
{

	public string gco;
	public int? gti;
	public string rco;
	public int? rti;
	
	public P03Word(int? entidx, string gco, int? gti, string rco, int? rti)
	{
		this.entidx = entidx;
		this.gco = gco;
		this.gti = gti;
		this.rco = rco;
		this.rti = rti;
	}

	/// <summary>
	/// True only when gco is exactly "0".
	/// </summary>
	public bool is1Rcorrect()
	{
		if(this.gco != null && this.gco.Equals("0"))
			return true;
		return false;
	}


	/// <summary>
	/// rco is parsed with -1 as the second argument and 1 is added: "0" gives 1, "2" gives 3, and a
	/// -1 result gives 0; a null rco gives 0.
	/// </summary>
	public int is2R_trynum()
	{
		if( this.rco != null)
		{
			return PacketFunc.parseInt(this.rco, -1) + 1;
		}
		return 0;
	}

	
	public string toString() 
	{
		return "Word{entidx=" + this.entidx + ", r1co=" + this.gco + ", r1ti=" + this.gti + ", r2co=" + this.rco + ", r2ti=" + this.rti + " }";
	}
}
