/// <summary>
/// Sends a head-only request, then parses an app check and a login node from the reply on top of
/// the user and coupon parsing in UserHeader. The hash is empty when uid is 220 or null and is
/// otherwise the uid. With 220, the head also skips useridx and ssid.
/// </summary>
public class M01Header : UserHeader
{
    protected override string packetName
    {
        get
        {
            return "M01";
        }
    }
    
    private const string AppCheckTag = "appcheck";
    
    private const string TitleTag = "title";
    private const string MessageTag = "msg";    
    private const string UpgradeTag = "upgrade";
    
    public string title, msg;
    public bool upgrade;
    
    private System.Xml.XmlNode loginNode;

    protected override string hashStr
    {
        get
        {
            if (this.uid == 220)
                return "";
            
            if (this.uid != null)
                return this.uid.ToString();
                
            return "";
        }
    }
    
    protected override void addHeader()
    {
        if (this.uid != 220)
            base.addHeader();
    }
    
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {            
            // Without appcheck, title, msg and upgrade keep their previous values.
            System.Xml.XmlNode appNode = this.reader.getSubNode(this.body, AppCheckTag);
            if (appNode != null)
            {
                this.title = this.reader.getString(appNode, TitleTag);    
                this.msg = this.reader.getString(appNode, MessageTag);    
                // A missing or unreadable upgrade tag counts as false.
                this.upgrade = this.reader.getBoolean(appNode, UpgradeTag) == true;    
            }
        
            this.loginNode = this.reader.getSubNode(this.body, "login");
        }
    }
    
    public System.Xml.XmlNode LoginNode
    {
        get
        {
            return loginNode;
        }
    }
}
