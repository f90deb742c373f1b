/*
 * Defines a closed set of comparison operators as shared static instances, each with a symbol and
 * a display label. The private constructor means only these instances exist. get looks one up by
 * its exact symbol, and getLabel turns a symbol into its label.
 */
using System;
using System.Collections.Generic;


public class ConditionSign {
	
	public static readonly ConditionSign GREATER_EQUALS = new ConditionSign (">=", "크거나 같다");
	public static readonly ConditionSign LESS_EQUALS = new ConditionSign ("<=", "작거나 같다");
	public static readonly ConditionSign NOT_EQUALS = new ConditionSign ("<>", "같지 않다");
	public static readonly ConditionSign GREATER = new ConditionSign (">", "크다");
	public static readonly ConditionSign LESS = new ConditionSign ("<", "작다");
	public static readonly ConditionSign EQUALS = new ConditionSign ("=", "같다");
	
	/// <summary>
	/// get searches only this list, so a new static sign must be added here to be found.
	/// </summary>
	public static List<ConditionSign> LIST = new List<ConditionSign> ()
	{GREATER_EQUALS, LESS_EQUALS, NOT_EQUALS, GREATER, LESS, EQUALS};
		
	private string value;
	private string label;

	private ConditionSign(string value, string label){
		this.value = value;
		this.label = label;
	}
	
		
	/// <summary>
	/// Exact, case-sensitive match on the symbol. An unknown symbol or null returns null, because
	/// no listed sign has a null symbol.
	/// </summary>
	public static ConditionSign get (string value) {
		foreach (ConditionSign type in LIST) {
			if (type.equals (value)) {
				return type;
			}			
		}
		
		return null;
	}

	/// <summary>
	/// Unknown symbols show "-" instead of throwing.
	/// </summary>
	public static string getLabel(string value) {
		var type = get (value);
		if (type == null) {
			return "-";
		}
		return type.getLabel ();
	}
		
	public string getValue() {
		return value;
	}

	public string getLabel() {
		return label;
	}

	public bool equals (string value) {
		if ((this.value == null && value == null) || (this.value != null && this.value.Equals (value))) {
			return true;
		}

		return false;
	}
		
	/// <summary>
	/// Compares symbols, so any two instances with the same operator are equal. A null argument
	/// gives false.
	/// </summary>
	public bool equals (ConditionSign basictype) {
		return basictype != null && getValue ().Equals (basictype.getValue ());
	}

	public override string ToString() {
		return value;
	}		
}
