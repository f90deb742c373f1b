/*
 * The same 1280-unit pager as PageControl, built on ExtendScrollRect, with prev and next buttons
 * kept in step with the page. Setting curPage also calls SetPage and updates the buttons. The
 * Moving property hides both buttons while a tween runs and restores them when it ends, which is
 * why the tween paths set Moving rather than the field. Update also fires FirstToLast or
 * LastToFirst while moving, depending on direction and the base class flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PageControl2 : ExtendScrollRect
{

    [SerializeField] public GameObject BtnPrev;
    [SerializeField] public GameObject BtnNext;

    /// <summary>
    /// The page count comes from the base class's contentsCount rather than the content's child
    /// count.
    /// </summary>
    private int pageCnt { get { return contentsCount; } }
    private int lastPage = 0;

    private int beginPage = 0;
    private Vector2 beginPosition;

    public int curPage
    {
        get
        {
            return Mathf.RoundToInt(content.localPosition.x / -1280);
        }
        set
        {
            Vector3 pos = content.localPosition;
            pos.x = value * -1280;
            content.localPosition = pos;

             // Button state is recomputed right after the move, because hasLeftPage and
             // hasRightPage read the new position.
             SetPage();
            if (BtnPrev != null) BtnPrev.SetActive(hasLeftPage());
            if (BtnNext != null) BtnNext.SetActive(hasRightPage());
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
        // Buttons are hidden while moving. Once moving ends, each one comes back only if a page
        // exists on its side.
        set
        {
            moving = value;
            SetButton(!moving);
        }
    }

    /// <summary>
    /// on = false hides both buttons; on = true shows each one only when a page lies in that
    /// direction.
    /// </summary>
    public void SetButton(bool on = true)
    {
        if (BtnPrev != null) BtnPrev.SetActive(on?hasLeftPage():false);
        if (BtnNext != null) BtnNext.SetActive(on ? hasRightPage() : false);
    }

    public override void Refresh()
    {
        base.Refresh();
        SetButton(true);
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

    private void setCurPage(int targetPage)
    {
        this.lastPage = curPage;
        this.curPage = targetPage;
    }

    /// <summary>
    /// Instant jump as in PageControl: it clamps to 0..pageCnt-1 and returns the signed change, and
    /// through curPage it also runs SetPage and updates the buttons.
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

        // Same release logic as PageControl: a stopped pointer snaps to the nearest page;
        // otherwise the last drag direction moves one page from where the drag began, so delta.x <
        // 0 on page 2 targets page 3.
        if (eventData.delta == Vector2.zero)
        {
            if (eventData.position - beginPosition != Vector2.zero)
            {
                toPage = Mathf.RoundToInt(content.localPosition.x / -1280);
                float _to = toPage * -1280;

                if (content.localPosition.x != _to)
                {
                    StopMovement();
                    Moving = true;

                    if (slideSound)
                    {
                        if (fromPage != toPage)
                            Scenegleton<ResManager>.Instance.PlaySound(2);
                    }

                    from = content.localPosition.x;
                    to = _to;

                    // A full page takes 0.4 s, so snapping 320 units back takes 0.1 s.
                    currDuration = Mathf.Abs(to - from) / 1280 * maxDuration;
                }
                return;
            }
        }
        else if (eventData.delta.x < 0)
        {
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
            Moving = true;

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
            float x = Mathf.Lerp(from, to, currTime / currDuration);

            content.localPosition = new Vector2(x, 0);

            // On arrival, from and to are both reset to 0 before the checks below, so neither
            // event fires on the landing frame.
            if (x == to)
            {
                from = to = currTime = 0;
                Moving = false;
            }

            // While x is decreasing (to < from), FirstToLast runs every frame if needFirstToLast
            // is set; the opposite direction runs LastToFirst under needLastToFirst.
            if(to < from && needFirstToLast)
            {
                FirstToLast.Invoke();
            }
            else if (from < to && needLastToFirst)
            {
                LastToFirst.Invoke();
            }
        }
    }

    /// <summary>
    /// Ignored while moving; the sound plays even when already at page 0.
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
            Moving = true;

            from = content.localPosition.x;
            to = pageIdx * -1280;


            currDuration = Mathf.Abs(to - from) / 1280 * maxDuration;
        }
    }

    /// <summary>
    /// Mirror of OnLeft, clamped to the last page; setting Moving to true hides both buttons until
    /// the tween lands.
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
            Moving = true;

            from = content.localPosition.x;
            to = pageIdx * -1280;

            currDuration = Mathf.Abs(to - from) / 1280 * maxDuration;
        }
    }

}
