/// <summary>
/// Builds a request carrying a user type and an email; the body holds both as tags, and the hash
/// string joins uid, the user type's name and the email in that order.
/// </summary>
public class A03Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "A03";
        }
    }
    
    private User.TYPE usertype;
    private string email;
    
    protected override string hashStr
    {
        get
        {
            return base.uid.ToString() + usertype.ToString() + email;
        }
    }
    
    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("usertype", usertype);
        xmlWriter.AppendTag("email", email);
    }
    
    public A03Header(User.TYPE usertype, string email)
    {
        this.usertype = usertype;
        this.email = email;
    }
}
