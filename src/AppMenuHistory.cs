using System.Collections.Generic;
using System;
using System.Text;

/**
	가장 첫 화면은 메인이다. 
*/
public class AppMenuHistory {
	private int topPage;
	private int topMenuIdx;
	private string trees1;
	private string trees2;
	
	private object lockObject = new object();

	public AppMenuHistory () {
	}

	public int getTopPage () {
		return topPage;
	}
	
	public int getTopMenuIdx () {
		return topMenuIdx;
	}

	/*
		백/스톡에 추가 
		
	 */
	public bool go (AppMenu appMenu, int curPage, int menuIdx) {
		lock(lockObject){
			Log.d("main", "go(appMenu=" + appMenu + ", curPage=" + curPage + ", menuIdx=" + menuIdx + ")");
	
			if( appMenu == null)
				throw new System.ArgumentException("appMenu is null");
	
			// Any change invalidates the cached breadcrumb strings.
			initTrees();
			
			//첫화면이 아니라면 마지막 히스토리에 현재 페이지 및 현재 메뉴인덱스를 저장해줍니다.
			if(getCurrentMenu () != null){
				getCurrentMenu().setPage(curPage);
				getCurrentMenu().setMenuidx(menuIdx);
			}
			//첫화면(처음 들어온 화면)이라면 현재 페이지 및 현재 메뉴 인덱스를 저장해줍니다.
			else{
				topPage = curPage;
				topMenuIdx = menuIdx;
			}
			
			
			AppMenu lastMenu = getBackMenu();
			//마지막으로 본 화면이 현재로 사용하려는 메뉴라면.. 뒤로 가기로 보지만 새롭게 넣지는 않는다.
			if( lastMenu != null && lastMenu.Equals(appMenu)) {
				history.Pop();
				return false;
			}
			AppMenu curMenu = getCurrentMenu();
			// Re-entering the current menu pushes nothing. Equals is reference equality here.
			if( curMenu == null || !curMenu.Equals(appMenu) ) {
				UnityEngine.Debug.Log(appMenu.ToString());
				history.Push(appMenu);
			}
			return true;
		}
	}
	/*
		백/스톡에 끝을 뺀 뒤, 백버튼의 페이지 및 히스토리 접근하는 쪽에서는 위치를 정정해야 함.
	 */
	public AppMenu goBack () {
		lock(lockObject){
			initTrees();
			
			AppMenu lastMenu = getBackMenu();
			Log.d("main", "goBack(lastMenu=" + lastMenu);
			// Pops the current menu and returns the one now on top, which is null when fewer than
			// two entries remained.
			if( history.Count > 0){
				history.Pop();
			}
			return lastMenu;
		}
	}
	
	/*
		첫화면, 즉 모든 스택을 제거하고 메인으로 돌린다.
	*/
	public void goTop () {
		lock(lockObject){
			initTrees();
			history.Clear();
		}
	}

	/*
		백버튼이 열릴 때 아주 유용하다.
	*/
	public AppMenu getBackMenu () {
		lock(lockObject){
			if(history.Count < 2)
				return null;
			// Stack enumeration is top first, so index 1 is the entry below the current one.
			return history.ToArray()[1];
		}
	}

	/*
		현재 보고 있는 화면의 메뉴
	*/
	public AppMenu getCurrentMenu () {
		lock(lockObject){
			if(history.Count < 1)
				return null;
			return history.Peek();
		}
	}

	/*
		처음에 들어온 첫화면의 메뉴
	 */
	public AppMenu getFirstMenu () {
		lock(lockObject){
			if(history.Count < 1)
				return null;
			// The last array entry is the bottom of the stack, the first menu pushed.
			return history.ToArray()[history.Count-1];
		}
	}

	public string getCurrentMenuKey () {
		lock(lockObject){
			AppMenu menu = getCurrentMenu();
			string curMenuKey = menu != null ? menu.getKey() : null;
			// This key is reported as "2" to callers.
			return "603461".Equals(curMenuKey) ? "2" : curMenuKey;
		}
	}
	
	public MenuType getCurrentMenuType () {
		lock(lockObject){
			AppMenu menu = getCurrentMenu();
				return menu != null ? menu.getMenuType() : MenuType.DEFAULT;
		}
	}
	
	public MenuType getFirstMenuType () {
		lock(lockObject){
			AppMenu menu = getFirstMenu();
			return menu != null ? menu.getMenuType() : MenuType.DEFAULT;
		}
	}
	
	/// <summary>
	/// An empty stack means the main screen is showing.
	/// </summary>
	public bool isBatang () {
		return history.Count == 0;
	}

	public int depth () {
		return size();
	}

	public int size () {
		return history.Count;
	}

	public AppMenu getLast () {
		lock(lockObject){
			if(history.Count < 1)
				return null;
			return history.ToArray()[history.Count-1];
		}
	}

	private Stack<AppMenu> history = new Stack<AppMenu>();
	
	public override string ToString () {
		return history.ToString();
	}

	public string toTrees(){
		return toTreesInternal(trees1, " > ");
	}
	public string toTrees2(){
		return toTreesInternal(trees2, "");
	}
	private void initTrees(){
		trees1 = null;
		trees2 = null;
	}

	private string toTreesInternal(string trees, string del){
		if( trees == null){
			StringBuilder sb = new StringBuilder();
			foreach(AppMenu menu in history){
				// Saved main menu entries are skipped in breadcrumbs. The order is newest first.
				if(MenuType.MAINMENU_SAVED.Equals(menu.getMenuType()))
					continue;
				sb.Append(menu.getTitle()).Append(del);
			}
			// The result is assigned to a parameter, so the cache fields never fill and each call
			// rebuilds.
			trees = sb.ToString();
		}
		return trees;
	}
}
