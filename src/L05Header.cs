/*
 * Requests a book by index and parses its info and its part, video and con lists from the reply.
 * It inherits A01Header, so fromXml also collects any alarm list before reading these nodes. When
 * uid is 220, the head omits useridx and ssid, and the hash string drops the uid, leaving only
 * bookidx.
 */
using System.Xml;

public class L05Header : A01Header
{
    protected override string packetName
    {
        get
        {
            return "L05";
        }
    }
    
    private XmlNode bookInfo;
    private XmlNodeList partlist, videolist, conlist;
    private int bookidx;

    protected override string hashStr
    {
        get
        {
            return (this.uid == 220 ? "" : uid.ToString()) + bookidx.ToString();
        }
    }
    
    protected override void addHeader()
    {
        if (this.uid != 220)
            base.addHeader();
    }

    protected override void addBody()
    {
        xmlWriter.StartTag(bodyTag);
        xmlWriter.AppendTag("bookidx", bookidx);
        // The same fixed accept value is sent with every request.
        xmlWriter.AppendTag("accept", "$talkset;$wordsumm;");
    }
        
    public L05Header(int bookidx)
    {
        this.bookidx = bookidx;
    }

    public override void fromXml(string xml)
    {
        base.fromXml(xml);
        
        if (this.body != null)
        {    
            this.bookInfo = this.reader.getSubNode(this.body, "book_info");  
            // Each list is looked up by its container tag and item tag in a single call.
            this.partlist = this.reader.getSubNodeList(this.body, "part_list", "part");
            this.videolist = this.reader.getSubNodeList(this.body, "video_list", "video");
            this.conlist = this.reader.getSubNodeList(this.body, "con_list", "con");
        }
    }
    
    public XmlNode BookInfo
    {
        get
        {
            return bookInfo;
        }
    }
    
    public XmlNodeList PartList
    {
        get
        {
            return partlist;
        }
    }
    
    public XmlNodeList VideoList
    {
        get
        {
            return videolist;
        }
    }
    
    public XmlNodeList ConList
    {
        get
        {
            return conlist;
        }
    }
}
