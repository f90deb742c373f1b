/*
 * Parses a teacher list response and exposes single integer statistics from the body. fromXml
 * keeps the tch children of tch_list, and GetIntegerValue reads one tag directly under the body.
 * Both rely on fromXml having run, since it creates the reader and sets the body.
 */
using System.Xml;

public class L03Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "L03";
        }
    }
    
    private const string TeacherListTag = "tch_list";    
    private const string TeacherTag = "tch";
       
    public const string TeacherIdxTag = "tchidx";
    public const string EmailTag = "tchemail";
    public const string NickTag = "tchnick";
    public const string IconTag = "tchicon";
        
    public static readonly string[] StatTagPrefix = {"today_", "total_"};
    public static readonly string[] StatTag = {"wordcnt", "bookcnt", "studymin"};
    
    /// <summary>
    /// Same strings as the two entries of StatTagPrefix.
    /// </summary>
    public const string TodayPrefix = "today_";
    public const string TotalPrefix = "total_";
    
    private XmlNodeList teacherNodeList;
    
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            XmlNode node = this.reader.getSubNode(this.body, TeacherListTag);
            if (node != null)
            {
                this.teacherNodeList = this.reader.getNodeList(node, TeacherTag);
            }
        }
    }
    
    public XmlNodeList TeacherNodeList
    {
        get
        {
            return teacherNodeList;
        }
    }
    
    public int GetIntegerValue(string tag)
    {
        int? ret = this.reader.getInteger(this.body, tag);
        // A missing tag and a stored 0 both come back as 0.
        if (ret != null)
            return (int)ret;
        
        return 0;
    }
}
