/*
 * Parses an XML string once and offers lookups on the resulting document. Each node lookup takes
 * the first descendant with a given tag name. Each value lookup reads that element's first child
 * node and converts it to a nullable string, int, float or bool. A missing node or text gives null
 * rather than an exception, except where parsing throws something other than FormatException.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class SimpleXMLReader {
	private XmlDocument doc;
	
	public SimpleXMLReader( string str ) {
		this.doc = new XmlDocument();
		// Setting XmlResolver to null keeps the document from resolving external resources such as
		// DTDs while loading.
		this.doc.XmlResolver = null;
		// LoadXml throws XmlException on malformed input, and the constructor does not catch it.
		this.doc.LoadXml( str );
	}
	
	public XmlNodeList getNodeList( string tagname ) {
		return this.doc.GetElementsByTagName( tagname );
	}
	
	/// <summary>
	/// Searches the whole document in document order and returns the first match, or null when
	/// there is none.
	/// </summary>
	public XmlNode getNode( string tagname ) {
		XmlNodeList nodeList = this.getNodeList( tagname );
		if ( nodeList == null || nodeList.Count <= 0 ) {
			return null;
		}
		return nodeList.Item(0);
	}
	
	/// <summary>
	/// node must be non-null. The result is null when the node has no attributes or lacks the named
	/// one.
	/// </summary>
	public string getAttributeString( XmlNode node, string attname ) {
		if ( node.Attributes.Count > 0 ) {
			XmlNode attrNode = node.Attributes.GetNamedItem( attname );
			if ( attrNode != null ) {
				return attrNode.Value;
			}
		}
		return null;
	}
	
	/// <summary>
	/// A missing attribute gives null, but text that is not a number gives 0, unlike getInteger,
	/// which gives null.
	/// </summary>
	public int? getAttributeInteger( XmlNode node, string tagname ) {
		string str = this.getAttributeString( node, tagname );
		if ( str == null ) {
			return null;
		}
		try {
			return int.Parse(str);
		} catch ( FormatException ) {
			return 0;
		}
	}
	
	/// <summary>
	/// Only "true", in any letter case after trimming, is true; "y" is accepted by getBoolean but
	/// not here.
	/// </summary>
	public bool? getAttributeBoolean( XmlNode node, string tagname ) {
		string str = this.getAttributeString( node, tagname );
		if ( str == null ) {
			return null;
		}
		str = str.Trim().ToLower();
		return str.Equals("true");
	}
	
	public XmlNodeList getNodeList( XmlNode node, string tagname ) {
		if ( node == null ) {
			return null;
		}
		XmlElement element = node as XmlElement;
		return element.GetElementsByTagName( tagname );
	}
	
	/// <summary>
	/// Searches all descendants, not just direct children, and reads the value of the first child
	/// node. For &lt;a&gt;12&lt;/a&gt; that is "12". An empty element gives null, and so does one
	/// whose first child is an element.
	/// </summary>
	public string getString( XmlNode node, string tagname ) {
		string ret = null;
		if ( node != null && node.NodeType == XmlNodeType.Element ) {
			XmlElement element = ( XmlElement )node;
			XmlElement subElement = element.GetElementsByTagName( tagname ).Item(0) as XmlElement;
			if ( subElement != null ) {
				XmlNodeList textNodeList = subElement.ChildNodes;
				if ( textNodeList != null ) {
					XmlNode textNode = null;
					textNode = textNodeList.Item( 0 );
					if ( textNode != null )
					{
						ret = textNode.Value;
					}
				}
			}
		}
		return ret;
	}
	
	public XmlNodeList getSubNodeList( XmlNode node, string tagname ) {
		if ( node == null ) {
			return null;
		}
		XmlElement element = node as XmlElement;
		return element.GetElementsByTagName( tagname );
	}
	
	public XmlNodeList getSubNodeList( XmlNode node, string tagName, string subTagName ) {
		XmlNode subNode = this.getSubNode( node, tagName );
		if ( subNode == null ) {
			return null;
		}
		return this.getSubNodeList( subNode, subTagName );
	}
	
	/// <summary>
	/// Returns the first matching descendant of node, or null when node is null or nothing matches.
	/// </summary>
	public XmlNode getSubNode( XmlNode node, string tagname ) {
		XmlNodeList nodeList = this.getSubNodeList( node, tagname );
		if ( nodeList == null || nodeList.Count <= 0 ) {
			return null;
		}
		return nodeList.Item(0);
	}
	
	/// <summary>
	/// A single letter "O" or "o" is read as 0. Otherwise the trimmed text is parsed, so " 12 "
	/// gives 12, and non-numeric text gives null.
	/// </summary>
	public int? getInteger( XmlNode node, string tagname ) {
		string str = this.getString( node, tagname );
		if ( str == null ) {
			return null;
		}
		if ( str.Equals("O") || str.Equals("o") ) {
			return 0;
		}
		try {
			return int.Parse(str.Trim());
		} catch ( FormatException ) {
			return default( int? );
		}
	}
	
	/// <summary>
	/// InvariantCulture makes "1.5" parse the same whatever the device locale is.
	/// </summary>
	public float? getFloat( XmlNode node, string tagname ) {
		string str = this.getString( node, tagname );
		if ( str == null ) {
			return null;
		}
		if ( str.Equals("O") || str.Equals("o") ) {
			return 0;
		}
		try {
			return float.Parse(str.Trim(), System.Globalization.CultureInfo.InvariantCulture);
		} catch ( FormatException ) {
			return default( float? );
		}
	}
	
	/// <summary>
	/// True for "true" or "y" after trimming and lowercasing; any other present text gives false.
	/// </summary>
	public bool? getBoolean( XmlNode node, string tagname ) {
		string str = this.getString( node, tagname );
		if ( str == null ) {
			return null;
		}
		str = str.Trim().ToLower();
		return str.Equals("true") || str.Equals("y");
	}
	
	/// <summary>
	/// Collects the first child value of every matching descendant and skips empty elements. It
	/// returns an empty list when nothing matches and null when node is not an element.
	/// </summary>
	public List<string> getStringList( XmlNode node, string tagname ) {
		if ( node == null || node.NodeType != XmlNodeType.Element ) {
			return null;
		}
		List<string> list = new List<string>();
		XmlElement element = ( XmlElement )node;
		XmlNodeList nodeList = element.GetElementsByTagName( tagname );
		for ( int i = 0; i < nodeList.Count; i ++ ) {
			XmlElement subElement = nodeList.Item(i) as XmlElement;
			if ( subElement != null ) {
				XmlNodeList textNodeList = subElement.ChildNodes;
				if ( textNodeList != null ) {
					XmlNode textNode = null;
					textNode = textNodeList.Item( 0 );
					if ( textNode != null )
					{
						list.Add( textNode.Value );
					}
				}
			}
		}
		return list;
	}
	
	/// <summary>
	/// Returns null when the outer tag is missing, so callers can tell "no list" from "empty list".
	/// </summary>
	public List<string> getSubStringList( XmlNode node, string tagName, string subTagName ) {
		XmlNode subNode = this.getSubNode( node, tagName );
		if ( subNode == null ) {
			return null;
		}
		return this.getStringList( subNode, subTagName );
	}

}
