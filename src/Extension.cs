/*
 * Pairs an ExtensionType with optional string parameters and mirrors the Effect layout. Parameters
 * are read by 1-based position, and a null type reports the name "no-effect".
 */
using System;

public class Extension {

	private ExtensionType extensionType;
	private string[] param;

	public Extension(ExtensionType extensionType) {
		setExtensionType(extensionType);
	}

	/// <summary>
	/// Only this overload rejects a null type. The single-argument constructor stores it as given.
	/// </summary>
	public Extension(ExtensionType extensionType, params string[] param) {
		if (extensionType == null) {
			throw new ArgumentException("effectType is null.");
		}
		setExtensionType(extensionType);
		setParams(param);
	}

	public ExtensionType getExtensionType() {
		return extensionType;
	}

	public string getName() {
		if (extensionType == null) {
			return "no-effect";
		}

		return extensionType.getName();
	}

	public void setExtensionType(ExtensionType extensionType) {
		this.extensionType = extensionType;
	}

	public void setParams(params string[] param) {
		this.param = param;
	}

	public string[] getParams() {
		return param;
	}

	/// <summary>
	/// 1-based: seq 1 returns param[0]. A seq past the end, or no parameters, returns null.
	/// </summary>
	public string getParam(int seq) {
		if (param == null || seq > param.Length) {
			return null;
		}

		return param[seq - 1];
	}

	/// <summary>
	/// Concatenating the array gives its type name, not its elements. Use getParams to see the
	/// values.
	/// </summary>
	public override string ToString() {
		return "Extension [extensionType=" + extensionType  + ", params=" + param + "]";
	}

	public bool isValid() {
		return extensionType != null;
	}

	public bool equals(ExtensionType extensionType) {
		return  this.extensionType == extensionType;
	}

	/// <summary>
	/// The copy shares the parameter array reference.
	/// </summary>
	public Extension clone() {
		Extension copy = new Extension(extensionType);
		copy.setParams(param);
		return copy;
	}
}
