using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wave 파일을 Play 하는 Tag 이다.<br>
/// 각각의 속성<br>
/// - id:           사운드 ID<br>
/// - bindId:       사운드에 연결/결합될(binding) Image나 Movie의 ID<br>
/// - urls:         사운드 파일 URL (반복된 번호로된 파일일 경우 ?로 Wild Card를 사용 가능. 예) 1?.wav = 10.wav, 11.wav, ..., 19.wav)<br>
/// - delay:        지연 시간<br>
/// - loopNum:      반복 횟수<br>
/// - palyNextPage: 사운드가 끝났을때 자동으로 넘어갈 페이지(즉, 자동으로 Jump) 명령<br>
/// - layer:        재생되는 Layer 번호<br>
/// </summary>
public class TagSound : Tag
{
    /// <summary>
    /// Kept in insertion order; hasSameUrls compares position by position, so the same files in
    /// another order do not count as equal.
    /// </summary>
    private List<string> urls;
    private Delay delay;
    /// <summary>
    /// Defaults to 1 so a tag built without a loop count plays once.
    /// </summary>
    private int loopNum = 1;
    private NextPage stopNextPage;

    public TagImage PairImage;
    public bool Loaded;

    /// <summary>
    /// 복수의 사운드 URL을 등록하는 생성자.
    /// </summary>
    /// <param name="urls">List 형식의 URL</param>
    public TagSound(List<string> urls)
    {
        this.urls = urls;
    }

    /// <summary>
    /// 복수의 사운드 URL을 등록하는 생성자. String[] 형의 URL을 사용할 경우.
    /// </summary>
    /// <param name="urls">String[] 형식의 URL</param>
    public TagSound(params string[] urls)
    {
        // makeUrls only allocates when urls is null, so here it always builds a list sized to the
        // argument count.
        makeUrls(urls.Length);
        foreach (string url in urls)
        {
            this.urls.Add(url);
        }
    }

    /// <summary>
    /// Creates the list lazily and returns it; an existing list is kept, never replaced.
    /// </summary>
    private List<string> makeUrls(int length)
    {
        if (urls == null)
        {
            urls = new List<string>(length);
        }
        return urls;
    }

    /// <summary>
    /// 사운드 URL을 list에 추가한다.
    /// </summary>
    /// <param name="url">추가할 URL</param>
    /// <returns>같은 Tag 클래스 Instance</returns>
    public TagSound addUrl(string url)
    {
        // The capacity of 10 only applies when no list exists yet.
        makeUrls(10);
        // Null and duplicate URLs are silently dropped, so the list holds each URL at most once
        // when filled through this method.
        if (url != null && !urls.Contains(url))
        {
            urls.Add(url);
        }
        return this;
    }

    public List<string> getUrls()
    {
        return urls;
    }

    public bool hasUrls()
    {
        return urls != null && urls.Count > 0;
    }

    /// <summary>
    /// 인덱스로 해당 파일이름을 찾는다.
    /// </summary>
    /// <param name="idx">인덱스</param>
    /// <returns>파일명</returns>
    public string getUrl(int idx)
    {
        // Out-of-range or missing list gives null rather than an exception.
        if (urls == null || idx < 0 || idx >= urls.Count)
        {
            return null;
        }
        return urls[idx];
    }

    public string getUrlRandom()
    {
        if (urls == null)
        {
            return null;
        }
        // Random.Range with int arguments excludes the upper bound, so any index 0..Count-1 can be
        // picked; an empty but non-null list would throw here.
        return urls[UnityEngine.Random.Range(0, urls.Count)];
    }

    /// <summary>
    /// 같은 URL 구성인지 확인한다. 
    /// </summary>
    /// <param name="tag">다른 Tag 클래스</param>
    /// <returns>true/false</returns>
    public bool hasSameUrls(Tag tag)
    {
        if (!(tag is TagSound))
        {
            return false;
        }
        return hasSameUrls((TagSound)tag);
    }

    public bool hasSameUrls(TagSound tagSound)
    {
        // Two tags with no URLs are treated as different, not as equal.
        if (tagSound == null || tagSound.urls == null || tagSound.urls.Count == 0 || this.urls == null || this.urls.Count == 0 ||
            tagSound.urls.Count != this.urls.Count)
        {
            return false;
        }
        for (int i = 0; i < this.urls.Count; i++)
        {
            // A null entry on this side makes the lists unequal even when the other side also
            // holds null.
            if (this.urls[i] == null || !this.urls[i].Equals(tagSound.urls[i]))
            {
                return false;
            }
        }
        return true;
    }

