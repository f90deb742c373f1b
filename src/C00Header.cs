/*
 * Parses a product list response, keeping the prd children of prd_list after the base parsing. It
 * adds no body and uses the default uid-only hash, so the request carries only the shared head.
 */
using System.Xml;

public class C00Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "C00";
        }
    }
    
    private const string ProductListTag = "prd_list";
    private const string ProductTag = "prd";
    
    private XmlNodeList productNodeList;
    
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            XmlNode node = this.reader.getSubNode(this.body, ProductListTag);
            if (node != null)
            {
                this.productNodeList = this.reader.getNodeList(node, ProductTag);
            }
        }
    }
    
    public XmlNodeList ProductNodeList
    {
        get
        {
            return productNodeList;
        }
    }
}
