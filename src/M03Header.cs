/// <summary>
/// Sends a login with email, optional password, name, optional icon and site name, then parses user
/// and coupon data through UserHeader. The login element sits inside the body, and the password and
/// icon tags appear only when non-empty. The hash joins uid (dropped when it is 220), email, name
/// and icon, so the password never affects it.
/// </summary>
public class M03Header : UserHeader
{
    protected override string packetName
    {
        get
        {
            return "M03";
        }
    }

    private string email, passwd, name, icon, sitename;
    
    protected override string hashStr
    {
        get
        {
            return (this.uid == 220 ? "" : this.uid.ToString()) + this.email + this.name + (string.IsNullOrEmpty(this.icon) ? "" : this.icon);
        }
    }
    
    protected override void addHeader()
    {
        if (this.uid != 220)
            base.addHeader();
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.StartTag("login");
        xmlWriter.AppendTag("email", this.email);
        if (!string.IsNullOrEmpty(this.passwd))
        {
            xmlWriter.AppendTag("passwd", this.passwd);
        }
        xmlWriter.AppendTag("name", StringUtils.Adjustring(this.name));
        if (!string.IsNullOrEmpty(this.icon))
        {
            xmlWriter.AppendTag("icon", this.icon);
        }
        xmlWriter.AppendTag("sitename", this.sitename);
    }  
    
    /// <summary>
    /// name and icon must be non-null here, because both are trimmed.
    /// </summary>
    public M03Header(string email, string name, string icon, string sitename)
    {
        this.email = email;
        this.passwd = null;
        this.name = name.Trim();
        this.icon = icon.Trim();
        this.sitename = sitename;
    }
    
    public M03Header(string email, string passwd, string name, string icon, string sitename)
    {
        this.email = email;
        this.passwd = passwd;
        // Only this constructor accepts a null or empty name, turning it into an empty string.
        this.name = string.IsNullOrEmpty(name) ? "" : name.Trim();
        this.icon = icon.Trim();
        this.sitename = sitename;
    }
}
