/*
 * Parses an alarm response. After the shared response parsing in the base class, it finds
 * alarm_list under the body and keeps its alarm children as a node list. That list stays null when
 * there is no body or no list. The public tag constants name the fields that callers read from
 * each alarm node.
 */
using System.Xml;

public class A01Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "A01";
        }
    }
    
    private const string AlarmListTag = "alarm_list";
    private const string AlarmTag = "alarm";
    
    public const string AlarmIdxTag = "alarmidx";
    public const string TitleTag = "title";
    public const string TextTag = "text";
    public const string ButtonTag = "btn";
    
    /// <summary>
    /// Null until fromXml finds an alarm_list; L05Header and M02Header also inherit this parsing.
    /// </summary>
    private XmlNodeList alarmNodeList;
    
    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {
            XmlNode node = this.reader.getSubNode(this.body, AlarmListTag);
            if (node != null)
            {
                this.alarmNodeList = this.reader.getNodeList(node, AlarmTag);
            }
        }
    }
    
    public XmlNodeList AlarmNodeList
    {
        get
        {
            return alarmNodeList;
        }
    }
}
