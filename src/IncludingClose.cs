/*
 * Two fixed instances, YES and NO, stand in for an enum; LIST drives string lookup, and the
 * one-argument constructor makes each label equal its value.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 학습전반의 완료 조각되어야 할 닫는테그 포함여부.
 */
public class IncludingClose {
	public static readonly IncludingClose
	YES = new IncludingClose("yes"),
	NO = new IncludingClose("no");
	
	public static List<IncludingClose> LIST = new List<IncludingClose>() { YES, NO };
	
	private string value;
	private string label;
	
	private IncludingClose(string value) 
	: this(value, value) {}
	
	private IncludingClose(string value, string label)
	{
		this.value = value;
		this.label = label;
	}
	
	public string getValue() { return value; }
	public string getLabel() { return label; }
	
	/// <summary>
	/// Both null counts as equal; otherwise string.Equals compares ordinally, so "Yes" does not
	/// match "yes".
	/// </summary>
	public bool equals(string value)
	{
		if ((this.value == null && value == null) 
		 || (this.value != null && this.value.Equals(value)) ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Unknown or null strings fall through the whole list and return null.
	/// </summary>
	public static IncludingClose get(string value)
	{
		foreach (IncludingClose item in LIST) {
			if (item.equals(value)) {
				return item;
			}
		}
		return null;
	}
	
	public static string getLabel(string value)
	{
		IncludingClose item = get(value);
		if (item != null) {
			return item.getLabel();
		}
		return "-";
	}
	
	/// <summary>
	/// A null argument gives null rather than false, so callers get three outcomes.
	/// </summary>
	public bool? equals(IncludingClose obj) 
	{
		if (obj != null) return this.getValue().Equals(obj.getValue());
		
		return null;
	}

	public override string ToString() {
		return this.value;
	}
}
