using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Port of java.util.Properties: string keys and values, read from "key=value" lines. Used for the
/// config file, form posts and the lesson variables of TagPlayer.
/// </summary>
public class Properties : Dictionary<string, string> {

	/// <summary>
	/// Null when the key is missing.
	/// </summary>
	public string getProperty(string key) {
		string value;
		if (TryGetValue(key, out value)) {
			return value;
		}
		return null;
	}

	/// <summary>
	/// A number is stored as its text; a null number as the empty string.
	/// </summary>
	public void Add(string key, int? value) {
		Add(key, "" + value);
	}

	/// <summary>
	/// Reads one "key=value" per line; blank lines and lines starting with '#' or '!' are skipped,
	/// key and value are trimmed, and a later line replaces an earlier one with the same key.
	/// </summary>
	public void load(TextAsset asset) {
		foreach (string line in asset.text.Split('\n')) {
			string s = line.Trim();
			if (s.Length == 0 || s.StartsWith("#") || s.StartsWith("!")) {
				continue;
			}
			int pos = s.IndexOf('=');
			if (pos < 0) {
				this[s] = "";
			} else {
				this[s.Substring(0, pos).Trim()] = s.Substring(pos + 1).Trim();
			}
		}
	}
}
