/*
 * CouponHeader keeps the coupon_list nodes found under a given node. M04Header applies this to the
 * body, while UserHeader applies it to the user node.
 */
using System.Xml;

public abstract class CouponHeader : NewHeader
{
    private const string CouponListTag = "coupon_list";
    
    /// <summary>
    /// Null until a subclass calls couponList.
    /// </summary>
    protected XmlNodeList couponNodeList;
    
    protected void couponList(XmlNode node)
    {
        this.couponNodeList = this.reader.getNodeList(node, CouponListTag);
    }
    
    public XmlNodeList CouponNodeList
    {
        get
        {
            return couponNodeList;
        }
    }

    protected CouponHeader()
    {
    }
}

public class M04Header : CouponHeader
{
    protected override string packetName
    {
        get
        {
            return "M04";
        }
    }

    /// <summary>
    /// No request body is sent; only the reply parsing differs from the base.
    /// </summary>
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            this.couponList(this.body);
        }
    }
}
