/// <summary>
/// Builds a user-editing request in one of three modes, and the constructor used decides which
/// optional fields are sent: email plus nick, a target index, or a target index plus nick. Every
/// public constructor chains to the private ones, which first null the optional fields and then set
/// user type and mode. Unset fields therefore stay null and are skipped in both the body and the
/// hash.
/// </summary>
public class A04Header : NewHeader
{
    public enum EDITMODE
    {
        NEW = 0,   
        MOD,    
        DEL,  
    }
    
    protected override string packetName
    {
        get
        {
            return "A04";
        }
    }
    
    private User.TYPE usertype;
    private EDITMODE editmode;
    private int? targetidx;
    private string email, nick, msg;
    
    protected override string hashStr
    {
        get
        {
            // Null or empty parts add nothing, so for uid 7 and EDITMODE.DEL with target 42 the
            // string is 7, the user type name, DEL and 42.
            return base.uid.ToString() + usertype.ToString() + editmode.ToString() + (targetidx == null ? "" : targetidx.ToString()) + (string.IsNullOrEmpty(email) ? "" : email) + (string.IsNullOrEmpty(nick) ? "" : nick);
        }
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("usertype", usertype);
        xmlWriter.AppendTag("editmode", editmode);
        if (targetidx.HasValue)
        {
            xmlWriter.AppendTag("targetidx", targetidx);
        }
        if (! string.IsNullOrEmpty(email))
        {
            xmlWriter.AppendTag("email", email);
        }
        if (! string.IsNullOrEmpty(nick))
        {
            xmlWriter.AppendTag("nick", StringUtils.Adjustring(this.nick));
        }
    }
    
    private A04Header()
    {
        this.targetidx = null;
        this.email = this.nick = this.msg = null;
    }
    
    private A04Header(User.TYPE usertype, EDITMODE editmode) : this()
    {
        this.usertype = usertype;
        this.editmode = editmode;
    }
    
    public A04Header(User.TYPE usertype, EDITMODE editmode, string email, string nick) : this(usertype, editmode)
    {
        this.email = email;
        this.nick = nick.Trim();
    }
    
    public A04Header(User.TYPE usertype, EDITMODE editmode, int targetidx) : this(usertype, editmode)
    {
        this.targetidx = targetidx;
    }
    
    public A04Header(User.TYPE usertype, EDITMODE editmode, int targetidx, string nick) : this(usertype, editmode, targetidx)
    {
        this.nick = nick;
    }
}
