/// <summary>
/// Builds a menu or search request for a book index and parses the reply through A01Header, so
/// alarm lists are read too. Both constructors clear uid when it is 220, which leaves useridx
/// empty. addBody picks one of three shapes, and BodyString returns the parsed body's inner XML
/// after fromXml.
/// </summary>
public class M02Header : A01Header
{
    public enum SearchType
    {
        None = -1,
        All = 0,
        Book = 1,
        Series = 2
    }
    
    protected override string packetName
    {
        get
        {
            return "M02";
        }
    }
    
    private int searchScope;
    private SearchType search;
    private string bookidx;
    
    protected override string hashStr
    {
        get
        {
            return base.uid.ToString() + this.bookidx;
        }
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        // An explicit scope wins: M02Header(x, 3) writes menu x and scope 3, while M02Header(x,
        // SearchType.Series) reaches the last branch and writes search x and scope 2.
        if (searchScope != -1)
        {
            xmlWriter.AppendTag("menu", this.bookidx);
            xmlWriter.AppendTag("scope", searchScope);
        }
        else if (search == SearchType.None)
        {
            xmlWriter.AppendTag("menu", this.bookidx);
        }
        else
        {
            xmlWriter.AppendTagWithCDATA("search", this.bookidx);
            xmlWriter.AppendTag("scope", (int)search);
        }
        
    }      
    
    public M02Header(string bookidx, SearchType search = SearchType.None)
    {
        if (uid == 220)
            uid = null;        
        
        this.search = search;
        this.bookidx = bookidx;
        this.searchScope = -1;
    }
    
    public M02Header(string bookidx, int searchScope = -1)
    {
        if (uid == 220)
            uid = null;        
        
        this.search = SearchType.None;
        this.bookidx = bookidx;
        this.searchScope = searchScope;
    }
    
    public string BodyString()
    {
        return body.InnerXml;
    }
}
