/*
 * Turns a ScrollRect into a recycling list, where a small pool of item views covers the viewport
 * plus one and stands in for any number of logical entries. Init must run first. It picks one
 * scroll axis, binds the axis-specific delegates, sizes content to the full entry count and fills
 * the pool from existing children plus copies of a template. Each scroll change or wheel event
 * calls CheckBounds, which keeps moving the view that left one edge to the opposite end of the
 * pool's ring until the viewport is covered. Each moved view gets its data through SetContent, and
 * Refresh, run a frame later, rebinds every view from its position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ExtendScrollRect : ScrollRect
{
    /// <summary>
    /// Template for new views. When it is null, Init takes the first child of content.
    /// </summary>
    public RectTransform ContentItem;
    protected int contentsCount;
    /// <summary>
    /// Binding callback that receives the view, its slot in the pool, and the entry index it now
    /// shows.
    /// </summary>
    public Action<RectTransform, int, int> SetContent;
    /// <summary>
    /// Pool of views treated as a ring. From firstContentIndex forward to lastContentIndex,
    /// consecutive slots hold consecutive entries.
    /// </summary>
    private List<RectTransform> contentItems = new List<RectTransform>();
    private bool isHorizontal = true;
    private bool initialized;

    /// <summary>
    /// Axis-specific operations, bound once in Init to the H or V variants so the scrolling code
    /// never branches on axis.
    /// </summary>
    private Func<bool> needFToL;
    private Func<bool> needLToF;
    protected Action FirstToLast;
    protected Action LastToFirst;
    private Func<RectTransform, float, Bounds> GetNextBounds;
    private Func<RectTransform, int> GetRealIndex;
    private Action<Vector2> CheckBounds;

    private RectTransform firstContent;
    private RectTransform lastContent;
    /// <summary>
    /// Slots in contentItems holding firstContent and lastContent. After the first Init these are 0
    /// and content.childCount - 1.
    /// </summary>
    private int firstContentIndex;
    private int lastContentIndex;
    /// <summary>
    /// Length of one entry along the scroll axis. Together with spacing it gives the pitch
    /// contentSize + spacing that every index and position calculation uses.
    /// </summary>
    private float contentSize;
    private float spacing;
    /// <summary>
    /// Padding of the layout group, read after any padding passed to Init has been applied.
    /// </summary>
    private RectOffset gridOffset;

    /// <summary>
    /// 初始化 可以一次初始化后反复调用SetCount修改数量 或初始化修改数量
    /// </summary>
    /// <param name="itemCount">数量</param>
    /// <param name="interval">间隔</param>
    /// <param name="padding">内边距</param>
    public void Init(int itemCount = 0, float interval = 0, RectOffset padding = null)
    {
        // A second call only changes the count. The axis, sizes and pool stay as first set.
        if (initialized)
        {
            SetCount(itemCount);
            return;
        }
        if (content == null)
        {
            Debug.LogError("content is null");
            return;
        }
        if (ContentItem == null)
        {
            if (content.childCount == 0)
            {
                Debug.LogError("no content item");
                return;
            }
            ContentItem = content.GetChild(0).GetComponent<RectTransform>();
        }
        // Only one axis is kept: with both enabled, vertical is dropped, and with neither,
        // horizontal is turned on. isHorizontal becomes false only when vertical alone was set.
        if (horizontal)
        {
            if (vertical)
            {
                vertical = false;
            }
        }
        else if (vertical)
        {
            isHorizontal = false;
        }
        else
        {
            horizontal = true;
        }
        if (isHorizontal)
        {
            needFToL = needFirstToLastH;
            needLToF = needLastToFirstH;
            FirstToLast = FirstToLastH;
            LastToFirst = LastToFirstH;
            GetNextBounds = GetNextBoundsH;
            GetRealIndex = GetRealIndexH;
            CheckBounds = CheckBoundsH;
        }
        else
        {
            needFToL = needFirstToLastV;
            needLToF = needLastToFirstV;
            FirstToLast = FirstToLastV;
            LastToFirst = LastToFirstV;
            GetNextBounds = GetNextBoundsV;
            GetRealIndex = GetRealIndexV;
            CheckBounds = CheckBoundsV;
        }
        LayoutGroup layoutGroup = content.GetComponent<LayoutGroup>();
        // 添加布局组件
        if (layoutGroup == null)
        {
            // A new group leaves child sizes alone, so each view keeps the template's size.
            HorizontalOrVerticalLayoutGroup newLayoutGroup;
            if (isHorizontal)
            {
                layoutGroup = newLayoutGroup = content.gameObject.AddComponent<HorizontalLayoutGroup>();
            }
            else
            {
                layoutGroup = newLayoutGroup = content.gameObject.AddComponent<VerticalLayoutGroup>();
            }
            newLayoutGroup.childControlWidth = newLayoutGroup.childControlHeight = false;
            newLayoutGroup.childForceExpandWidth = newLayoutGroup.childForceExpandHeight = false;
        }
        // 根据布局组件类型设置相关内容
        if (layoutGroup is GridLayoutGroup)
        {
            // A grid is forced into one row, so its cell width and spacing.x become the pitch.
            // interval is the start-to-start distance, so width 100 and interval 120 give a cell
            // of 100 and spacing 20. The cell is changed only when its width is not yet positive.
            GridLayoutGroup gridLayoutGroup = layoutGroup as GridLayoutGroup;
            gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedRowCount;
            gridLayoutGroup.constraintCount = 1;
            if (gridLayoutGroup.cellSize.x <= 0 && interval >= ContentItem.sizeDelta.x)
            {
                gridLayoutGroup.cellSize = new Vector2(ContentItem.sizeDelta.x, ContentItem.sizeDelta.y);
                gridLayoutGroup.spacing = new Vector2(interval - ContentItem.sizeDelta.x, 0);
            }
            contentSize = gridLayoutGroup.cellSize.x;
            spacing = gridLayoutGroup.spacing.x;
        }
        else if (layoutGroup is HorizontalLayoutGroup)
        {
            HorizontalLayoutGroup horizontalLayoutGroup = layoutGroup as HorizontalLayoutGroup;
            // An interval smaller than the item length leaves the group's own spacing unchanged.
            if (interval >= ContentItem.sizeDelta.x)
            {
                horizontalLayoutGroup.spacing = interval - ContentItem.sizeDelta.x;
            }
            contentSize = ContentItem.sizeDelta.x;
            spacing = horizontalLayoutGroup.spacing;
        }
        else if (layoutGroup is VerticalLayoutGroup)
        {
            VerticalLayoutGroup verticalLayoutGroup = layoutGroup as VerticalLayoutGroup;
            if (interval >= ContentItem.sizeDelta.y)
            {
                verticalLayoutGroup.spacing = interval - ContentItem.sizeDelta.y;
            }
            contentSize = ContentItem.sizeDelta.y;
            spacing = verticalLayoutGroup.spacing;
        }
        if (padding != null)
        {
            layoutGroup.padding = padding;
        }
        gridOffset = layoutGroup.padding;
        // Counts the views needed to cover the viewport, plus one for a partly visible edge. For
        // example, a viewport of 500 with entries of 100 and spacing 20 gives ceil(480 / 120) + 1
        // = 5.
        int initCount = Mathf.CeilToInt(((isHorizontal ? viewport.rect.width : viewport.rect.height) - spacing) / (contentSize + spacing)) + 1;
        // Every existing child joins the pool, even past initCount. Copies only fill the
        // remainder.
        for (int index = 0; index < content.childCount; ++index)
        {
            contentItems.Add(content.GetChild(index).GetComponent<RectTransform>());
        }
        for (int index = content.childCount; index < initCount; index++)
        {
            contentItems.Add(Instantiate(ContentItem, content));
        }
        // A top-left pivot puts content's origin at its first entry, so x grows and y falls along
        // the list. The index math below depends on this.
        content.pivot = new Vector2(0, 1);
        SetCount(itemCount);
        // 初始化时可能返回空行数据 这里重新获取一次
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(FirstRefresh());
        }
        // The flag is set after SetCount, so that first call still places the first and last
        // views.
        initialized = true;
    }

    /// <summary>
    /// 设置数量
    /// </summary>
    /// <param name="itemCount">数量</param>
    private void SetCount(int itemCount)
    {
        contentsCount = itemCount;
        // Pool slots at or beyond the count are hidden, so fewer entries than views leaves the
        // extra views inactive.
        for (int index = 0; index < contentItems.Count; index++)
        {
            contentItems[index].gameObject.SetActive(index < itemCount);
        }
        // Total length of the entries plus padding, without trailing spacing. For example, 10
        // entries of 100 with spacing 20 and no padding give 1180. Zero entries give padding - spacing.
        float allContentSize = (contentSize + spacing) * itemCount - spacing
            + (isHorizontal ? gridOffset.left + gridOffset.right : gridOffset.top + gridOffset.bottom);
        // 设置Content尺寸 这里的赋值操作影响Bounds.size 因此需要在计算Bounds.size前执行
        content.sizeDelta = isHorizontal
            ? new Vector2(allContentSize - (content.rect.width - content.sizeDelta.x), content.sizeDelta.y)
            : new Vector2(content.sizeDelta.x, allContentSize - (content.rect.height - content.sizeDelta.y));
        // A later count change moves no view, so first and last stay where scrolling left them.
        if (initialized)
        {
            return;
        }
        // On the first call only, the ring starts at slot 0 and ends at the final child of
        // content, which after Init is the last pool entry.
        firstContentIndex = 0;
        lastContentIndex = content.childCount - 1;
        firstContent = contentItems[firstContentIndex];
        lastContent = contentItems[lastContentIndex];
    }

    /// <summary>
    /// 刷新显示数据
    /// </summary>
    protected void SetPage()
    {
        // Rebuilds the visible window from the horizontal offset alone, placing each slot directly
        // instead of recycling one view at a time.
        if (contentItems.Count == 0)
        {
            return;
        }
        Bounds contentBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(viewport, content);
        // Finds the entry at the viewport's left edge. With content min.x at -250, no padding and
        // pitch 120, (-249.5) / -120 = 2.08 gives entry 2. The 0.5 absorbs float error at exact
        // boundaries.
        int startIndex = Mathf.FloorToInt((contentBounds.min.x + gridOffset.left + 0.5f) / -(contentSize + spacing));
        if (startIndex < 0)
        {
            startIndex = 0;
        }
        for (int realIndex = startIndex, endIndex = startIndex + contentItems.Count; realIndex < endIndex; ++realIndex)
        {
            // Entry realIndex goes to slot realIndex mod pool size, which keeps the ring order
            // that FirstToLast and LastToFirst expect.
            int index = realIndex % contentItems.Count;
            Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(contentItems[index]);
            // Center x in content space is the slot offset plus half the view's width plus left
            // padding.
            float x = realIndex * (contentSize + spacing) + bounds.extents.x + gridOffset.left;
            // Only views that actually move are rebound.
            if (contentItems[index].localPosition.x != x)
            {
                Vector2 anchoredPosition = contentItems[index].localPosition;
                anchoredPosition.x = x;
                contentItems[index].localPosition = anchoredPosition;
                SetContent?.Invoke(contentItems[index], index, realIndex);
            }
        }
        firstContentIndex = startIndex % contentItems.Count;
        firstContent = contentItems[firstContentIndex];
        lastContentIndex = (startIndex + contentItems.Count - 1) % contentItems.Count;
        lastContent = contentItems[lastContentIndex];
    }


    protected override void Start()
    {
        StartCoroutine(FirstRefresh());
    }

    private IEnumerator FirstRefresh()
    {
        // Defers Refresh to a later frame instead of running it inside the caller's frame.
        yield return null;
        Refresh();
    }

    private int GetRealIndexH(RectTransform rectTrans)
    {
        var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(content, rectTrans);
        // Gets the entry index from the view's left edge in content space. With pitch 120 and left
        // padding 10, a view at min.x 250 gives floor(240.5 / 120) = 2.
        return Mathf.FloorToInt((bounds.min.x - gridOffset.left + 0.5f) / (contentSize + spacing));
    }

    private int GetRealIndexV(RectTransform rectTrans)
    {
        var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(content, rectTrans);
        // Vertical entries sit below the origin, so max.y is negative. Dividing by the negative
        // pitch and rounding up gives the index: with top padding 10 and pitch 120, max.y -250
        // gives ceil(-239.5 / -120) = 2.
        return Mathf.CeilToInt((bounds.max.y + gridOffset.top + 0.5f) / -(contentSize + spacing));
    }

    /// <summary>
    /// 重新刷新显示内容
    /// </summary>
    public virtual void Refresh()
    {
        // Each view's position decides its entry. Views outside 0 to contentsCount - 1 are not
        // rebound.
        if (SetContent != null)
        {
            for (int index = 0; index < contentItems.Count; index++)
            {
                int realIndex = GetRealIndex(contentItems[index]);
                if (realIndex >= 0 && realIndex < contentsCount)
                {
                    SetContent(contentItems[index], index, realIndex);
                }
            }
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        onValueChanged.AddListener(OnValueChanged);
    }

    protected override void OnDisable()
    {
        // Removing the listener here pairs with OnEnable, so repeated enables never register it
        // twice.
        onValueChanged.RemoveListener(OnValueChanged);
        base.OnDisable();
    }

    private Bounds firstBounds
    {
        get
        {
            return RectTransformUtility.CalculateRelativeRectTransformBounds(viewport, firstContent);
        }
    }

    protected bool needFirstToLast
    {
        get
        {
            return needFToL();
        }
    }

    private bool needFirstToLastH()
    {
        // Recycles forward only when the first view's far edge is past the viewport's origin and
        // the slot after the last view still lies inside content. The second test stops the ring
        // at the end of the list.
        if (firstBounds.max.x < 0)
        {
            return GetNextBounds(lastContent, contentSize + spacing).max.x <= content.rect.width;
        }
        return false;
    }

    private bool needFirstToLastV()
    {
        // The vertical check works the same way. Content y runs negative downward, so the next
        // slot's bottom is negated before it is compared with the content height.
        if (firstBounds.min.y > 0)
        {
            return -GetNextBounds(lastContent, contentSize + spacing).min.y <= content.rect.height;
        }
        return false;
    }

    protected void FirstToLastH()
    {
        // The target position is read from the current last view before the references are
        // reassigned.
        Vector2 anchoredP = lastContent.localPosition;
        anchoredP.x += contentSize + spacing;
        lastContent = firstContent;
        lastContentIndex = firstContentIndex;
        lastContent.localPosition = anchoredP;
        int realIndex = GetRealIndex(lastContent);
        if (realIndex >= 0 && realIndex < contentsCount && SetContent != null)
        {
            SetContent(lastContent, lastContentIndex, realIndex);
        }
        // The next slot in the ring becomes first.
        firstContentIndex = (firstContentIndex + 1) % contentItems.Count;
        firstContent = contentItems[firstContentIndex];
    }

    protected void FirstToLastV()
    {
        Vector2 anchoredP = lastContent.localPosition;
        anchoredP.y -= contentSize + spacing;
        lastContent = firstContent;
        lastContentIndex = firstContentIndex;
        lastContent.localPosition = anchoredP;
        int realIndex = GetRealIndex(lastContent);
        if (realIndex >= 0 && realIndex < contentsCount && SetContent != null)
        {
            SetContent(lastContent, lastContentIndex, realIndex);
        }
        firstContentIndex = (firstContentIndex + 1) % contentItems.Count;
        firstContent = contentItems[firstContentIndex];
    }

    private Bounds GetNextBoundsH(RectTransform content, float moveDistance)
    {
        // Returns the bounds in content space, shifted by moveDistance along x. The parameter
        // hides the field, hence this.content.
        var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(this.content, content);
        var center = bounds.center;
        center.x += moveDistance;
        bounds.center = center;
        return bounds;
    }

    private Bounds GetNextBoundsV(RectTransform content, float moveDistance)
    {
        var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(this.content, content);
        var center = bounds.center;
        // Positive distances move down, matching entries that run toward negative y.
        center.y -= moveDistance;
        bounds.center = center;
        return bounds;
    }

    private Bounds lastBounds
    {
        get
        {
            return RectTransformUtility.CalculateRelativeRectTransformBounds(viewport, lastContent);
        }
    }

    protected bool needLastToFirst
    {
        get
        {
            return needLToF();
        }
    }

    private bool needLastToFirstH()
    {
        // Recycles backward when the last view's near edge is beyond the viewport width and the
        // slot before the first view still starts at or after content's left edge.
        if (lastBounds.min.x > viewport.rect.width)
        {
            return GetNextBounds(firstContent, -(contentSize + spacing)).min.x >= 0;
        }
        return false;
    }

    private bool needLastToFirstV()
    {
        if (-lastBounds.max.y > viewport.rect.height)
        {
            // The slot above the first view must not rise past content's top, which is y = 0.
            return GetNextBounds(firstContent, -(contentSize + spacing)).max.y <= 0;
        }
        return false;
    }

    protected void LastToFirstH()
    {
        // The target position is read from the current first view before it is replaced.
        Vector2 anchoredP = firstContent.localPosition;
        anchoredP.x -= contentSize + spacing;
        firstContent = lastContent;
        firstContentIndex = lastContentIndex;
        firstContent.localPosition = anchoredP;
        int realIndex = GetRealIndex(firstContent);
        if (realIndex >= 0 && realIndex < contentsCount && SetContent != null)
        {
            SetContent(firstContent, firstContentIndex, realIndex);
        }
        // Adding the pool size before the modulo keeps the index non-negative: with 5 views, slot
        // 0 steps back to 4.
        lastContentIndex = (lastContentIndex + contentItems.Count - 1) % contentItems.Count;
        lastContent = contentItems[lastContentIndex];
    }

    protected void LastToFirstV()
    {
        Vector2 anchoredP = firstContent.localPosition;
        anchoredP.y += contentSize + spacing;
        firstContent = lastContent;
        firstContentIndex = lastContentIndex;
        firstContent.localPosition = anchoredP;
        int realIndex = GetRealIndex(firstContent);
        if (realIndex >= 0 && realIndex < contentsCount && SetContent != null)
        {
            SetContent(firstContent, firstContentIndex, realIndex);
        }
        lastContentIndex = (lastContentIndex + contentItems.Count - 1) % contentItems.Count;
        lastContent = contentItems[lastContentIndex];
    }

    private void OnValueChanged(Vector2 value)
    {
        if (!initialized)
        {
            return;
        }
        // The drag direction comes from the ScrollRect velocity. Views are recycled until the
        // viewport is covered again, so fast scrolls leave no gaps.
        CheckBounds(velocity);
    }

    public override void OnScroll(PointerEventData data)
    {
        base.OnScroll(data);
        if (!initialized)
        {
            return;
        }
        // The negated wheel delta on the active axis serves only as a direction sign for
        // CheckBounds.
        CheckBounds(isHorizontal ? new Vector2(-data.scrollDelta.y, 0) : new Vector2(0, -data.scrollDelta.y));
    }

    private void CheckBoundsH(Vector2 velocity)
    {
        // Negative x velocity means content moves left, toward later entries. Each pass recycles
        // one view, and the loop ends once needFirstToLast turns false.
        while (velocity.x < 0 && needFirstToLast)
        {
            FirstToLast();
        }
        while (velocity.x > 0 && needLastToFirst)
        {
            LastToFirst();
        }
    }

    private void CheckBoundsV(Vector2 velocity)
    {
        // In vertical mode, positive y velocity moves content up, toward later entries.
        while (velocity.y > 0 && needFirstToLast)
        {
            FirstToLast();
        }
        while (velocity.y < 0 && needLastToFirst)
        {
            LastToFirst();
        }
    }
}
