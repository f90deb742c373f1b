/// <summary>
/// Adds a sort field for statistics lists on top of ListHeader paging.
/// </summary>
public abstract class StatHeader : ListHeader
{
    public enum FIELD_NAME
    {
        MONTH,
        STUCNT,
        STUNAME,
        BOOKCNT,
        WORDCNT,
        STUDYMIN,
    }
    
    protected FIELD_NAME sortfield;
    
    protected StatHeader()
    {
    }
}
