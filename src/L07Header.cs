/* 월별현황 상세보기
 */
public class L07Header : MonthHeader
{
    protected override string packetName
    {
        get
        {
            return "L07";
        }
    }

    /// <summary>
    /// Sent unchanged as month_name; no format is checked here.
    /// </summary>
    private string month_name;
    
    protected override string hashStr
    {
        get
        {
            // For uid 5, month m, curpage 1, maxrows 20, FIELD_NAME.MONTH and ORDER.ASC this is 5,
            // then m, then 120MONTHASC.
            return base.uid.ToString() + this.month_name + this.curpage.ToString() + this.maxrows.ToString() + this.sortfield.ToString() + this.sortorder.ToString();
        }
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("month_name", month_name);  
        xmlWriter.AppendTag("curpage", curpage);
        xmlWriter.AppendTag("maxrows", maxrows);
        xmlWriter.AppendTag("sortfield", this.sortfield);
        xmlWriter.AppendTag("sortorder", this.sortorder);
    }     
    
    /// <summary>
    /// As in L06, sorting uses StatHeader.FIELD_NAME and ListHeader.ORDER, both inherited through
    /// MonthHeader.
    /// </summary>
    public L07Header(string month, int curpage, int maxrows, FIELD_NAME sortfield, ORDER sortorder)
    {
        this.month_name = month;
        this.curpage = curpage;
        this.maxrows = maxrows;
        this.sortfield = sortfield;
        this.sortorder = sortorder;
    }
}
