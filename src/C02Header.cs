using UnityEngine;

public class C02Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "C02";
        }
    }
    
    private string cpnno;
    private string email, name;
    
    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        // The coupon number goes in CDATA, so characters such as < or & are not escaped. The hash
        // covers only the uid.
        xmlWriter.AppendTagWithCDATA("cpnno", cpnno);
        xmlWriter.AppendTag("google_email", email);
        xmlWriter.AppendTag("google_name", name);
    }
    
    public C02Header(string cpnno, string email, string name)
    {
        this.cpnno = cpnno;
        this.email = email;
        // A group login with no nick yet has no name; it goes empty, as in M03.
        this.name = name ?? "";
    }
}
