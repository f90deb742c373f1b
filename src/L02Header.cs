/*
 * Requests the goal status list with paging and sorting, and parses goal summaries, study
 * summaries and the goal list from the reply. Summary nodes are read only when the matching REQ is
 * YES, while the goal list is read whenever goal_list exists. The parameterless constructor clears
 * uid, which makes hashStr empty and addBody write nothing, so that instance is only useful for
 * parsing a reply.
 */
using System.Xml;

/* 학습하기(학습하기 목표현황 조회)
 */
public class L02Header : ListHeader
{    
    private const string GoalListTag = "goal_list";
    private const string GoalTag = "goal";
    
    public enum FIELD_NAME
    {
        DATE,
        BOOKNAME,
        WORDCNT,
        STUDYMIN,
    }
    
    private XmlNode goalSummaryNode;
    private XmlNode studySummaryNode;
    private XmlNodeList goalNodeList;

    /// <summary>
    /// REQ.YES is the enum's default value, so the parameterless constructor leaves both summaries
    /// as YES and fromXml then looks for both nodes.
    /// </summary>
    private REQ goalSummary, studySummary;
    private int stuidx;
    private Goal.STATUS goalStatus;
    /// <summary>
    /// Defaults to Y in the shorter constructor; the longer one overrides it.
    /// </summary>
    private char isDel;
    private FIELD_NAME sortfield;
    
    protected override string packetName
    {
        get
        {
            return "L02";
        }
    }
    
    protected override string hashStr
    {
        get
        {
            if (this.uid == null)
                return "";
            
            // The order matches the body tags, so uid 5, both REQ.YES and stuidx 9 make the string
            // begin 5YESYES9, followed by the goal status text, isDel, paging and sort names.
            return this.uid.ToString() + this.goalSummary.ToString() + this.studySummary.ToString() + this.stuidx.ToString() + this.goalStatus.ToString() + this.isDel.ToString() + this.curpage.ToString() + this.maxrows.ToString() + this.sortfield.ToString() + this.sortorder.ToString();
        }
    }

    protected override void addBody()
    {
        // Without a uid, not even the body tag is written.
        if (this.uid == null)
            return;
            
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("goal_summary_req", goalSummary);
        xmlWriter.AppendTag("study_summary_req", studySummary);
        xmlWriter.AppendTag("stuidx", stuidx);
        xmlWriter.AppendTag("gstatus", goalStatus);
        xmlWriter.AppendTag("isdel", isDel);
        xmlWriter.AppendTag("curpage", curpage);
        xmlWriter.AppendTag("maxrows", maxrows);
        xmlWriter.AppendTag("sortfield", this.sortfield);
        xmlWriter.AppendTag("sortorder", this.sortorder);
    }
    
    public L02Header()
    {
        this.uid = null;
    }    
    
    public L02Header(REQ goalSummary, REQ studySummary, int stuidx, Goal.STATUS goalStatus, int curpage, int maxrows, FIELD_NAME sortfield, ORDER sortorder)
    {
        this.goalSummary = goalSummary;
        this.studySummary = studySummary;
        this.stuidx = stuidx;
        this.goalStatus = goalStatus;
        this.isDel = 'Y';
        this.curpage = curpage;
        this.maxrows = maxrows;
        this.sortfield = sortfield;
        this.sortorder = sortorder;
    }    
    
    /// <summary>
    /// Chains to the shorter constructor for every other field and then replaces its Y default.
    /// </summary>
    public L02Header(REQ goalSummary, REQ studySummary, int stuidx, Goal.STATUS goalStatus, char isDel, int curpage, int maxrows, FIELD_NAME sortfield, ORDER sortorder) : this(goalSummary, studySummary, stuidx, goalStatus, curpage, maxrows, sortfield, sortorder)
    {
        this.isDel = isDel;
    }
    
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            if (goalSummary == REQ.YES)
            {
                this.goalSummaryNode = this.reader.getSubNode(this.body, "goal_summary");
            }
            
            if (studySummary == REQ.YES)
            {
                this.studySummaryNode = this.reader.getSubNode(this.body, "study_summary");
            }
            
            XmlNode node = this.reader.getSubNode(this.body, GoalListTag);
            if (node != null)
            {
                this.goalNodeList = this.reader.getNodeList(node, GoalTag);
            }
        }
    }
    
    public string XmlString
    {
        get
        {
            // Needs fromXml to have run, since the reader is created there.
            return this.reader.ToString();
        }
    }
    
    public XmlNode GoalSummaryNode
    {
        get
        {
            return goalSummaryNode;
        }
    }
    
    public XmlNode StudySummaryNode
    {
        get
        {
            return studySummaryNode;
        }
    }
    
    public XmlNodeList GoalNodeList
    {
        get
        {
            return goalNodeList;
        }
    }
}
