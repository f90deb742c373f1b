/// <summary>
/// Builds the request that reports a button press on an alarm: alarmidx and btnname always go in
/// the body, and btnvalue only when it is non-empty, while the hash string joins uid, alarmidx,
/// btnname and btnvalue, so uid 7, alarm 12, button ok and a null value give 712ok.
/// </summary>
public class A02Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "A02";
        }
    }
    
    private int alarmidx;
    private string btnname;
    private string btnvalue;
    
    protected override string hashStr
    {
        get
        {
            return base.uid.ToString() + alarmidx.ToString() + btnname + btnvalue;
        }
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("alarmidx", alarmidx);
        xmlWriter.AppendTag("btnname", btnname);
        if (! string.IsNullOrEmpty(btnvalue))
        {
            xmlWriter.AppendTag("btnvalue", btnvalue);
        }
    }

    public A02Header(int alarmidx, string btnname, string btnvalue)
    {
        this.alarmidx = alarmidx;
        this.btnname = btnname;
        this.btnvalue = btnvalue;
    }
}
