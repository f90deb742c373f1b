/*
 * Sends goal books for study, turning each GoalBook into one map element under map_list with
 * stuidx, bookidx, bookpath and duration as attributes. The hash string starts from uid and
 * appends each goal's four fields in list order, so reordering goals changes the hash. The goals
 * list must be non-null, since both hashStr and addBody read its Count.
 */
using System.Collections.Generic;

/* 학습하기(목표단어추가)
 */
public class L01Header : NewHeader
{
    protected override string packetName
    {
        get
        {
            return "L01";
        }
    }

    public struct GoalBook
    {
        public int stuidx;
        public int duration;
        public string bookidx;
        public string bookpath;
    }
    
    private List<GoalBook> goals;

    protected override string hashStr
    {
        get
        {
            string xml = uid.ToString();
            for (int i=0; i<goals.Count; i++)
            {
                // int plus string concatenates, so stuidx 3, bookidx B1, bookpath p and duration
                // 30 append 3B1p30.
                xml += goals[i].stuidx + goals[i].bookidx + goals[i].bookpath + goals[i].duration;
            }
            return xml;
        }
    }
    
    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.StartTag("map_list");
        for (int i = 0; i < goals.Count; i ++)
        {                
            xmlWriter.StartTagWithAttribute("map");
            xmlWriter.AppendAttribute("stuidx", goals[i].stuidx);
            xmlWriter.AppendAttribute("bookidx", goals[i].bookidx);
            xmlWriter.AppendAttribute("bookpath", goals[i].bookpath);
            xmlWriter.AppendAttribute("duration", goals[i].duration);
        }
    }
    
    public L01Header(List<GoalBook> goals)
    {
        this.goals = goals;
    }

    public override void fromXml(string xml)
    {
        base.fromXml(xml);
    }
}
