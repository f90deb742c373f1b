/*
 * Base for every request and reply packet. The constructor captures the member id, session id and
 * local time. toXml builds a request with a common head and a subclass body, and fromXml parses a
 * response into an error code, message and body node. Subclasses override packetName, hashStr,
 * addHeader and addBody, and call base.fromXml before reading under body. The Get helpers forward
 * to the reader, so they work only after fromXml.
 */
using System;
using System.Xml;
using UnityEngine;

public abstract class NewHeader
{
    private const string hashPrefix = "LEEDOVOCA";
    /// <summary>
    /// Sent as the ver attribute of the packet tag.
    /// </summary>
    private const int packet_version = 1;

    protected const string requestTag = "request";
    protected const string responseTag = "response";
    protected const string headTag = "head";
    protected const string bodyTag = "body";

    public string datetime;
    public int? uid;
    private string ssid;
    protected SimpleXMLWriter xmlWriter;
    protected SimpleXMLReader reader;
    protected ServiceError serviceError;
    protected XmlNode body;
        
    protected abstract string packetName
    {
        get;
    }
    
    protected NewHeader()
    {
        // Derived constructors run after this one, so they can still change uid, as M02Header
        // does.
        this.uid = GameData.getMember();
        this.ssid = GameData.getSSID();
        this.datetime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
    
    protected virtual string hashStr
    {
        get
        {
            // A null uid gives an empty string here, since that is what Nullable ToString returns.
            return this.uid.ToString();
        }
    }
    
    protected virtual void addHeader()
    {
        // useridx is always written, empty when uid is null; ssid is written only when present.
        this.xmlWriter.AppendTag("useridx", this.uid == null ? "" : this.uid.ToString());
        if (! string.IsNullOrEmpty(this.ssid))
        {
            this.xmlWriter.AppendTag("ssid", this.ssid);
        }
    }
    
    protected virtual void addBody()
    {
    }
    
    public string toXml()
    {
        // A fresh writer on each call, so repeated calls rebuild the request from scratch.
        this.xmlWriter = new SimpleXMLWriter();
        this.xmlWriter.StartTag(requestTag);
        
        // put header
        this.xmlWriter.StartTag(headTag);
        this.xmlWriter.AppendTagWithAttribute("packet", "ver", packet_version, this.packetName);
        this.xmlWriter.AppendTag("date", this.datetime);
        this.xmlWriter.AppendTag("appname", AppConfig.APPNAME);
        this.xmlWriter.AppendTag("appver", AppFunc.getVersionCode());
        this.xmlWriter.AppendTagWithCDATA("device", AppConfig.getDevice());
        // The hash covers the fixed prefix plus hashStr, so only the fields a subclass puts into
        // hashStr are bound into it.
        this.xmlWriter.AppendTag("hash", HashUtils.toMd5(hashPrefix + this.hashStr, "UTF-8"));
        this.addHeader();
        this.xmlWriter.EndTagAll(headTag);

        // put body
        this.addBody();
        
        // put ending xml
        this.xmlWriter.EndTagAll(null);
        
        return this.xmlWriter.ToString();
    }
    
    public ServiceError ServiceError
    {
        get
        {
            return this.serviceError;
        }
    }
    
    public virtual void fromXml(string xml)
    {
        this.reader = new SimpleXMLReader(xml);
        
        // A new ServiceError is created even when no response node is found, leaving its code and
        // message unset.
        serviceError = new ServiceError();
        XmlNode rootNode = this.reader.getNode(responseTag);
        if (rootNode != null)
        {
            XmlNode headNode = this.reader.getSubNode(rootNode, headTag);
            if (headNode != null)
            {
                serviceError.code = this.reader.getString(headNode, "code");
                serviceError.message = this.reader.getString(headNode, "msg");
            }
            
            // Stays null when the response or its body is missing; subclasses test this before
            // reading.
            body = this.reader.getSubNode(rootNode, bodyTag);
        }
    }
    
    public XmlNode GetSubNode(XmlNode node, string tag)
    {
        return this.reader.getSubNode(node, tag);
    }
    
    public XmlNode GetChildNode(XmlNodeList nodeList, int index)
    {
        // Null for a missing list or an index past the end.
        if (nodeList == null || index >= nodeList.Count)
            return null;
            
        return nodeList.Item(index);
    }
    
    public bool? GetBooleanValue(XmlNode node, string tag)
    {
        return this.reader.getBoolean(node, tag);
    }
    
    public int? GetIntegerValue(XmlNode node, string tag)
    {
        return this.reader.getInteger(node, tag);
    }
    
    public float? GetFloatValue(XmlNode node, string tag)
    {
        return this.reader.getFloat(node, tag);
    }
    
    public string GetStringValue(XmlNode node, string tag)
    {
        return this.reader.getString(node, tag);
    }
    
    public XmlNodeList GetNodeListValue(XmlNode node, string tag)
    {
        return this.reader.getSubNodeList(node, tag);
    }
}
