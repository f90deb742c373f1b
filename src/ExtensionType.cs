/*
 * Defines a fixed set of recording-related extension kinds as shared static instances whose names
 * start with "$". get maps an exact name to its instance and returns null for anything else,
 * including a name without the "$".
 */
using System.Collections.Generic;

public class ExtensionType {

	public static readonly ExtensionType RECORD_LISTEN = new ExtensionType("$RECORD_LISTEN");
	public static readonly ExtensionType RECORD_SHADOWING = new ExtensionType("$RECORD_SHADOWING");
	public static readonly ExtensionType RECORD_START = new ExtensionType("$RECORD_START");
	public static readonly ExtensionType RECORD_PLAY = new ExtensionType("$RECORD_PLAY");
	public static readonly ExtensionType RECORD_SAVE = new ExtensionType("$RECORD_SAVE");
	public static readonly ExtensionType RECORD_FINAL = new ExtensionType("$RECORD_FINAL");

	/// <summary>
	/// Lookups search only this list, so a new static type has to be added here as well.
	/// </summary>
	public static List<ExtensionType> LIST = new List<ExtensionType> ()
		{RECORD_LISTEN, RECORD_SHADOWING, RECORD_START, RECORD_PLAY, RECORD_SAVE, RECORD_FINAL};

	private string name;
		
	public static ExtensionType get (string value) {
		foreach (ExtensionType type in LIST) {
			if (type.equals (value)) {
				return type;
			}			
		}
		
		return null;
	}
		
	private ExtensionType(string name){
		this.name = name;
	}

	public string getName() {
		return name;
	}

	/// <summary>
	/// Case-sensitive exact comparison. A null argument never matches.
	/// </summary>
	public bool equals (string value) {
		if (name != null && name.Equals (value)) {
			return true;
		}

		return false;
	}
	/// <summary>
	/// Matches by name, and a null argument gives false.
	/// </summary>
	public bool equals (ExtensionType effect) {
		return effect != null && getName ().Equals (effect.getName ());
	}

	public override string ToString() {
		return name;
	}	
}
