/*
 * Defines a closed set of named effect kinds as shared static instances. The private constructor
 * prevents others from being created. get maps a name string to its instance.
 */
using System.Collections.Generic;


public class EffectType {
		
	public static readonly EffectType ZOOM_AUDIO	= new EffectType ("ZOOM_AUDIO");
	public static readonly EffectType BUTTON		= new EffectType ("BUTTON");
	public static readonly EffectType SHUTTLE		= new EffectType ("SHUTTLE");
	public static readonly EffectType BLINK			= new EffectType ("BLINK");	
	public static readonly EffectType FRAME_ANI		= new EffectType ("FRAME_ANI");
	public static readonly EffectType MOVE_FROM 	= new EffectType ("MOVE_FROM");
	public static readonly EffectType ZOOM_MOVE_FROM= new EffectType ("ZOOM_MOVE_FROM");
	public static readonly EffectType BUTTON_LEFT 	= new EffectType ("BUTTON_LEFT");
	public static readonly EffectType BUTTON_RIGHT 	= new EffectType ("BUTTON_RIGHT");
	public static readonly EffectType ANIMATION 	= new EffectType ("ANIMATION");
	public static readonly EffectType BULDING 		= new EffectType ("BULDING");
	public static readonly EffectType QUIZ_ITEM 	= new EffectType ("QUIZ_ITEM");
	public static readonly EffectType FLOATING 		= new EffectType ("FLOATING");
	public static readonly EffectType PAGING 		= new EffectType ("PAGING");
	public static readonly EffectType SHOW_SLIDING	= new EffectType ("SHOW_SLIDING");	

	/// <summary>
	/// get only searches this list, so a new static type must also be added here or lookups for its
	/// name return null.
	/// </summary>
	public static List<EffectType> LIST = new List<EffectType> ()
		{ZOOM_AUDIO, BUTTON, SHUTTLE, BLINK, FRAME_ANI, MOVE_FROM, ZOOM_MOVE_FROM, BUTTON_LEFT, BUTTON_RIGHT, ANIMATION, BULDING, QUIZ_ITEM, FLOATING, PAGING, SHOW_SLIDING};

	private string name;
		
	/// <summary>
	/// Exact, case-sensitive name match: get("BLINK") returns BLINK, while get("blink") and
	/// get(null) return null.
	/// </summary>
	public static EffectType get (string value) {
		int index = LIST.FindIndex (delegate(EffectType type) {
			return type.equals (value);
		});
		if (index != -1) {
			return LIST [index];
		}

		return null;
	}
		
	private EffectType(string name){
		this.name = name;
	}

	public string getName() {
		return name;
	}

	public bool equals (string value) {
		if (name != null && name.Equals (value)) {
			return true;
		}

		return false;
	}
	/// <summary>
	/// Compares by name, so a null argument gives false rather than throwing.
	/// </summary>
	public bool equals (EffectType effect) {
		return effect != null && getName ().Equals (effect.getName ());
	}

	public override string ToString() {
		return name;
	}	

}
