/*
 * Tracks a vertical list of word buttons in a static list shared by all instances, stored as pairs
 * of a scroll button and a menu item. nextPosition hands out row positions 35 units apart. clear
 * releases every button and resets the position counter, and drawSprite draws the buttons.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WordListMenu
{
		/// <summary>
		/// Even indexes hold a scroll button and odd indexes hold its WordListMenuItemObject, so a
		/// count of 6 means three items.
		/// </summary>
		public static List<JButtonObject> ListViewButtons = new List<JButtonObject> ();

		private static Vector4 SCROLL_EVENT_AREA = new Vector4 (398, 180, 880, 580);

		public Vector4 getListViewArea ()
		{
				return SCROLL_EVENT_AREA;
		}
		
		private object lockObject = new object ();

		private const float SPEED_MINIMUM = 40;
		private const string MOVE_EFFECT_NAME = "move";

		private static int ygap;				
		private static int xstart;
		private static int ystart;
		private static int SCREENX;
		public static bool USE_BUTTON_FUNCTIONS = true;

		private string title;
		
		public WordListMenu ()
		{
				// These static fields are reset by every new instance.
				SCREENX = (int)(Singleton<JContext>.Instance.width ());
				xstart = 540;
				ygap = 35;
				ystart = 210;
		}

		public void setTitle(String title)
		{
				this.title = title;
		}

		public String getTitle()
		{
				return this.title;
		}

		public void add (WordListMenuItemObject obj, Vector2 point)
		{
				lock (lockObject) {

						// 객체가 비어있으면 오류
						if(obj == null) {
							throw new ArgumentException("MenuItemObject is null.");
						}
				}
		}
		
		public void clear ()
		{
				nextPos = 0;

				// 뒤에서 부터 버튼을 해제
				if (getMenuSize() > 0) {
					lock (ListViewButtons) {
						for (int i = ListViewButtons.Count - 1; i >=0 ; i--) {
							JButtonObject buttonObject = ListViewButtons [i];
							if (buttonObject != null) {
								buttonObject.release ();
							}
						}
					}
				}

				ListViewButtons.Clear ();
		}

		public int getMenuSize()
		{
				// Integer division, so an unpaired last button is not counted.
				return ListViewButtons.Count / 2;
		}

		public WordListMenuItemObject getMenu(int idx)
		{
				if(idx >= getMenuSize() || idx < 0)
				{
					return null;
				}
		
				// Item idx sits at index idx*2+1: getMenu(1) reads index 3, while getScroll(1)
				// reads index 2.
				return (WordListMenuItemObject)ListViewButtons[idx * 2 + 1];
		}
		
		public JButtonObject getScroll(int idx)
		{
				if(idx >= getMenuSize() || idx < 0)
				{
					return null;
				}
		
				return ListViewButtons[idx * 2 + 0];
		}

		private int nextPos = 0;

		/// <summary>
		/// Each call advances one row: the third call after clear returns (540, 280).
		/// </summary>
		public Vector2 nextPosition ()
		{
				return getPosition(nextPos++);
		}

		private Vector2 getPosition (int idx)
		{
				int fix_x_value = 0;
				return new Vector2 (xstart + fix_x_value, ystart + (ygap * idx));
		}
		
		public void drawSprite ()
		{		
				if (getMenuSize() > 0) {
					lock (ListViewButtons) {
						for (int i = ListViewButtons.Count - 1; i >=0 ; i--) {
							JButtonObject buttonObject = ListViewButtons [i];
							if (buttonObject != null) {
								buttonObject.drawSprite ();
							}
						}
					}
				}
		}

		public bool isMoving ()
		{
				// Only the first button's move effect is checked.
				return ListViewButtons.Count > 0 && ListViewButtons [0].hasEffect (MOVE_EFFECT_NAME);
		}

		public void processEvents ()
		{

		}
}
