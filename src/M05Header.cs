/* 사용자조회(변경)
 */
public class M05Header : UserHeader
{
    protected override string packetName
    {
        get
        {
            return "M05";
        }
    }

    private string name;    
    private string icon;
    
    protected override string hashStr
    {
        get
        {
            // An empty name or icon adds nothing and uid 220 is dropped, so uid 220, name ab and
            // no icon give ab.
            return (this.uid == 220 ? "" : this.uid.ToString()) + (string.IsNullOrEmpty(this.name) ? "" : this.name) + (string.IsNullOrEmpty(this.icon) ? "" : this.icon);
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
        // Name is always written, while the icon tag is optional.
        xmlWriter.AppendTag("name", StringUtils.Adjustring(this.name));
        if (!string.IsNullOrEmpty(this.icon))
        {
            xmlWriter.AppendTag("icon", this.icon);
        }
    }    
    
    /// <summary>
    /// Both arguments must be non-null, since each is trimmed.
    /// </summary>
    public M05Header(string name, string icon)
    {
        this.name = name.Trim();
        this.icon = icon.Trim();
    }
}
