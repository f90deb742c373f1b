/*
 * Builds XML text in a StringBuilder that starts with a UTF-8 declaration. Opened tags are pushed
 * on a stack, which sets the tab indent and lets closing calls emit end tags in reverse order. A
 * separate attribute mode leaves one tag open while attributes are added, until
 * EndTagWithAttribute closes it. Values are inserted as given through ToString.
 */
using System.Collections.Generic;
using System.Text;

public class SimpleXMLWriter {
	
	private const string newLine = "\r\n";
	
	private const string xmlTag = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"+newLine;
	
	private const char tap = '\t';
	private StringBuilder stringBuilder;
	
	private string indent;
	private string tagWithAttribute;
	private Stack<string> tagStack;
	
	public SimpleXMLWriter() {
		this.stringBuilder = new StringBuilder( xmlTag );
		this.indent = "";
		this.tagWithAttribute = "";
		this.tagStack = new Stack<string>();
	}
	
	/// <summary>
	/// After the push, the indent equals the stack depth, so after two StartTag calls children get
	/// two tabs.
	/// </summary>
	public void StartTag( string tagName ) {
		this.stringBuilder.Append( indent + "<" + tagName + ">" + newLine );
		this.tagStack.Push( tagName );
		indent = new string( tap, this.tagStack.Count );
	}
	
	/// <summary>
	/// Does nothing on an empty stack. The end tag is indented to the depth of its matching start
	/// tag.
	/// </summary>
	public void EndTag() {
		if ( this.tagStack.Count > 0 ) {
			this.indent = new string( tap, this.tagStack.Count - 1 );
			this.stringBuilder.Append( indent + "</" + this.tagStack.Pop() + ">" + newLine );
		}
	}
	
	/// <summary>
	/// Closes any pending attribute tag first, then pops until tagName has been closed, inclusive.
	/// With null, or a name not on the stack, it closes everything.
	/// </summary>
	public void EndTagAll( string tagName = null ) {
		if ( !string.IsNullOrEmpty( tagWithAttribute ) ) {
			this.EndTagWithAttribute();
		}
		while ( this.tagStack.Count > 0 ) {
			this.indent = new string( tap, this.tagStack.Count - 1 );
			string localName = this.tagStack.Pop();
			this.stringBuilder.Append( this.indent + "</" + localName + ">" + newLine );
			if ( localName.Equals(tagName) ) {
				break;
			}
		}
	}
	
	public void AppendTag( string tagName, object value ) {
		this.stringBuilder.Append( indent + "<" + tagName + ">" + value.ToString() + "</" + tagName + ">" + newLine );
	}
	
	public void AppendTagWithCDATA( string tagName, object value ) {
		this.stringBuilder.Append( indent + "<" + tagName + "><![CDATA[" + value.ToString() + "]]></" + tagName + ">" + newLine );
	}
	
	/// <summary>
	/// Any still-open attribute tag is closed as self-closing first. Attribute tags are not pushed,
	/// so they never change the indent.
	/// </summary>
	public void StartTagWithAttribute( string tagName ) {
		if ( !string.IsNullOrEmpty( this.tagWithAttribute ) ) {
			this.EndTagWithAttribute();
		}
		this.stringBuilder.Append( indent + "<" + ( tagWithAttribute = tagName ) );
	}
	
	public void AppendTagWithAttribute( string tagName, Dictionary<string,object> attributes, object value = null ) {
		this.StartTagWithAttribute( tagName );
		foreach ( KeyValuePair<string,object> keyValue in attributes ) {
			this.AppendAttribute( keyValue.Key, keyValue.Value );
		}
		this.EndTagWithAttribute( value );
	}
	
	/// <summary>
	/// Opens the tag, writes one attribute and closes it in a single call.
	/// </summary>
	public void AppendTagWithAttribute( string tagName, string attributeName, object attributeValue, object value = null ) {
		this.StartTagWithAttribute( tagName );
		this.AppendAttribute( attributeName, attributeValue, value );
	}
	
	public void AppendAttribute( Dictionary<string,object> attributes ) {
		foreach ( KeyValuePair<string,object> keyValue in attributes ) {
			this.AppendAttribute( keyValue.Key, keyValue.Value );
		}
	}
	
	public void AppendAttribute( string localName, object value ) {
		this.stringBuilder.Append( " " + localName + "=\"" + value.ToString() + "\"" );
	}
	
	public void AppendAttribute( string localName, object value, object tagValue ) {
		this.AppendAttribute( localName, value );
		this.EndTagWithAttribute( tagValue );
	}
	
	/// <summary>
	/// A null value writes "/&gt;". Otherwise it writes "&gt;value&lt;/name&gt;" using the
	/// remembered name, then clears it so no tag is pending.
	/// </summary>
	public void EndTagWithAttribute( object value = null ) {
		this.stringBuilder.Append( ( ( value == null )? ("/>") : ( ">" + value.ToString() + "</" + tagWithAttribute + ">" ) ) + newLine );
		this.tagWithAttribute = "";
	}
	
	public override string ToString() {
		return stringBuilder.ToString();
	}
}
