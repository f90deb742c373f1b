/*
 * Keeps the list-menu buttons in a static list shared by every ListMenu, and handles button
 * presses. processEvents finds the pressed object in that list, parses its MenuItem and branches
 * on the menu type. Each branch plays sound 1, routes through ScreenMain and sends a tracking
 * event that uses this menu's title. Init sets the layout values that getPosition reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ListMenu : MonoBehaviour, Pagable {

	public static List<MonoBehaviour> ListViewButtons = new List<MonoBehaviour>();
	private static Rect SCROLL_EVENT_AREA=new Rect(340, 135, 830, 565);
	public Transform list;
	public static bool USE_BUTTON_FUNCTIONS = true;

	/// <summary>
	/// These are static and stay 0 until Init runs.
	/// </summary>
	private static int ygap, xstart, ystart;
	private static int SCREENX;

	private const float SPEED_MINIMUM = 40;
	private const string MOVE_EFFECT_NAME = "move";

	private MainMenuItemObject selectedMenu;
	private string title;
	private int nextPos=0;
	private float selected_first_x, selected_first_y;

	public Rect getListViewArea() {
		return SCROLL_EVENT_AREA;
	}

    public void Init()
    {

        SCREENX = (int)Singleton<JContext>.Instance.width();
        xstart = 930;
        ygap = 106;
        ystart = 175;
    }


	public void setSelectedMenu(MainMenuItemObject obj, float x, float y){
		selectedMenu = obj;
		selectedMenu.setPosLock (true);
	}

	public void setTitle(string title){
		this.title = title;
	}
	public string getTitle(){
		return title;
	}

	System.Object lockObject = new System.Object ();
	/// <summary>
	/// Each call moves nextPos forward by one slot before the box is stored.
	/// </summary>
	public void addNext(ListMenuItemObject box){
		lock(lockObject){
			add (box,nextPosition());
		}
	}

	private void add(ListMenuItemObject box, Vector2 point){
		lock (lockObject) {
			// A null box throws after nextPos has already moved forward.
			if (box == null) {
				throw new System.ArgumentException("MenuItemObject is null.");
			}

			ListViewButtons.Add (box);
		}
	}

	/// <summary>
	/// Resets the slot counter and empties the shared button list.
	/// </summary>
	public void clear(){
		nextPos = 0;
		if (getMenuSize () > 0) {
			lock (ListViewButtons) {
				for(int i=ListViewButtons.Count-1;i>=0;i--){
				}
			}
		}
		
		ListViewButtons.Clear ();
	}

	public int getMenuSize(){
		return ListViewButtons.Count; 
	}

	/// <summary>
	/// Returns null when the index is out of range, or when the entry is not a ListMenuItemObject.
	/// </summary>
	public ListMenuItemObject getMenu(int idx){
		if (idx >= getMenuSize () || idx < 0)
			return null;

		return ListViewButtons[idx] as ListMenuItemObject;
	}

	public MonoBehaviour getScroll(int idx){
		if (idx >= getMenuSize () || idx < 0)
			return null;
		
		return ListViewButtons[idx];
	}

	public Vector2 nextPosition(){
		return getPosition(nextPos++);
	}

	private Vector2 getPosition(int idx){
		// For example, index 2 gives (930, 175 + 106 × 2) = (930, 387).
		return new Vector2(xstart,ystart+ygap*idx);
	}

	public void drawSprite(){
		drawSprite (true);
	}

	public void drawSprite(bool showTitle){

	}

	public void onPageChanged(int curPage, float speed){
		Log.d ("main","setCurPage(curPage="+curPage+", speed="+speed+")");
		
	}

	public void processEvents(GameObject pushObject){
		// A press on an object that is not in the list is ignored.
		int idx = ListViewButtons.FindIndex(button => Util.CheckEqualObject(button.gameObject, pushObject));
		if (idx == -1)
			return;

		ListMenuItemObject item = ListViewButtons[idx] as ListMenuItemObject;
		if(Util.CheckEqualObject(item.gameObject, pushObject)){
			// Parsing runs before the menu type is read.
			item.getMenuItem().Parsing();
			MenuType type = item.getMenuItem().getMenuType();

			
			// Branch order matters: the YouTube check comes after FOLDER, SLIDESET, URL and
			// WEBAPP, so a COURSE or other item that has YouTube takes the YouTube route. The
			// YouTube, WORDPART and SNTSET branches track only when navigation returns true,
			// TALKSET sends no event, and other types do nothing.
			if (type == MenuType.FOLDER || type == MenuType.SLIDESET){
				Scenegleton<ResManager>.Instance.PlaySound(1);
				Screenton<ScreenMain>.Instance.goMenu (new AppMenu(MenuType.SLIDESET, item.getMenuItem()), 0);
				EasyTrackerUtils.send (getTitle (), item.getMenuItem().getTitle());
			}else if (type == MenuType.URL){
				Scenegleton<ResManager>.Instance.PlaySound(1);
				EasyTrackerUtils.send (getTitle (), item.getMenuItem().getTitle());
			}else if (type == MenuType.WEBAPP){
				Scenegleton<ResManager>.Instance.PlaySound(1);
				EasyTrackerUtils.send (getTitle (), item.getMenuItem().getTitle());
			}else if (item.getMenuItem().haveYoutube ()) {
				Scenegleton<ResManager>.Instance.PlaySound(1);
				if (Screenton<ScreenMain>.Instance.gotoYoutube (item.getMenuItem ())) {
					EasyTrackerUtils.send (getTitle (), item.getMenuItem ().getTitle ());
				}
			} else if(type == MenuType.COURSE){				
				Scenegleton<ResManager>.Instance.PlaySound(1);
				EasyTrackerUtils.send (getTitle (), "코스학습");
			}  else if(type == MenuType.WORDPART){				
				Scenegleton<ResManager>.Instance.PlaySound(1);
				if (Screenton<ScreenMain>.Instance.gotoWordpart (item.getMenuItem ())) {
					EasyTrackerUtils.send (getTitle (), "코스학습");
				}
			} else if(type == MenuType.DEMO){
				Scenegleton<ResManager>.Instance.PlaySound(1);
				EasyTrackerUtils.send(getTitle (), "코스학습");
			} else if(type == MenuType.SNTSET){
				Scenegleton<ResManager>.Instance.PlaySound(1);
				if (Screenton<ScreenMain>.Instance.gotoShadowing (item.getMenuItem ())) {
					EasyTrackerUtils.send ("쉐도잉", "_SELECT");
				}
			} else if(type == MenuType.TALKSET){
				Scenegleton<ResManager>.Instance.PlaySound(1);
				Screenton<ScreenMain>.Instance.gotoTalkset(item.getMenuItem ());
			}
		}
	}

	public void printDebugInfo(){
		for(int i=0;i<getMenuSize();i++){
			ListMenuItemObject obj = getMenu(i);
		}
	}

}
