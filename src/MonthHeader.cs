/*
 * Adds month list parsing for statistics replies, keeping the month children of month_list after
 * the base parsing, or null when the body or list is missing. L06Header and L07Header inherit it.
 */
using System.Xml;

public abstract class MonthHeader : StatHeader
{
    private const string MonthListTag = "month_list";
    private const string MonthTag = "month";
    
    private XmlNodeList monthNodeList;

    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            XmlNode node = this.reader.getSubNode(this.body, MonthListTag);
            if (node != null)
            {
                this.monthNodeList = this.reader.getNodeList(node, MonthTag);
            }
        }
    }
    
    public XmlNodeList MonthNodeList
    {
        get
        {
            return monthNodeList;
        }
    }
}
