/*
 * Fixed subtypes with lowercase values and display labels. get resolves a string first by value,
 * then by label, and getOrDefault and isValid fold unknown input into NONE.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 페이지내 서브타입(구분자).
 */
public class SubType {
	public static readonly SubType 
	LISTENING = new SubType("listening", "듣기"),
	KORINPUT = new SubType("korinput", "한국어입력하기"),
	ENGINPUT = new SubType("enginput", "영어입력하기"),
	KORRECORD = new SubType("korrecord", "한국어녹음하기"),
	ENGRECORD = new SubType("engrecord", "영어녹음하기"),
	TITLEBAR = new SubType("titlebar", "타이틀바"),
	SPEAKING = new SubType("speaking", "말하기"),
	NONE = new SubType("-", "(유형없음)");

	public static List<SubType> LIST = new List<SubType>() 
		{ LISTENING, KORINPUT, ENGINPUT, KORRECORD, ENGRECORD, TITLEBAR, SPEAKING, NONE };
	
	private string value;
	private string label;

	/// <summary>
	/// Values are lowercased at construction so get can compare against lowercased input; a null
	/// value throws ArgumentException.
	/// </summary>
	private SubType(string value, string label) {
		if (value == null) throw new System.ArgumentException("value is null");
		this.value = value.ToLower();
		this.label = label;
	}

	private static List<SubType> values() {
		return SubType.LIST;
	}
	
	public string getValue() {
		return this.value;
	}
	
	public string getLabel() {
		return this.label;
	}

	public static SubType get(string value) {
		if (value == null) return null;
		// The input is lowercased before both passes, so "Listening" finds LISTENING, and a label
		// matches only if lowercasing leaves it unchanged.
		value = value.ToLower();
		
		foreach (SubType type in values()) {
			if (type != null && type.getValue().Equals(value)) {
				return type;
			}
		}
		foreach (SubType type in values()) {
			if (type != null && type.getLabel().Equals(value)) {
				return type;
			}

		}
		
		return null;
	}
	
	public static SubType getOrDefault(string value) {
		SubType res = SubType.get(value);
		if (res == null) return SubType.NONE;
		return res;
	}

	/// <summary>
	/// Unlike get, this compares case-sensitively, so equals("LISTENING") is false.
	/// </summary>
	public bool equals(string value) {
		return (this.value != null && this.value.Equals(value));
	}
	
	/// <summary>
	/// NONE counts as invalid, so "-" and unknown strings both give false.
	/// </summary>
	public static bool isValid(string value) {
		return (SubType.getOrDefault(value) != SubType.NONE);
	}
	
	public bool isValid() {
		return (this != SubType.NONE);
	}
	
	public string toString() {
		return this.value;
	}
}