    public void setDelay(Delay delay)
    {
        this.delay = delay;
    }

    /// <summary>
    /// 재생 지연 시간을 설정.
    /// </summary>
    /// <param name="start">지연 시작 시간</param>
    /// <param name="end">지연 끝 시간</param>
    public void setDelay(int start, int end)
    {
        this.delay = new Delay(start, end);
    }

    /// <summary>
    /// 재생 지연 시간을 설정.
    /// </summary>
    /// <param name="start">지연 시작 시간</param>
    public void setDelay(int start)
    {
        this.delay = new Delay(start);
    }

    public Delay getDelay()
    {
        return delay;
    }

    /// <summary>
    /// A missing delay reads as 0, meaning play immediately.
    /// </summary>
    public int getDelayStart()
    {
        if (delay == null)
        {
            return 0;
        }
        return delay.getStart();
    }

    public int getDelayEnd()
    {
        if (delay == null)
        {
            return 0;
        }
        return delay.getEnd();
    }

    public void setLoopNum(int loopNum)
    {
        this.loopNum = loopNum;
    }

    public int getLoopNum()
    {
        return this.loopNum;
    }

    public void setStopNextPage(NextPage stopNextPage)
    {
        this.stopNextPage = stopNextPage;
    }

    /// <summary>
    /// setStopNextPage()의 간략방법.
    /// </summary>
    /// <param name="pageid">페이지 id</param>
    /// <param name="delay">딜레이 시간</param>
    public void setStopNextPage(string pageid, int delay)
    {
        setStopNextPage(new NextPage(pageid, delay));
    }

    /// <summary>
    /// targetGroup 이 있는 버전.
    /// </summary>
    /// <param name="pageid">페이지 id</param>
    /// <param name="delay">딜레이 시간</param>
    /// <param name="targetGroup">점프시 적용할 그룹</param>
    public void setStopNextPage(string pageid, int delay, string targetGroup)
    {
        setStopNextPage(new NextPage(pageid, delay, targetGroup));
    }

    public NextPage getStopNextPage()
    {
        return stopNextPage;
    }

    public void setLayer(int layerNum)
    {
        this.setLayer(new Layer(layerNum));
    }

    public TagSound withDelay(int start)
    {
        this.setDelay(new Delay(start));
        return this;
    }

    public TagSound withDelay(int start, int end)
    {
        this.setDelay(new Delay(start, end));
        return this;
    }

    public TagSound withDelay(Delay delay)
    {
        this.setDelay(delay);
        return this;
    }

    public TagSound withLoopNum(int loopNum)
    {
        this.setLoopNum(loopNum);
        return this;
    }

    public TagSound withStopNextPage(NextPage stopNextPage)
    {
        this.setStopNextPage(stopNextPage);
        return this;
    }

    public TagSound withStopNextPage(string pageid)
    {
        // Jumps with zero delay when the sound ends.
        this.setStopNextPage(pageid, 0);
        return this;
    }

    public TagSound withStopNextPage(string pageid, int delay)
    {
        this.setStopNextPage(pageid, delay);
        return this;
    }

    public TagSound withLayer(int layer)
    {
        this.setLayer(layer);
        return this;
    }

    public override string ToString()
    {
        return $"{nameof(TagSound)} [urls={string.Join(",", urls)}]";
    }

    public override object clone()
    {
        // Built through the params constructor with no arguments, giving an empty list that addUrl
        // then fills.
        TagSound newTag = new TagSound();

        // Copying through addUrl drops nulls and duplicates, so a clone may hold fewer URLs than
        // the source; this also assumes urls is not null.
        for (int i = 0; i < this.urls.Count; i++)
        {
            newTag.addUrl(urls[i]);
        }

        if (this.ID != null)
        {
            newTag.setID(ID);
        }
        if (this.bindID != null)
        {
            newTag.setBindID(this.bindID);
        }
        if (this.delay != null)
        {
            // Delay, layer and next page are cloned so editing the copy leaves the source
            // untouched.
            newTag.setDelay(this.delay.clone());
        }
        // Loop count is copied unconditionally because it always has a value.
        newTag.setLoopNum(this.getLoopNum());
        if (this.layer != null)
        {
            newTag.setLayer(this.layer.clone());
        }
        if (this.getStopNextPage() != null)
        {
            newTag.setStopNextPage(this.stopNextPage.clone());
        }
        return newTag;
    }

    public override bool isValid()
    {
        // A sound tag needs at least one URL to be usable.
        return urls != null && urls.Count > 0;
    }
}
