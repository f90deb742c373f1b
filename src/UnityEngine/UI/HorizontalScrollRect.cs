/*
 * Lays out a horizontal recycled list in which items sit left to right at a pitch of
 * defaultItemSize plus Spacing. Only a window of them, starting at the current Page, is bound to
 * the pooled children. Data index i always uses child i modulo the pool size. As the window
 * slides, children leaving one end move to the other and are rebound through SetContent. Items
 * registered in changeItemSizes are measured through SetSize, and their extra width shifts
 * everything after them, both in placement and when the scroll offset is turned into a page.
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class HorizontalScrollRect : HorizontalOrVerticalScrollRect
    {
        protected override void Init()
        {
            // Every item is taken to share the template's width unless it is listed in
            // changeItemSizes.
            defaultItemSize = ContentItem.sizeDelta.x;
        }

        public override int ItemCount
        {
            get
            {
                return base.ItemCount;
            }
            set
            {
                if (itemCount != value)
                {
                    itemCount = value;
                    // Width covers the padding, the first item and (item + spacing) for each
                    // further item. For example, 3 items of 100 with spacing 10 and padding 5 on
                    // each side give 330. When anchors stretch the content, sizeDelta differs from
                    // the drawn width, and that difference is subtracted so the drawn width comes
                    // out at this value.
                    content.sizeDelta = new Vector2(itemCount == 0 ? 0 : Padding.left + defaultItemSize + (defaultItemSize + Spacing) * (itemCount - 1) + Padding.right - 
                        (content.rect.width == content.sizeDelta.x ? 0 : content.rect.width - content.sizeDelta.x), content.sizeDelta.y);
                }
                // Runs even when the count is unchanged, so assigning the same value rebinds all
                // visible items.
                Refresh();
            }
        }
        
        protected override void InitAdjustItemPos()
        {
            for (int i = 0; i < content.childCount; ++i)
            {
                RectTransform trans = content.GetChild(i).GetComponent<RectTransform>();
                trans.anchorMax = trans.anchorMin = new Vector2(0, 1);
                Vector2 pos = trans.localPosition;
                // With anchors at the content's top-left, each item's top edge lands Padding.top
                // below the top; height 80 with pivot 0.5 gives y = -(top + 40).
                pos.y = -(Padding.top + trans.rect.height * (1 - trans.pivot.y));
                trans.localPosition = pos;
            }
        }

        protected override void AdjustItemPos()
        {
            int index = (int)Page;
            // The window starts at the whole page index, pulled back so it does not run past the
            // last item and not below zero. For example, 20 items, 6 children and page 17.3 give
            // 14.
            if (index > itemCount - content.childCount)
            {
                index = itemCount - content.childCount;
            }
            if (index < 0)
            {
                index = 0;
            }
            
            for (int i = index ; i < content.childCount + index; ++i)
            {
                // Children are reused cyclically: with 6 children, data index 8 lands on child 2.
                int idx = i % content.childCount;
                RectTransform trans = content.GetChild(idx).GetComponent<RectTransform>();
                if (i < itemCount)
                {
                    // Measures a resized item before its position is computed, so its own width is
                    // already known.
                    CheckItemSize(trans, i, idx);
                }
                Vector2 pos = trans.localPosition;
                // x = left padding + pitch × i + the extra width of every resized item before i +
                // this item's width times its pivot.
                pos.x = Padding.left + (defaultItemSize + Spacing) * i + changeItemSizes.Sum(size => size.Key < i ? size.Value - defaultItemSize : 0) 
                    + (changeItemSizes.ContainsKey(i) ? changeItemSizes[i] : defaultItemSize) * trans.pivot.x;
                // Only a child whose position changes is rebound or hidden, so items already in
                // place keep their content; children past the last item are hidden.
                if (trans.localPosition.x != pos.x)
                {
                    if (i < itemCount)
                    {
                        trans.gameObject.SetActive(true);
                        SetContent(trans, i, idx);
                    }
                    else
                    {
                        trans.gameObject.SetActive(false);
                    }
                    trans.localPosition = pos;
                }
            }
        }

        /// <summary>
        /// Rebinds the same window as AdjustItemPos without moving anything.
        /// </summary>
        public override void Refresh()
        {
            int index = (int)Page;
            
            if (index > itemCount - content.childCount)
            {
                index = itemCount - content.childCount;
            }
            
            if (index < 0)
            {
                index = 0;
            }
            
            for (int i = index ; i < content.childCount + index; ++i)
            {
                int idx = i % content.childCount;
                RectTransform trans = content.GetChild(idx).GetComponent<RectTransform>();
                if (i < itemCount)
                {
                    trans.gameObject.SetActive(true);
                    SetContent(trans, i, idx);
                }
                else
                {
                    trans.gameObject.SetActive(false);
                }
            }
        }

        void CheckItemSize(RectTransform trans, int realIndex, int objIndex)
        {
            // Only resized items reach SetSize, so it must have been supplied before
            // ChangeItemSize marks any index. A stored -1 means not yet measured and is replaced
            // by the width the item now has.
            if (changeItemSizes.ContainsKey(realIndex))
            {
                SetSize(trans, realIndex, objIndex);
                if (changeItemSizes[realIndex] < 0)
                {
                    changeItemSizes[realIndex] = GetItemSize(trans);
                }
            }
        }

        public override float GetItemSize(RectTransform trans)
        {
            return trans.sizeDelta.x;
        }

        public override void ChangeItemSize(int index, bool toOrigin = true)
        {
            // true drops the custom size; false registers the index with -1 so its width is
            // measured on the next pass, and existing entries are left as they are.
            if (toOrigin)
            {
                if (changeItemSizes.ContainsKey(index))
                {
                    changeItemSizes.Remove(index);
                }
            }
            else
            {
                if (!changeItemSizes.ContainsKey(index))
                {
                    changeItemSizes[index] = -1;
                }
            }

            AdjustItemPos();
        }

        public override float Page
        {
            get
            {
                // How far the content has scrolled past the left padding.
                float headSize = -content.localPosition.x - Padding.left;
                if (headSize <= 0)
                {
                    return 0;
                }

                float itemSize = defaultItemSize + Spacing;

                // A first estimate of the page decides which resized items lie before it, and
                // their extra width is removed before the page is recomputed. With padding 5, item
                // 100, spacing 10 and content at x = -335, headSize is 330 and the page is 3.
                float page = headSize / itemSize;
                headSize -= changeItemSizes.Sum(size => size.Key < page ? size.Value - defaultItemSize : 0);
                page = headSize / itemSize;

                if (page >= itemCount - 1)
                {
                    return itemCount - 1;
                }

                return page;
            }
            set
            {
                Vector2 pos = content.localPosition;
                // Inverse of the getter: negative pages go to 0, and otherwise the offset includes
                // resized items before the page. Unless movement is Unrestricted, the content is
                // then held so it cannot scroll past its right end.
                pos.x = value < 0 ? 0 : -(value * (defaultItemSize + Spacing) + Padding.left + changeItemSizes.Sum(size => size.Key < value ? size.Value - defaultItemSize : 0));
                if (movementType != MovementType.Unrestricted)
                {
                    if (-pos.x > content.rect.width - viewport.rect.width)
                    {
                        pos.x = -(content.rect.width - viewport.rect.width);
                    }
                }
                content.localPosition = pos;
                AdjustItemPos();
            }
        }
        

        protected override void OnValueChanged(Vector2 vec)
        {
            // Every scroll step re-runs placement so children follow the visible window.
            AdjustItemPos();
        }
    }
}
