/*
 * Reports a purchase result: the constructor stores the result, sku, order id, email and name, and
 * the body writes them with a fixed itemtype of inapp between purresult and sku. There is no
 * hashStr override, so the hash covers only uid and none of these fields affect it.
 */
using UnityEngine;

public class C01Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "C01";
        }
    }
    
    private string purresult;
    private string sku;
    private string orderid;
    private string email, name;
    
    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("purresult", this.purresult);
        xmlWriter.AppendTag("itemtype", "inapp");
        xmlWriter.AppendTag("sku", this.sku);
        xmlWriter.AppendTag("orderid", this.orderid);
        xmlWriter.AppendTag("email", this.email);
        xmlWriter.AppendTag("name", this.name);
    }
    
    public C01Header(string purresult, string sku, string orderid, string email, string name)
    {
        this.purresult = purresult;
        this.sku = sku;
        this.orderid = orderid;
        this.email = email;
        this.name = name;
    }
}
