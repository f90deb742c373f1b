/// <summary>
/// Describes one movie to play: its url, an optional start and end delay, a loop count, an optional
/// page to go to after the media, and a layer. Setters and chaining with-methods fill these in, and
/// the getters with underscores in their names give 0 when their part is unset. clone copies each
/// part and clones the nested objects, and isValid requires only a url.
/// </summary>
public class TagMovie : Tag
{
    private string url;
    private Delay delay; // DELAY
    /// <summary>
    /// Starts at 1, and clone copies whatever value it holds.
    /// </summary>
    private int loopNum = 1;// LOOP
    private NextPage mediaNextPage; // MEDIA_NEXT

    public TagMovie() : base()
    {
    }

    public TagMovie(string url) : base()
    {
        this.url = url;
    }

    public string getUrl()
    {
        return url;
    }

    public void setUrl(string url)
    {
        this.url = url;
    }

    // DELAY
    public void setDelay(Delay delay)
    {
        this.delay = delay;
    }

    public void setDelay(int start)
    {
        setDelay(new Delay(start));
    }

    public void setDelay(int start, int end)
    {
        setDelay(new Delay(start, end));
    }

    public TagMovie withDelay(Delay delay)
    {
        setDelay(delay);
        return this;
    }

    public TagMovie withDelay(int start)
    {
        setDelay(new Delay(start));
        return this;
    }

    public TagMovie withDelay(int start, int end)
    {
        setDelay(new Delay(start, end));
        return this;
    }

    public Delay getDelay()
    {
        return delay;
    }

    public int getDelay_Start()
    {
        // With no delay set, both the start and the end read as 0.
        if (delay == null)
        {
            return 0;
        }
        return delay.getStart();
    }

    public int getDelay_End()
    {
        if (delay == null)
        {
            return 0;
        }
        return delay.getEnd();
    }

    // LOOP
    public void setLoopNum(int loopNum)
    {
        this.loopNum = loopNum;
    }

    public int getLoopNum()
    {
        return loopNum;
    }

    // MEDIA_NEXT

    public void setMediaNextPage(NextPage mediaNextPage)
    {
        this.mediaNextPage = mediaNextPage;
    }

    public void setMediaNextPage(string page)
    {
        setMediaNextPage(new NextPage(page));
    }

    public void setMediaNextPage(string page, int delay)
    {
        setMediaNextPage(new NextPage(page, delay));
    }

    public void setMediaNextPage(string page, int delay, string targetGroup)
    {
        setMediaNextPage(new NextPage(page, delay, targetGroup));
    }

    public NextPage getMediaNextPage()
    {
        return mediaNextPage;
    }

    public int getMediaNextPage_delay()
    {
        // Reports 0 when no media-next page is set; otherwise it returns that page's own delay.
        if (mediaNextPage == null)
        {
            return 0;
        }
        return mediaNextPage.getDelay();
    }

    // LAYER
    public void setLayer(int layerNum)
    {
        // Wraps the number in a new Layer and passes it to setLayer(Layer).
        setLayer(new Layer(layerNum));
    }

    public TagMovie withLoopNum(int loopNum)
    {
        setLoopNum(loopNum);
        return this;
    }

    public TagMovie withMediaNextPage(NextPage mediaNextPage)
    {
        setMediaNextPage(mediaNextPage);
        return this;
    }

    public TagMovie withMediaNextPage(string mediaNextPage)
    {
        setMediaNextPage(mediaNextPage);
        return this;
    }

    public TagMovie withMediaNextPage(string mediaNextPage, int delay)
    {
        setMediaNextPage(mediaNextPage, delay);
        return this;
    }

    public TagMovie withMediaNextPage(string mediaNextPage, int delay, string targetGroup)
    {
        setMediaNextPage(mediaNextPage, delay, targetGroup);
        return this;
    }

    public TagMovie withLayer(int layer)
    {
        setLayer(layer);
        return this;
    }

    public string toString()
    {
        return typeof(TagMovie).Name + " [url=" + url + "]";
    }

    public override object clone()
    {
        // The url goes through the constructor. ID and bindID are copied only when set, and the
        // delay, layer and media-next page are cloned, so the copy shares none of them.
        TagMovie tag = new TagMovie(url);
        if (ID != null)
        {
            tag.setID(ID);
        }
        if (bindID != null)
        {
            tag.setBindID(bindID);
        }
        if (delay != null)
        {
            tag.setDelay(delay.clone());
        }
        tag.setLoopNum(loopNum);
        if (layer != null)
        {
            tag.setLayer(layer.clone());
        }
        // The check goes through the getter but the field is cloned; both refer to the same value.
        if (getMediaNextPage() != null)
        {
            tag.setMediaNextPage(mediaNextPage.clone());
        }
        return tag;
    }

    public override bool isValid()
    {
        return url != null;
    }
}
