/*
 * Requests monthly statistics with paging and sorting, then parses the reply. MonthHeader's
 * fromXml collects the month list first; this class then reads study_summary whenever a body
 * exists, whether or not studySummary was YES. The hash string and the body list the same fields
 * in the same order.
 */
using System.Xml;

public class L06Header : MonthHeader
{
    protected override string packetName
    {
        get
        {
            return "L06";
        }
    }
    
    private const string StudySummaryTag = "study_summary";    
    
    private REQ studySummary;
    private User.TYPE usertype;
    
    private XmlNode studySummaryNode;

    protected override string hashStr
    {
        get
        {
            // Enums contribute their names, so REQ.NO, curpage 2, maxrows 10, FIELD_NAME.MONTH and
            // ORDER.DESC give the uid, NO, the user type name, then 210MONTHDESC.
            return base.uid.ToString() + this.studySummary.ToString() + this.usertype.ToString() + this.curpage.ToString() + this.maxrows.ToString() + this.sortfield.ToString() + this.sortorder.ToString();
        }
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("study_summary_req", studySummary);
        xmlWriter.AppendTag("usertype", usertype);
        xmlWriter.AppendTag("curpage", curpage);
        xmlWriter.AppendTag("maxrows", maxrows);
        xmlWriter.AppendTag("sortfield", this.sortfield);
        xmlWriter.AppendTag("sortorder", this.sortorder);
    }   
    
    public L06Header(REQ studySummary, User.TYPE usertype, int curpage, int maxrows, StatHeader.FIELD_NAME sortfield, ListHeader.ORDER sortorder)
    {
        this.studySummary = studySummary;
        this.usertype = usertype;
        this.curpage = curpage;
        this.maxrows = maxrows;
        this.sortfield = sortfield;
        this.sortorder = sortorder;
    }
    
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            this.studySummaryNode = this.reader.getSubNode(this.body, StudySummaryTag);
        }
    }
    
    public XmlNode StudySummaryNode
    {
        get
        {
            return studySummaryNode;
        }
    }
}
