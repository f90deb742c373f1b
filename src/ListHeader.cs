/// <summary>
/// Holds the paging and sort order shared by list requests; subclasses fill these fields in their
/// constructors.
/// </summary>
public abstract class ListHeader : NewHeader
{
    public enum ORDER
    {
        ASC,
        DESC,
    }
    
    public enum REQ
    {
        YES,
        NO,
    }
    
    protected int curpage;
    protected int maxrows;
    protected ORDER sortorder;
    
    protected ListHeader()
    {
    }
}
