/*
 * Pairs an EffectType with optional string parameters. Parameters are read by a 1-based position.
 * getName reports "no-effect" when the type is null, and isValid then returns false.
 */
using System;

public class Effect {

	private EffectType effectType;
	private string[] param;

	/// <summary>
	/// Unlike the params overload, this constructor accepts a null type.
	/// </summary>
	public Effect(EffectType effectType) {
		setEffectType(effectType);
	}

	public Effect(EffectType effectType, params string[] param) {
		if (effectType == null) {
			throw new ArgumentException("effectType is null.");
		}
		setEffectType(effectType);
		setParams(param);
	}

	public EffectType getEffectType() {
		return effectType;
	}

	public string getName() {
		if (effectType == null) {
			return "no-effect";
		}

		return effectType.getName();
	}

	public void setEffectType(EffectType effectType) {
		this.effectType = effectType;
	}

	public void setParams(params string[] param) {
		this.param = param;
	}

	public string[] getParams() {
		return param;
	}

	/// <summary>
	/// Positions are 1-based: getParam(1) returns param[0], and a seq past the end returns null.
	/// </summary>
	public string getParam(int seq) {
		if (param == null || seq > param.Length) {
			return null;
		}

		return param[seq - 1];
	}

	public override string ToString() {
		return "Effect [effectType=" + effectType  + ", params=" + (param == null ? "null" : string.Join (",", param)) + "]";
	}

	public bool isValid() {
		return effectType != null;
	}

	/// <summary>
	/// Compares references. Because types are shared static instances, this matches by identity.
	/// </summary>
	public bool equals(EffectType effectType) {
		return  this.effectType == effectType;
	}

	/// <summary>
	/// The copy shares the same parameter array, not a copy of it.
	/// </summary>
	public Effect clone() {
		Effect copy = new Effect(effectType);
		copy.setParams(param);
		return copy;
	}
}
