/*
 * Parses an XML string into a tree of Element nodes in one pass and offers lookups that read child
 * text, attributes and repeated children from that tree. The constructor walks XmlReader events
 * with a current parent that moves down on each start tag and back up on each end tag, while
 * Element.AddElement files each child by its tag name. Every lookup relies on the shape this
 * builds: a node holds null, its text, or a dictionary from tag name to either one Element or a
 * List<object> of Elements once the name repeats. Callers start with getNode(tagname) on the
 * synthetic root and pass the Element it returns to the other getters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;


public class ComplexXMLReader
{
    /// <summary>
    /// A node of the parsed tree; Parent points upward so the parser can climb back after an end
    /// tag.
    /// </summary>
    public class Element
    {
        public Element Parent;

        public Dictionary<string, string> Attributes;

        /// <summary>
        /// Holds null while the node has no content, a string once text is set, or a
        /// Dictionary&lt;string, object&gt; of children keyed by tag name once a child is added.
        /// </summary>
        public object ElementsOrValue;

        /// <summary>
        /// Returns text only when ElementsOrValue holds it in one of the checked shapes; a node
        /// with child elements holds a dictionary and gives null.
        /// </summary>
        public string Value
        {
            get
            {
                if (ElementsOrValue is string)
                {
                    return ElementsOrValue as string;
                }

                if (ElementsOrValue is Element)
                {
                    Element elm = ElementsOrValue as Element;
                    if (elm.ElementsOrValue is string)
                    {
                        return elm.ElementsOrValue as string;
                    }
                    return null;
                }

                if (ElementsOrValue is List<object>)
                {
                    List<object> lstElms = ElementsOrValue as List<object>;
                    if (lstElms.Count > 0)
                    {
                        if (lstElms[0] is string)
                        {
                            return lstElms[0] as string;
                        }
                        return null;
                    }
                }

                return null;
            }
        }

        public Element(Element parent)
        {
            Parent = parent;
            Attributes = new Dictionary<string, string>();
            ElementsOrValue = null;
        }

        public void AddAttributes(string name, string value)
        {
            Attributes[name] = value;
        }

        /// <summary>
        /// Stores a child under its tag name. The first child of a name is kept as a bare Element,
        /// and a second one turns the entry into a List&lt;object&gt; holding both in document
        /// order. For example, three &lt;b/&gt; children give map["b"] as a list of three.
        /// </summary>
        public void AddElement(string name, object element)
        {
            if (ElementsOrValue == null)
            {
                ElementsOrValue = new Dictionary<string, object>();
            }

            // If the node already holds text, the child is not recorded here, though the parser
            // still moves down into it.
            if (!(ElementsOrValue is Dictionary<string, object>))
            {
                return;
            }

            Dictionary<string, object> dicElements = ElementsOrValue as Dictionary<string, object>;
            if (dicElements.ContainsKey(name))
            {
                if (dicElements[name] is List<object>)
                {
                    (dicElements[name] as List<object>).Add(element);
                    return;
                }

                // On the second occurrence of a name, the existing Element is wrapped in a list,
                // so later lookups must handle both shapes.
                dicElements[name] = new List<object>
                {
                    dicElements[name]
                };

                (dicElements[name] as List<object>).Add(element);
                return;
            }

            dicElements[name] = element;
        }

        /// <summary>
        /// Replaces whatever ElementsOrValue held, so when several text or CDATA nodes fall under
        /// one element the last one wins, and text after child elements replaces the child map.
        /// </summary>
        public void SetValue(string value)
        {
            ElementsOrValue = value;
        }
    }

    /// <summary>
    /// A synthetic top node with no tag of its own; the document element is stored in it under its
    /// tag name.
    /// </summary>
    private Element root;

    public ComplexXMLReader(string str)
    {
        // Comments and whitespace-only text are skipped, so indentation never reaches SetValue,
        // where it would replace a child map.
        var settings = new XmlReaderSettings();
        settings.IgnoreComments = true;
        settings.IgnoreWhitespace = true;
        var reader = XmlReader.Create(new StringReader(str), settings);

        Element parent = root = new Element(null);

        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    // Each start tag creates a node, files it under the current parent and becomes
                    // the new parent for its content.
                    Element subelement = new Element(parent);
                    parent.AddElement(reader.Name, subelement);
                    parent = subelement;
                    if (reader.HasAttributes)
                    {
                        while (reader.MoveToNextAttribute())
                        {
                            parent.AddAttributes(reader.Name, reader.Value);
                        }

                        // Moves the reader from the attribute node back to the element, because
                        // IsEmptyElement below only reports true while the reader sits on the
                        // element itself.
                        reader.MoveToElement();
                    }

                    // A self-closing element has no end tag, so step back up at once.
                    if (reader.IsEmptyElement)
                    {
                        parent = subelement.Parent;
                    }

                    break;
                case XmlNodeType.EndElement:
                    // Climbs one level; at the root it stays there, because the root has no
                    // Parent.
                    parent = parent.Parent == null ? root : parent.Parent;
                    break;
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                    parent.SetValue(reader.Value);
                    break;
            }
        }

        reader.Close();
    }

    /// <summary>
    /// Returns the direct child with this tag only when the tag occurs once. A missing tag, a
    /// repeated tag (stored as a list) or a node that holds only text gives null.
    /// </summary>
    public Element getNode(Element node, string tagname)
    {
        if (node.ElementsOrValue is Dictionary<string, object>)
        {
            Dictionary<string, object> map = node.ElementsOrValue as Dictionary<string, object>;
            if (map.ContainsKey(tagname) && map[tagname] is Element)
            {
                return (map[tagname] as Element);
            }
        }

        return null;
    }

    /// <summary>
    /// Starts at the synthetic root, so the first lookup names the document element itself.
    /// </summary>
    public Element getNode(string tagname)
    {
        return getNode(root, tagname);
    }

    /// <summary>
    /// Gives null when the node has no attributes or lacks this one; otherwise gives the raw
    /// attribute text.
    /// </summary>
    public string getAttributeString(Element node, string attname)
    {
        if (node.Attributes.Count > 0)
        {
            if (!node.Attributes.ContainsKey(attname))
            {
                return null;
            }

            return node.Attributes[attname];
        }

        return null;
    }

    /// <summary>
    /// Gives null for a missing attribute but 0 for text that int.Parse rejects as malformed. A
    /// value beyond the int range throws OverflowException, which is not caught here.
    /// </summary>
    public int? getAttributeInteger(Element node, string tagname)
    {
        string str = getAttributeString(node, tagname);

        if (str == null)
        {
            return null;
        }

        try
        {
            return int.Parse(str);
        }
        catch (FormatException)
        {
            return 0;
        }
    }

    /// <summary>
    /// Trims and lowercases the text, so " TRUE " gives true. Any other text, such as "1" or "yes",
    /// gives false; only a missing attribute gives null.
    /// </summary>
    public bool? getAttributeBoolean(Element node, string tagname)
    {
        string str = getAttributeString(node, tagname);

        if (str == null)
        {
            return null;
        }

        str = str.Trim().ToLower();

        return str.Equals("true");
    }

    /// <summary>
    /// Looks for text in three places, in order. First the node's own text (tagname is then
    /// ignored), then a direct child named tagname. If no direct child has that name, it checks the
    /// grandchildren under each single child, in the dictionary's enumeration order.
    /// </summary>
    public string getString(Element node, string tagname)
    {
        if (node.ElementsOrValue is string)
        {
            return node.ElementsOrValue as string;
        }

        if (node.ElementsOrValue is Dictionary<string, object>)
        {
            Dictionary<string, object> map = node.ElementsOrValue as Dictionary<string, object>;
            if (map.ContainsKey(tagname))
            {
                // A repeated tag here makes n null, which gives null.
                Element n = map[tagname] as Element;
                if (n == null || !(n.ElementsOrValue is string))
                {
                    return null;
                }

                return n.ElementsOrValue as string;
            }

            // Children stored as lists are not searched. The first grandchild match is returned,
            // even when its value is null.
            foreach (KeyValuePair<string, object> pair in map)
            {
                if (pair.Value is Element)
                {
                    Element n = pair.Value as Element;
                    if (n.ElementsOrValue is Dictionary<string, object>)
                    {
                        Dictionary<string, object> childMap = n.ElementsOrValue as Dictionary<string, object>;
                        if (childMap.ContainsKey(tagname))
                        {
                            Element childN = childMap[tagname] as Element;

                            return childN != null && childN.ElementsOrValue is string ? childN.ElementsOrValue as string : null;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns a list only when the tag repeats. A tag that occurs once is stored as a bare Element
    /// and gives null here, so callers that need every occurrence must fall back to getNode.
    /// </summary>
    public List<Element> getSubNodeList(Element node, string tagname)
    {
        if (node.ElementsOrValue is Dictionary<string, object>)
        {
            Dictionary<string, object> map = node.ElementsOrValue as Dictionary<string, object>;
            if (map.ContainsKey(tagname) && map[tagname] is List<object>)
            {
                return (map[tagname] as List<object>).ConvertAll<Element>(lmnt => (Element) lmnt);
            }
        }

        return null;
    }

    /// <summary>
    /// Finds a single container child, then that child's repeated children. For example, node,
    /// "items", "item" on &lt;items&gt;&lt;item/&gt;&lt;item/&gt;&lt;/items&gt; gives two Elements.
    /// It gives null if either step fails.
    /// </summary>
    public List<Element> getSubNodeList(Element node, string tagName, string subTagName)
    {
        Element containerNode = getNode(node, tagName);

        if (containerNode == null)
        {
            return null;
        }

        return getSubNodeList(containerNode, subTagName);
    }

    public Element getSubNode(Element node, string tagname)
    {
        return getNode(node, tagname);
    }

    /// <summary>
    /// Reads text the same way getString does. A lone "O" or "o" counts as 0, malformed text gives
    /// null (getAttributeInteger gives 0 instead), and an out-of-range number throws
    /// OverflowException.
    /// </summary>
    public int? getInteger(Element node, string tagname)
    {
        string str = getString(node, tagname);

        if (str == null)
        {
            return null;
        }

        if (str.Equals("O") || str.Equals("o"))
        {
            return 0;
        }

        try
        {
            return int.Parse(str.Trim());
        }
        catch (FormatException)
        {
            int? fail = null;
            return fail;
        }
    }

    /// <summary>
    /// Applies the same rule as getAttributeBoolean to the text that getString finds.
    /// </summary>
    public bool? getBoolean(Element node, string tagname)
    {
        string str = getString(node, tagname);

        if (str == null)
        {
            return null;
        }

        str = str.Trim().ToLower();

        return str.Equals("true");
    }

    /// <summary>
    /// Collects the text of every child named tagname, whether it occurs once or repeats, and skips
    /// children without text. When nothing matches it returns an empty list, never null.
    /// </summary>
    public List<string> getStringList(Element node, string tagname)
    {
        List<string> list = new List<string>();

        if (node.ElementsOrValue is Dictionary<string, object>)
        {
            Dictionary<string, object> map = node.ElementsOrValue as Dictionary<string, object>;
            if (map.ContainsKey(tagname))
            {
                if (map[tagname] is Element)
                {
                    Element n = map[tagname] as Element;
                    if (n.ElementsOrValue is string)
                    {
                        list.Add(n.ElementsOrValue as string);
                    }
                }
                else if (map[tagname] is List<object>)
                {
                    List<object> ns = map[tagname] as List<object>;
                    for (int i = 0; i < ns.Count; i++)
                    {
                        if (ns[i] is Element)
                        {
                            Element n = ns[i] as Element;
                            if (n.ElementsOrValue is string)
                            {
                                list.Add(n.ElementsOrValue as string);
                            }
                        }
                    }
                }
            }
        }

        return list;
    }
}
