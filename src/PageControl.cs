/*
 * Turns a ScrollRect into a horizontal pager whose pages are 1280 units wide; the page index is
 * read straight from the content's x position. Drag end, OnLeft and OnRight choose a target page
 * and start a tween that Update plays frame by frame, while setCurPage jumps at once. These paths
 * share the from, to, currTime and moving fields, and moving makes the buttons do nothing until
 * the tween lands.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PageControl : ScrollRect {
    public GameObject Resource;

    /// <summary>
    /// Each child of content counts as one page.
    /// </summary>
    private int pageCnt { get { return content.childCount; } }
    private int lastPage = 0;

    private int beginPage = 0;
    private Vector2 beginPosition;

    public int curPage
    {
        get
        {
            // Pages sit at multiples of -1280, so x = -2560 gives page 2, and x = -1900 rounds
            // 1.48 to page 1.
            return Mathf.RoundToInt(content.localPosition.x / -1280);
        }
        set
        {
            Vector3 pos = content.localPosition;
            pos.x = value * -1280;
            content.localPosition = pos;
        }
    }

    private const float maxDuration = 0.4f;
    private float currDuration = maxDuration;

    private bool moving = false;

    public bool Moving
    {
        get
        {
            return moving;
        }
    }

    private float from = 0, to = 0;
    private float currTime = 0;

    // 슬라이드 사운드
    private bool slideSound = false;

    /// <summary>
    /// 카테고리가 필요없는 param
    /// </summary>
    /// <param name="pagable"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="margin"></param>
    /// <param name="slideSound"></param>
    public void Init(Pagable pagable, float x, float y, float margin, bool slideSound = false)
    {
        this.slideSound = slideSound;
    }

    public int getCurPage()
    {
        return curPage;
    }

	private void setCurPage(int targetPage){
		this.lastPage = curPage;
		this.curPage = targetPage;
	}

    /// <summary>
    /// Moves instantly, with no tween; speed is only logged. The target is clamped to 0..pageCnt-1
    /// and the signed change is returned: with 5 pages, current page 1 and target 9, it lands on
    /// page 4 and returns 3. With no children, the upper clamp is skipped.
    /// </summary>
    public int setCurPage(int targetPage, float speed)
    {
        Log.d("event", "setCurPage(targetPage=" + targetPage + ", speed=" + speed + ") at curPage=" + curPage + ", lastPage=" + lastPage);

        if (targetPage < 0)
        {
            // 0보다 작은 수는 존재하지 않는다.
            targetPage = 0;
        }
        else if (targetPage >= pageCnt && pageCnt >= 1)
        {
            // 최대 페이지보다 큰 수는 존재하지 않는다.
            targetPage = (pageCnt - 1);
        }
        int pageChanged = targetPage - curPage;

        Log.d("event", "setCurPage...    " + "targetPage=" + targetPage + ", lastPage=" + lastPage + ", pageChanged=" + pageChanged);

        // 목표 page 셋팅
        setCurPage(targetPage);

        return pageChanged;
    }

    public void clear()
    {
    }

    public bool hasLeftPage()
    {
        // A single page has no neighbours. The right check needs no count guard, because curPage <
        // pageCnt - 1 already fails for one page at index 0.
        return curPage > 0 && pageCnt > 1;
    }

    public bool hasRightPage()
    {
        return curPage < pageCnt - 1;
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        beginPage = curPage;
        beginPosition = eventData.position;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        int fromPage = beginPage;
        int toPage = fromPage;

        // A zero delta means the pointer had stopped before release. If it moved at all, snap to
        // the nearest page; if not, fall through with toPage equal to fromPage, so nothing moves.
        if (eventData.delta == Vector2.zero)
        {
            if (eventData.position - beginPosition != Vector2.zero)
            {
                toPage = Mathf.RoundToInt(content.localPosition.x / -1280);
                float _to = toPage * -1280;

                if (content.localPosition.x != _to)
                {
                    StopMovement();
                    moving = true;

                    if (slideSound)
                    {
                        if (fromPage != toPage)
                            Scenegleton<ResManager>.Instance.PlaySound(2);
                    }

                    from = content.localPosition.x;
                    to = _to;

                    // Duration scales with distance: a full 1280-unit page takes 0.4 s, and a
                    // 640-unit snap takes 0.2 s.
                    currDuration = Mathf.Abs(to - from) / 1280 * maxDuration;
                }
                return;
            }
        }
        else if (eventData.delta.x < 0)
        {
            // A last movement to the left advances one page and a movement to the right goes back
            // one, counted from the page where the drag began.
            toPage = fromPage + 1;
        }
        else
        {
            toPage = fromPage - 1;
        }

        if (toPage < 0)
        {
            toPage = 0;
        }
        else if (toPage >= pageCnt)
        {
            toPage = pageCnt - 1;
        }

        if (fromPage != toPage)
        {
            StopMovement();
            moving = true;

            if (slideSound)
            {
                Scenegleton<ResManager>.Instance.PlaySound(2);
            }

            from = content.localPosition.x;
            to = toPage * -1280;

            currDuration = Mathf.Abs(to - from) / 1280 * maxDuration;
        }
    }

    void Update()
    {
        if (moving)
        {
            currTime += Time.deltaTime;
            // Lerp clamps its fraction at 1, so x lands exactly on to once currTime passes
            // currDuration; that ends the tween and resets its fields. y is forced to 0 every
            // frame.
            float x = Mathf.Lerp(from, to, currTime / currDuration);

            content.localPosition = new Vector2(x, 0);

            if (x == to)
            {
                from = to = currTime = 0;
                moving = false;
            }
        }
    }

    /// <summary>
    /// Ignored while a tween runs. The click sound plays even at page 0, where no move starts.
    /// </summary>
    public void OnLeft()
    {
        if (moving)
            return;

        Scenegleton<ResManager>.Instance.PlaySound(1);

        int currentPage = curPage;
        int pageIdx = currentPage - 1;
        if (pageIdx < 0)
        {
            pageIdx = 0;
        }
        if (currentPage != pageIdx)
        {
            moving = true;

            from = content.localPosition.x;
            to = pageIdx * -1280;


            currDuration = Mathf.Abs(to - from) / 1280 * maxDuration;
        }
    }

    /// <summary>
    /// Mirror of OnLeft, clamped to the last page.
    /// </summary>
    public void OnRight()
    {
        if (moving)
            return;

        Scenegleton<ResManager>.Instance.PlaySound(1);

        int currentPage = curPage;
        int pageIdx = currentPage;
        pageIdx = currentPage + 1;
        if (pageIdx >= pageCnt)
        {
            pageIdx = pageCnt - 1;
        }
        if (currentPage != pageIdx)
        {
            moving = true;

            from = content.localPosition.x;
            to = pageIdx * -1280;

            currDuration = Mathf.Abs(to - from) / 1280 * maxDuration;
        }
    }
}
