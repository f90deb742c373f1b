using System;

/// <summary>
/// Thrown when an expected tag, marker or value is missing or malformed in the text being parsed.
/// </summary>
public class TagParseException : Exception {
	public TagParseException(string message) : base(message) {
	}
}
