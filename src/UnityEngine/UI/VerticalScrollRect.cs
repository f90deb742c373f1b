/*
 * Implements a vertical list that reuses a fixed set of child objects under content to show
 * itemCount data items. Child i % childCount displays item i. Each item's position comes from
 * Padding, Spacing and defaultItemSize, plus per-index heights stored in changeItemSizes. Page
 * turns the content's scroll offset into a fractional item index, and AdjustItemPos uses that
 * index to move children and refill them through SetContent. Scrolling, setting Page and
 * ChangeItemSize all re-run that layout. Init must run first, because every height depends on
 * defaultItemSize.
 */
using System.Linq;
using UnityEngine.Events;
namespace UnityEngine.UI
{
	/// <summary>
	/// 垂直滚动面板
	/// </summary>
	public class VerticalScrollRect : HorizontalOrVerticalScrollRect
	{
		protected override void Init()
		{
			// Every item without an entry in changeItemSizes uses the template's height.
			defaultItemSize = ContentItem.sizeDelta.y;
		}
		/// <summary>
		/// 总共有多少条目
		/// </summary>
		public override int ItemCount
		{
			get { return base.ItemCount; }
			set
			{
				if (itemCount != value)
				{
					itemCount = value;
					// Content height is the top padding, plus n items with n-1 gaps between them,
					// plus the bottom padding. With top 10, bottom 10, size 100, spacing 5 and 4
					// items, that is 10+100+105*3+10=435. The last term offsets any difference
					// between rect height and sizeDelta.y. Refresh runs even when the count is
					// unchanged.
					content.sizeDelta = new Vector2(content.sizeDelta.x, itemCount == 0 ? 0 : Padding.top + defaultItemSize + (defaultItemSize + Spacing) * (itemCount - 1) + Padding.bottom - (content.rect.height == content.sizeDelta.y ? 0 : content.rect.height - content.sizeDelta.y));
				}
				Refresh();
			}
		}
		protected override void InitAdjustItemPos()
		{
			for (int i = 0; i < content.childCount; i++)
			{
				RectTransform trans = content.GetChild(i).GetComponent<RectTransform>();
				// Pins each child to the top-left, then places it so its left edge sits at
				// Padding.left whatever its pivot.
				trans.anchorMax = trans.anchorMin = new Vector2(0, 1);
				Vector2 vec = trans.localPosition;
				vec.x = Padding.left + trans.rect.width * trans.pivot.x;
				trans.localPosition = vec;
			}
		}
		/// <summary>
		/// 调整显示的物件 保证所有物件在其应该在的位置上
		/// </summary>
		protected override void AdjustItemPos()
		{
			//确定应该显示的起始序号
			int startIndex = (int)Page;
			// Keeps the window of childCount items inside the data. With 10 items, 4 children and
			// Page 8.5, start becomes 6. Fewer items than children would go negative, which the
			// next check turns into 0.
			if (startIndex > itemCount - content.childCount)
			{
				startIndex = itemCount - content.childCount;
			}
			if (startIndex < 0)
			{
				startIndex = 0;
			}
			//确保显示的物件位置正确
			for (int i = startIndex; i < content.childCount + startIndex; i++)
			{
				int n = i % content.childCount;
				RectTransform trans = content.GetChild(n).GetComponent<RectTransform>();
				if (i < itemCount)
				{
					CheckItemSize(trans, i, n);
				}
				Vector2 vec = trans.localPosition;
				// Takes the item's top as top padding plus i slots plus the extra height of
				// resized items before i, then shifts by the item's own height times (pivot.y-1).
				// With top 10, size 100, spacing 5, i=2 and pivot 0.5: -10-210-50=-270.
				vec.y = -Padding.top - (defaultItemSize + Spacing) * i - changeItemSizes.Sum(size => { return size.Key < i ? size.Value - defaultItemSize : 0; }) + (changeItemSizes.ContainsKey(i) ? changeItemSizes[i] : defaultItemSize) * (trans.pivot.y - 1f);
				// Fills or hides a child only when its position changes, that is, when it now
				// shows a different item.
				if (trans.localPosition.y != vec.y)
				{
					if (i < itemCount)
					{
						trans.gameObject.SetActive(true);
						SetContent.Invoke(trans, i, n);
					}
					else
					{
						trans.gameObject.SetActive(false);
					}
					trans.localPosition = vec;
				}
			}
		}
		/// <summary>
		/// 强制刷新所有显示的物件
		/// </summary>
		public override void Refresh()
		{
			// Uses the same window as AdjustItemPos, but refills every child without moving any.
			int startIndex = (int)Page;
			if (startIndex > itemCount - content.childCount)
			{
				startIndex = itemCount - content.childCount;
			}
			if (startIndex < 0)
			{
				startIndex = 0;
			}
			for (int i = startIndex; i < content.childCount + startIndex; i++)
			{
				int n = i % content.childCount;
				RectTransform trans = content.GetChild(n).GetComponent<RectTransform>();
				if (i < itemCount)
				{
					trans.gameObject.SetActive(true);
					SetContent.Invoke(trans, i, n);
				}
				else
				{
					trans.gameObject.SetActive(false);
				}
			}
		}
		private void CheckItemSize(RectTransform trans, int realIndex, int objIndex)
		{
			if (changeItemSizes.ContainsKey(realIndex))
			{
				SetSize.Invoke(trans, realIndex, objIndex);
				// -1 marks a height not yet measured. The height is read once, after SetSize has
				// resized the child.
				if (changeItemSizes[realIndex] < 0)
				{
					changeItemSizes[realIndex] = GetItemSize(trans);
				}
			}
		}
		/// <summary>
		/// 获取单个条目的大小
		/// </summary>
		public override float GetItemSize(RectTransform trans)
		{
			return trans.sizeDelta.y;
		}
		/// <summary>
		/// 动态调整某一个条目的大小
		/// </summary>
		public override void ChangeItemSize(int index, bool toOrigin = true)
		{
			// Passing false keeps an existing measured height, because -1 is added only when no
			// entry exists.
			if (toOrigin)
			{
				if (changeItemSizes.ContainsKey(index))
					changeItemSizes.Remove(index);
			}
			else if (!changeItemSizes.ContainsKey(index))
			{
				changeItemSizes[index] = -1;
			}
			AdjustItemPos();
		}
		/// <summary>
		/// 当前展示第几页（可拖到中间值）
		/// </summary>
		public override float Page
		{
			get
			{
				// Estimates the page, subtracts the extra height of resized items before it, then
				// divides again. The result is capped at itemCount-1. With top 10, size 100,
				// spacing 5 and y 220, page is 210/105=2.
				float value = content.localPosition.y - Padding.top;
				if (value <= 0)
				{
					return 0;
				}
				else
				{
					float itemSize = defaultItemSize + Spacing;
					float page = value / itemSize;
					value -= changeItemSizes.Sum(size => { return size.Key < page ? size.Value - defaultItemSize : 0; });
					page = value / itemSize;
					if (page >= itemCount - 1)
					{
						return itemCount - 1;
					}
					return page;
				}
			}
			set
			{
				Vector2 vec = content.localPosition;
				// Does the reverse of the getter. Unless movement is Unrestricted, the offset is
				// capped so the viewport cannot move past the content's end.
				vec.y = value < 0 ? 0 : value * (defaultItemSize + Spacing) + Padding.top
					+ changeItemSizes.Sum(size =>
					{
						return size.Key < value ? size.Value - defaultItemSize : 0;
					});
				if (movementType != MovementType.Unrestricted)
				{
					if (vec.y > content.rect.height - viewport.rect.height)
					{
						vec.y = content.rect.height - viewport.rect.height;
					}
				}
				content.localPosition = vec;
				AdjustItemPos();
			}
		}
		protected override void OnValueChanged(Vector2 vec)
		{
			AdjustItemPos();
		}
	}
}
