/*
 * Serves as the base for a scroll view that shows a long list through a small pool of recycled
 * item objects. Init runs once, in this order: it picks the item template, turns off automatic
 * layout on the content, and stores the bind callbacks. It then lets the subclass set
 * defaultItemSize, clones the template until the pool covers the viewport, sets ItemCount and
 * places the items. Subclasses do the positioning and re-run it from OnValueChanged, which is
 * hooked up only while the component is enabled.
 */
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalScrollRect : ScrollRect
    {
        /// <summary>
        /// Template item; when unassigned, the first child of content is used.
        /// </summary>
        public RectTransform ContentItem;
        
        /// <summary>
        /// Called with an item object, the data index it now shows and its child index, so it can
        /// fill in the item.
        /// </summary>
        protected System.Action<RectTransform, int, int> SetContent;
        protected System.Action<RectTransform, int, int> SetSize;
        
        public RectOffset Padding;
        public float Spacing;
        
        protected int itemCount;
        protected float defaultItemSize;
        
        /// <summary>
        /// Data indices whose size differs from defaultItemSize, mapped to that size.
        /// </summary>
        protected System.Collections.Generic.Dictionary<int, float> changeItemSizes = new System.Collections.Generic.Dictionary<int, float>();

        protected abstract void Init();
        protected abstract void InitAdjustItemPos();
        protected abstract void AdjustItemPos();

        public abstract void Refresh();
        public abstract void ChangeItemSize(int index, bool toOrigin = true);

        public abstract float GetItemSize(RectTransform trans);
        
        public abstract float Page { get; set; }
        
        protected override void OnEnable()
        {
            base.OnEnable();
            onValueChanged.AddListener(OnValueChanged);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            onValueChanged.RemoveListener(OnValueChanged);
        }
        
        protected abstract void OnValueChanged(Vector2 vec);

        private bool initialized = false;
        /// <summary>
        /// The base setter discards the value; only a subclass override stores it.
        /// </summary>
        public virtual int ItemCount
        {
            get
            {
                return itemCount;
            }
            set
            {
                
            }
        }
        
        public void Init(int itemCount, System.Action<RectTransform, int, int> setContent, System.Action<RectTransform, int, int> setSize = null)
        {
            if (initialized)
            {
                return;
            }
            
            initialized = true;
            var layoutGroup = content.GetComponent<LayoutGroup>();
            
            if (ContentItem == null)
            {
                ContentItem = content.childCount > 0 ? content.GetChild(0).GetComponent<RectTransform>() : null;
            }

            if (ContentItem == null)
            {
                Debug.LogError("Not exist content item child object or prefab");
                return;
            }

            if (layoutGroup is GridLayoutGroup || layoutGroup is HorizontalOrVerticalLayoutGroup)
            {
                // A layout group would override positions set by hand, so it is disabled.
                layoutGroup.enabled = false;
            }

            SetContent = setContent;
            SetSize = setSize;
            
            // Must run before the pool size is computed, because it sets defaultItemSize.
            Init();
            
            float viewSize = this is HorizontalScrollRect ? viewRect.rect.width : viewRect.rect.height;
            // Pool size is the number of items needed to span the viewport, plus one or two spare.
            // With a view of 500, items of 100 and spacing 10: ceil(400 / 110) = 4, the span 100 +
            // 110 × 4 = 540 is below 600, so 2 are added for 6 objects.
            int itemCount2 = Mathf.CeilToInt((viewSize - defaultItemSize) / (Spacing + defaultItemSize));

            float headSizeAddedTotalitemSize = defaultItemSize + (Spacing + defaultItemSize) * itemCount2;
            itemCount2 += headSizeAddedTotalitemSize >= viewSize + defaultItemSize ? 1 : 2;
            
            // Existing children count toward the pool, so only the shortfall is cloned.
            for (int i = content.childCount; i < itemCount2; ++i)
            {
                Instantiate(ContentItem, content);
            }
            
            ItemCount = itemCount;

            InitAdjustItemPos();
            AdjustItemPos();
        }
    }
}
