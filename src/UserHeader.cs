/*
 * Parses the user node under the body and, when it is present, the coupon list beneath it, so
 * CouponNodeList stays null without a user node.
 */
using System.Xml;

public abstract class UserHeader : CouponHeader
{
    private XmlNode userNode;

    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            this.userNode = this.reader.getSubNode(this.body, "user");
            if (this.userNode != null)
            {
                this.couponList(this.userNode);
            }
        }
    }
    
    public XmlNode UserNode
    {
        get
        {
            return userNode;
        }
    }
}
