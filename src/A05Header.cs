/*
 * Requests a user list filtered by user type and wait mode, then parses the reply. The body writes
 * both values under the public tag names, and the hash string joins uid with both enum names, so
 * WAITMODE.DONE adds DONE. fromXml runs the base parsing and keeps the user children of user_list,
 * leaving the list null when the body or list is missing.
 */
using System.Xml;

public class A05Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "A05";
        }
    }
    
    public enum WAITMODE
    {
        WAIT,
        DONE,
        ALL,
    }

    private User.TYPE usertype;
    private WAITMODE waitmode;
    
    private XmlNodeList userNodeList;
    
    protected override string hashStr
    {
        get
        {
            return uid.ToString() + usertype.ToString() + waitmode.ToString();
        }
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag(UserTypeTag, usertype);
        xmlWriter.AppendTag(WaitModeTag, waitmode);
    }
    
    public A05Header(User.TYPE usertype, WAITMODE waitmode)
    {
        this.usertype = usertype;
        this.waitmode = waitmode;
    }
        
    private const string UserListTag = "user_list";
    private const string UserTag = "user";
        
    /// <summary>
    /// Public tag names for the fields callers read from each user node.
    /// </summary>
    public const string UserIdxTag = "useridx";
    public const string EmailTag = "email";
    public const string NickTag = "nick";
    public const string IconTag = "icon";
    
    public const string UserTypeTag = "usertype";    
    public const string WaitModeTag = "waitmode";
        
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            XmlNode node = this.reader.getSubNode(this.body, UserListTag);
            if (node != null)
            {
                this.userNodeList = this.reader.getNodeList(node, UserTag);
            }
        }
    }
    
    public XmlNodeList UserNodeList
    {
        get
        {
            return userNodeList;
        }
    }
}
