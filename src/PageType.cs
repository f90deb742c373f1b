/*
 * Four fixed instances, NORMAL, NEXT, HISTORY and ERROR, act as an enum over strings; get scans
 * LIST in that order and returns the first exact match or null.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Action Page의 type
 */
public class PageType {
	public static readonly PageType
	NORMAL = new PageType("normal"),
	NEXT = new PageType("next"),
	HISTORY = new PageType("history"),
	ERROR = new PageType("error");
	
	public static List<PageType> LIST = new List<PageType>() { NORMAL, NEXT, HISTORY, ERROR };
	
	private string value;
	private string label;
	
	private PageType(string value) 
	: this(value, value) {}
	
	private PageType(string value, string label)
	{
		this.value = value;
		this.label = label;
	}
	
	public string getValue() { return value; }
	public string getLabel() { return label; }
	
	/// <summary>
	/// The match is ordinal and case-sensitive, so "Next" does not find NEXT.
	/// </summary>
	public bool equals(string value)
	{
		if ((this.value == null && value == null) 
		 || (this.value != null && this.value.Equals(value)) ) {
			return true;
		}
		return false;
	}
	
	public static PageType get(string value)
	{
		foreach (PageType item in LIST) {
			if (item.equals(value)) {
				return item;
			}
		}
		return null;
	}
	
	/// <summary>
	/// An unmatched value yields "-"; a match yields the label, which equals the value here.
	/// </summary>
	public static string getLabel(string value)
	{
		PageType item = get(value);
		if (item != null) {
			return item.getLabel();
		}
		return "-";
	}
	
	/// <summary>
	/// A null argument gives null, not false.
	/// </summary>
	public bool? equals(PageType obj) 
	{
		if (obj != null) return this.getValue().Equals(obj.getValue());
		
		return null;
	}

	public override string ToString() {
		return this.value;
	} 
}
