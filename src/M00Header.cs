/// <summary>
/// Sends a connection command, with the body's concmd tag holding the enum name, such as
/// ACCOUNTDEL; the hash covers only uid.
/// </summary>
public class M00Header : NewHeader
{
    public enum CMD
    {
        LOGOUT = 0,   
        ACCOUNTDEL,    
        EXIT,  
    }
    
    protected override string packetName
    {
        get
        {
            return "M00";
        }
    }
    
    private CMD cmd;
    
    public M00Header(CMD cmd)
    {
        this.cmd = cmd;
    }
    
    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("concmd", cmd.ToString());
    }
}
