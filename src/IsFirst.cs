/*
 * Two fixed instances, YES and NO, act as an enum; get resolves a string through LIST by
 * case-sensitive match, and labels equal values.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 1회차여부.
 */
public class IsFirst {
	public static readonly IsFirst
	YES = new IsFirst("yes"),
	NO = new IsFirst("no");
	
	public static List<IsFirst> LIST = new List<IsFirst>() { YES, NO };
	
	private string value;
	private string label;
	
	private IsFirst(string value) 
	: this(value, value) {}
	
	private IsFirst(string value, string label)
	{
		this.value = value;
		this.label = label;
	}
	
	public string getValue() { return value; }
	public string getLabel() { return label; }
	
	/// <summary>
	/// A null string matches only an instance whose value is null, which neither instance has.
	/// </summary>
	public bool equals(string value)
	{
		if ((this.value == null && value == null) 
		 || (this.value != null && this.value.Equals(value)) ) {
			return true;
		}
		return false;
	}
	
	public static IsFirst get(string value)
	{
		foreach (IsFirst item in LIST) {
			if (item.equals(value)) {
				return item;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Unknown values yield "-" instead of null, so the result can be printed directly.
	/// </summary>
	public static string getLabel(string value)
	{
		IsFirst item = get(value);
		if (item != null) {
			return item.getLabel();
		}
		return "-";
	}
	
	/// <summary>
	/// Returns null, not false, when obj is null; otherwise it compares values.
	/// </summary>
	public bool? equals(IsFirst obj) 
	{
		if (obj != null) return this.getValue().Equals(obj.getValue());
		
		return null;
	}

	public override string ToString() {
		return this.value;
	}
}
