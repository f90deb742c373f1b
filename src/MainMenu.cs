/*
 * Lays out and drives a paged grid of menu tiles. SetMainMenu works out the column and row
 * coordinates and places the arrow buttons. It then starts PageControl2 with SetMenuItem as its
 * content callback. add() caches the tiles found under each page child, and SetMenuItem fills them
 * from goals when that list is non-null, otherwise from MenuList. nextPosition hands out screen
 * coordinates in slot order, and pushButtons maps a tapped GameObject back to its tile and
 * dispatches on the item's type. SetMainMenu must run before positions are requested, since
 * getPosition reads rowCnt and the column values it sets.
 */
using UnityEngine;
using System.Collections.Generic;
using Libs;
using System;
using System.Text;

public class MainMenu : MonoBehaviour, Pagable, JEffectListener {
	/// <summary>
	/// Taken by clear, nextPosition, isMoving, pushButtons and the page callbacks, so nextPos and
	/// the cached tiles are not read while another of these is changing them.
	/// </summary>
	readonly System.Object lockObject = new System.Object();

	/// <summary>
	/// One inner list per child page of pageCtrl.content, holding that page's tiles in
	/// GetComponentsInChildren order; add() fills it.
	/// </summary>
	List<List<MainMenuItemObject>> list = new List<List<MainMenuItemObject>>();

    ushort activatedCount = 0;
    void OnEnable() {
        // The first enable is the initial load; only later enables, after returning from another
        // screen, run the memory cleanup.
        activatedCount++;
        if(activatedCount > 1) { //OnEnable이 두번이상 호출되면 다른스크린갔다가 들어온것임. 이때는 메모리 재정리.
            Util.CleanMemory();
        }
    }

	const float SPEED_MINIMUM = 40f;
	/// <summary>
	/// Effect name that onEffectStop reacts to.
	/// </summary>
	const string MOVE_EFFECT_NAME = "move";

	/// <summary>
	/// Null means that coordinate is not configured; an arrow is moved only when both its x and
	/// arrow_y are known.
	/// </summary>
	int? arrow_x1 = null;
	int? arrow_x2 = null;
	int? arrow_y = null;

	bool isPopup = false;

	public LoadData loadDataMenu;

	public List<MenuItem> MenuList;
	public List<Goal> goals;


	int colgap = 0;
	int colstart = 0;
	int row1 = 0;
	int row2 =0;

	int col1 = 0;
	int col2 = 0;
	int col3 = 0;
	int col4 = 0;
	int col5 = 0;

	/// <summary>
	/// Five columns per page, matching col1 to col5.
	/// </summary>
	const int colcnt = 5;
	/// <summary>
	/// Width of one page; slot positions on page n are shifted right by (n-1) times this value.
	/// </summary>
	int SCREENX = 0;

	public GameObject ButtonLeft;
	public GameObject ButtonRight;

	public PageControl2 pageCtrl;

	/// <summary>
	/// When set, SetMenuItem clears each tile's disabled message and the item's cover image before
	/// drawing.
	/// </summary>
	public bool needCourseLock;

    /// <summary>
    /// Must be called before add and nextPosition. With the fixed values below, the columns are
    /// col1=224, col2=432, col3=640, col4=848 and col5=1056.
    /// </summary>
    public void SetMainMenu(int rowCnt, bool isPopup, bool slideSound = false) {
		this.rowCnt = rowCnt;
		this.isPopup = isPopup;
		SCREENX = (int) Singleton<JContext>.Instance.width();

		colstart = (int)(Singleton<JContext>.Instance.width() * 0.13);
		colgap   = (int)(Singleton<JContext>.Instance.width() * 0.185);

		if(rowCnt == 1) {
			// A configured row value takes precedence; otherwise the row is a fraction of the
			// screen height.
			row1 = AppConfig.ROW1_Y1 != null ? AppConfig.ROW1_Y1.Value : (int)(Singleton<JContext>.Instance.height() * 0.5);
			row2 = row1;
		} else {
			row1 = AppConfig.ROW2_Y1 != null ? AppConfig.ROW2_Y1.Value : (int)(Singleton<JContext>.Instance.height() * 0.3);
			row2 = AppConfig.ROW2_Y2 != null ? AppConfig.ROW2_Y2.Value : (int)(Singleton<JContext>.Instance.height() * 0.7);
		}



		// These fixed pixel values replace the width-based ones computed above, so the columns do
		// not depend on screen width.
		colstart = 224; colgap   = 208;

		// Only row1 is fixed here; row2 keeps the value chosen by the row-count branch above.
		if(isPopup) {
			row1 = 350;
		} else {
			row1 = 366;
		}


		if(isPopup) {
			arrow_x1 = AppConfig.POPUP_ARROWS_X1;
			arrow_x2 = AppConfig.POPUP_ARROWS_X2;
			arrow_y  = AppConfig.POPUP_ARROWS_Y;
		} else {
			arrow_x1 = AppConfig.BATANG_ARROWS_X1;
			arrow_x2 = AppConfig.BATANG_ARROWS_X2;
			arrow_y  = AppConfig.BATANG_ARROWS_Y;
		}
		// Fallback puts the arrows midway between the rows: with row1=350 and row2=504, arrow_y is
		// 427.
		if(arrow_y == null) {
			arrow_y = (row1 + row2)/2;
		}

		col1 = colstart;
		col2 = colstart + colgap;
		col3 = colstart + colgap*2;
		col4 = colstart + colgap*3;
		col5 = colstart + colgap*4;

		if(arrow_x1 != null && arrow_y != null) {
			Util.SetLocalPosition(ButtonLeft.transform, (int)arrow_x1, (int)arrow_y);
		}
		if(arrow_x2 != null && arrow_y != null) {
			Util.SetLocalPosition(ButtonRight.transform, (int)arrow_x2, (int)arrow_y);
		}

		float page_x = (AppConfig.PAGECTRL_X != null) ? AppConfig.PAGECTRL_X.Value : Singleton<JContext>.Instance.width()/2;
		float page_y = (AppConfig.PAGECTRL_Y != null) ? AppConfig.PAGECTRL_Y.Value : Singleton<JContext>.Instance.height();
		float page_interval = (AppConfig.PAGECTRL_INTERVAL != null) ? AppConfig.PAGECTRL_INTERVAL.Value : 0;

		// These second assignments are the values passed to Init: the course popup settings, or
		// else the horizontal centre, the screen height and a zero interval.
		page_x = (AppConfig.COURSE_POPUP_PAGECTRL_X != null) ? AppConfig.COURSE_POPUP_PAGECTRL_X.Value : Singleton<JContext>.Instance.width()/2;
		page_y = (AppConfig.COURSE_POPUP_PAGECTRL_Y != null) ? AppConfig.COURSE_POPUP_PAGECTRL_Y.Value : Singleton<JContext>.Instance.height();
		page_interval = (AppConfig.COURSE_POPUP_PAGECTRL_INTERVAL != null) ? AppConfig.COURSE_POPUP_PAGECTRL_INTERVAL.Value : 0;

		pageCtrl.Init(this, page_x, page_y, page_interval, slideSound);
		// From here on the page control calls SetMenuItem whenever it needs a page filled.
		pageCtrl.SetContent = this.SetMenuItem;

    }

	// called by PageControl2, setMenuItem
	void SetMenuItem(RectTransform page, int objIndex, int realIndex) {
		// objIndex picks a cached page of tiles and realIndex is the logical page, giving
		// menuIndex = realIndex * tilesPerPage + j. With 5 tiles, realIndex 2 and j 3, this is
		// item 13. Tiles past the end of the data are hidden. A non-null goals list, even an empty
		// one, takes the whole method.
		if(goals != null) {
			if(0 <= objIndex && objIndex < list.Count) {
				for(int j=0; j<list[objIndex].Count; j++) {
					MainMenuItemObject menuItemObj = list[objIndex][j];
					int menuIndex = realIndex * list[objIndex].Count + j;
					if(menuIndex < goals.Count) {
						menuItemObj.gameObject.SetActive(true);

						Goal goal = goals[menuIndex];
						menuItemObj.bookidx = goals[menuIndex].bookidx;
						// A blank icon falls back to the default box image.
						menuItemObj.bookicon = StringUtils.isNullOrBlank(goal.bookicon) ? "menu_images/box_study.png" : goal.bookicon;
						menuItemObj.CoverImageObject.SetSprite(menuItemObj.bookicon, menuItemObj.Loading);
						menuItemObj.setTitle(goal.bookname);
						menuItemObj.drawSprite();
						if(menuItemObj.Complete != null) { menuItemObj.Complete.SetActive(false); }

						// A zero or negative rate hides the progress bar's parent; a positive rate
						// is shown as a fraction, so 45 becomes 0.45.
						if(goal.rate < 0) {
							if(menuItemObj.Progress !=  null) { menuItemObj.Progress.transform.parent.gameObject.SetActive(false); }
						} else if(goal.rate == 0) {
							if(menuItemObj.Progress !=  null) { menuItemObj.Progress.transform.parent.gameObject.SetActive(false); }
						} else if(menuItemObj.Progress != null) {
							menuItemObj.Progress.transform.parent.gameObject.SetActive(true);
							menuItemObj.Progress.value = goal.rate/100f;
						}
					} else {
						list[objIndex][j].gameObject.SetActive(false);
					}
				}
			}
			// Returns so the MenuList path below is skipped in goal mode.
			return;
		}
		if( 0 <= objIndex && objIndex < list.Count) {
			for(int j=0; j<list[objIndex].Count; j++) {
				MainMenuItemObject menuItemObj = list[objIndex][j];
				int menuIndex = realIndex * list[objIndex].Count + j;
				
				if(menuIndex < MenuList.Count) {
					menuItemObj.gameObject.SetActive(true);
					
					MenuItem m = MenuList[menuIndex];
					// Parsed on every fill, before the type is read.
					m.Parsing();
					MenuType menuType = m.getMenuType();
					
					// A blank image gets the default box image, and in that case the title is set
					// here.
					if(StringUtils.isNullOrBlank(m.getImage())) {
						m.setImage("menu_images/box_study.png");
						menuItemObj.setTitle(m.getTitle());
					}

                    if(needCourseLock) {
                        if(m != null && m.getMenuType() == MenuType.CURRI && GameData.getResultLogin() != null && GameData.getResultLogin() is ResultLoginDorlebex &&
                            (GameData.getResultLogin() as ResultLoginDorlebex).hasPlan(m.getWwwplan())) {
                            menuItemObj.setDisabledMsg(null);
                            m.setCoverImage(null);
                        } else {
                            menuItemObj.setDisabledMsg(null);
                            m.setCoverImage(null);
                        }
                    }

                    // Passed to setMenu; true for COURSE, PARTLIST, DEMO, WORDGROUPS and
                    // WORDGROUP.
                    bool needSubCard = (menuType == MenuType.COURSE || menuType == MenuType.PARTLIST ||
						(menuType == MenuType.DEMO)	||
                        menuType == MenuType.WORDGROUPS || menuType == MenuType.WORDGROUP);
					if(m.getMenuType() == MenuType.WORDGROUP) {
						string coverImage = Screenton<ScreenMain>.Instance.getBookCover(m);
						// The cover is placed at the bottom right with a -5 offset, and only when
						// ScreenMain returns one.
						if(coverImage != null) {
							m.setCoverImage(coverImage, -5, -5, Halign.RIGHT, Valign.BOTTOM);
						}
					}
                    menuItemObj.setMenu(m, needSubCard);
                    menuItemObj.setLoadData(loadDataMenu);

					// Runs after setMenu and before drawSprite. The item stays in MenuList, so its
					// stored image is rewritten too; a later fill finds a full address that no
					// longer starts with "/", and getPath leaves it unchanged.
					m.setImage(getPath(m.getImage()));

					menuItemObj.drawSprite();
				} else {
					list[objIndex][j].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Null paths and paths not starting with "/" come back unchanged; a rooted path such as
	/// "/a.png" gets the server base prepended.
	/// </summary>
	string getPath(string path) {
		if(path == null || ! path.StartsWith("/")) return path;
		return "https://www.vocabserver.example" + path;
	}

	/// <summary>
	/// Rebuilds the cache only when the number of pages differs. If the count stays the same, the
	/// existing tile lists are kept.
	/// </summary>
	public void add() {
		if(list.Count != pageCtrl.content.childCount) {
			list.Clear();
			for(int i=0; i<pageCtrl.content.childCount; i++) {
				list.Add(new List<MainMenuItemObject>(pageCtrl.content.GetChild(i).GetComponentsInChildren<MainMenuItemObject>()));
			}
		}
	}

	/// <summary>
	/// Resets nextPos so the next layout starts at slot 0. The data lists are emptied but stay
	/// non-null, so an empty goals list still selects goal mode.
	/// </summary>
	public void clear() {
		lock(lockObject) {
			nextPos = 0;
			pageCtrl.clear();
			if(goals != null) goals.Clear();
			if(MenuList != null) MenuList.Clear();
		}
	}

	public int size() {
		// goals takes precedence over MenuList, as in SetMenuItem.
		if(goals != null) return goals.Count;
		if(MenuList != null) return MenuList.Count;
		return 0;
	}

	/// <summary>
	/// Maps a logical index onto the cached tiles, cycling through the pages. With 2 cached pages
	/// of 5 tiles, index 13 gives page (13/5)%2 = 0 and tile 13%5 = 3. Returns null when the index
	/// is out of range or add() has cached nothing.
	/// </summary>
	public MainMenuItemObject get(int idx) {
		if(idx >= size() || idx < 0 || list.Count == 0) { return null; }
		int i = (idx/list[0].Count) % list.Count;
		return list[i][idx%list[i].Count];
	}

	int nextPos = 0;
	int rowCnt;

	public JPointEx nextPosition() {
		lock(lockObject) {
			// The post-increment happens under the lock, so each call gets a distinct slot.
			return getPosition(nextPos++);
		}
	}

	JPointEx getPosition(int idx) {
		if(idx < 0) return null;
		// One row gives five slots per page; any other row count gives ten.
		if(rowCnt == 1) {
			return getPositionOneRow(idx);
		} else {
			return getPosition0(idx);
		}
    }

	/// <summary>
	/// Fills each column top then bottom before moving right. Index 13 gives i=3 and page 2, so the
	/// slot is at col2 + SCREENX on row2.
	/// </summary>
	JPointEx getPosition0(int idx) {
		int i= idx % 10;
		int page = idx / 10 + 1;
		
		switch(i) {
		case 0: return new JPointEx(col1 + (page-1) * SCREENX, row1, idx);
		case 1: return new JPointEx(col1 + (page-1) * SCREENX, row2, idx);
		case 2: return new JPointEx(col2 + (page-1) * SCREENX, row1, idx);
		case 3: return new JPointEx(col2 + (page-1) * SCREENX, row2, idx);
		case 4: return new JPointEx(col3 + (page-1) * SCREENX, row1, idx);
		case 5: return new JPointEx(col3 + (page-1) * SCREENX, row2, idx);
		case 6: return new JPointEx(col4 + (page-1) * SCREENX, row1, idx);
		case 7: return new JPointEx(col4 + (page-1) * SCREENX, row2, idx);
		case 8: return new JPointEx(col5 + (page-1) * SCREENX, row1, idx);
		case 9: return new JPointEx(col5 + (page-1) * SCREENX, row2, idx);
		}
		return null;
	}

	/// <summary>
	/// Index 7 gives i=2 and page 2, so the slot is at col3 + SCREENX on row1.
	/// </summary>
	JPointEx getPositionOneRow(int idx) {
		int i= idx % 5;
		int page = idx / 5 + 1;
		
		switch(i) {
		case 0: return new JPointEx(col1 + (page-1) * SCREENX, row1, idx);
		case 1: return new JPointEx(col2 + (page-1) * SCREENX, row1, idx);
		case 2: return new JPointEx(col3 + (page-1) * SCREENX, row1, idx);
		case 3: return new JPointEx(col4 + (page-1) * SCREENX, row1, idx);
		case 4: return new JPointEx(col5 + (page-1) * SCREENX, row1, idx);
		}
		return null;
	}

	public void drawSprite() {
		// Both arrows are hidden while the page is moving; otherwise each shows only if there is a
		// page on its side.
		if(isMoving() == true) {
			Util.DrawObject(ButtonLeft,  false);
			Util.DrawObject(ButtonRight, false);
		} else {
			Util.DrawObject(ButtonLeft,  pageCtrl.hasLeftPage());
			Util.DrawObject(ButtonRight, pageCtrl.hasRightPage());
		}
	}

	public void restorePage() {
		lock(lockObject) {
			Log.d("main", GetType().Name + ".restorePage()");
		}
	}

	public void onPageChanged(int curPage, float speed) {
		lock(lockObject) {
			Log.d("main", "onPageChanged(curPage=" + curPage + ", speed=" + speed+")");
			printDebug("onPageChange()");
		}
	}

	void printDebug(string header) {
	}

	public bool isMoving() {
		lock(lockObject) {
			// False until add() has cached at least one page.
			return list.Count > 0 && pageCtrl.Moving;
		}
	}

	public int setCurPage(int curPage, float speed = 0) {
		return pageCtrl.setCurPage(curPage, speed);
	}

	public int getCurPage() {
		return pageCtrl.curPage;
	}

	public void setPageCnt(int pageCnt) {
	}

	public int getPageCnt() {
		// Counts the child pages under content, not the number of data items.
		return pageCtrl.content.childCount;
	}

	/// <summary>
	/// Searches every cached tile for the tapped object, then tries goal mode before the menu-type
	/// branches. The order of those branches decides the action: haveYoutube is checked after URL
	/// and WEBAPP but before CURRI, WORDGROUPS and the types that follow.
	/// </summary>
	public void pushButtons(GameObject pushObject) {
		lock(lockObject) {
			for(int i=0; i < list.Count; i++) {
				for(int j=0; j < list[i].Count; j++) {
					MainMenuItemObject menuItemObj = list[i][j];
					if(menuItemObj == null || ! menuItemObj.gameObject.Equals(pushObject)) continue;
					// -1 when goals is null or no goal has this tile's bookidx, so the tap falls
					// through to the menu-type dispatch.
					int gi = (this.goals == null) ? -1 : this.goals.FindIndex(goal => goal.bookidx == menuItemObj.bookidx);
					if(gi >= 0) { //goal list
						Scenegleton<ResManager>.Instance.PlaySound(Constant.SCROLL);

						// On the management screen a tap selects the book; elsewhere it navigates,
						// passing the current page.
						if(Singleton<GameMain>.Instance.getCurrentScreen() is ScreenManage) {
							Screenton<ScreenManage>.Instance.OnSelectBook(menuItemObj.getMenuItem());
						} else {
							Screenton<ScreenMain>.Instance.goMenu(new AppMenu(goals[gi]), pageCtrl.curPage);
							Screenton<ScreenMain>.Instance.setSelectedMenu(menuItemObj);
						}
						return;
					} 
					MenuType menutype = menuItemObj.getMenuItem().getMenuType();
					
					if(menutype == MenuType.FOLDER) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						Screenton<ScreenMain>.Instance.goMenu(new AppMenu(menuItemObj.getMenuItem()), pageCtrl.curPage);
						EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						
					} else if(menutype == MenuType.PARTLIST) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.SCROLL);

						// On the management screen a PARTLIST tap selects the book and returns
						// without navigating or tracking.
						if(Singleton<GameMain>.Instance.getCurrentScreen() is ScreenManage) {
							Screenton<ScreenManage>.Instance.OnSelectBook(menuItemObj.getMenuItem());
							return;
						}
						Screenton<ScreenMain>.Instance.goMenu(new AppMenu(menuItemObj.getMenuItem()), pageCtrl.curPage);
						Screenton<ScreenMain>.Instance.setSelectedMenu(menuItemObj);
						
						EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						
					} else if(menutype == MenuType.BACK) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						Screenton<ScreenMain>.Instance.goBack();
						EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						
					} else if(menuItemObj.getMenuItem().getMenuType() == MenuType.WORDGROUP) {
						// Passes the MenuList index of the item whose menu key value matches the
						// tapped tile, or -1 if none matches.
						Screenton<ScreenMain>.Instance.selectMenu(MenuList.FindIndex(menuItem => menuItem.getMenuKey() != null && menuItem.getMenuKey().getValue()
						                                                              .Equals(list[i][j].getMenuItem().getMenuKey().getValue())),
						                                          MenuType.WORDGROUP, menuItemObj);
						Scenegleton<ResManager>.Instance.PlaySound(Constant.SCROLL);
					} else if(menutype == MenuType.SLIDESET) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						Screenton<ScreenMain>.Instance.goMenu(new AppMenu(menuItemObj.getMenuItem()), pageCtrl.curPage);
						EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
					} else if(menutype == MenuType.URL) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						
					} else if(menutype == MenuType.WEBAPP) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						
					} else if(menuItemObj.getMenuItem().haveYoutube()) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						if(Screenton<ScreenMain>.Instance.gotoYoutube(menuItemObj.getMenuItem())) {
							EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						}
					} else if(menuItemObj.getMenuItem().getMenuType() == MenuType.CURRI ||
							  menuItemObj.getMenuItem().getMenuType() == MenuType.WORDGROUPS) {
						// Items without a menu key are skipped in the search here, as in the
						// WORDGROUP branch above.
						Screenton<ScreenMain>.Instance.selectMenu(MenuList.FindIndex(menuItem => menuItem.getMenuKey() != null
						                                                              && menuItem.getMenuKey().getValue()
						                                                              .Equals(list[i][j].getMenuItem().getMenuKey().getValue())),
						                                        menuItemObj.getMenuItem().getMenuType(), menuItemObj);
						Scenegleton<ResManager>.Instance.PlaySound(Constant.SCROLL);
						
					} else if(menutype == MenuType.COURSE) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						if(Screenton<ScreenMain>.Instance.gotoCourse(menuItemObj.getMenuItem())) {
							EasyTrackerUtils.send("코스학습", "_SELECT", null);
						}
					} else if(menutype == MenuType.WORDPART) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						if(Screenton<ScreenMain>.Instance.gotoWordpart(menuItemObj.getMenuItem())) {
							EasyTrackerUtils.send("코스학습", "_SELECT", null);
						}
					} else if(menutype == MenuType.INI) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						if(Screenton<ScreenMain>.Instance.gotoIni(menuItemObj.getMenuItem())) {
							EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						}
					} else if(menutype == MenuType.DEMO) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						if(Screenton<ScreenMain>.Instance.gotoDemo(menuItemObj.getMenuItem())) {
							EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
						}
					} else if(menutype == MenuType.ACTUALTEST) {
						Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
						ResultCourse resultCourse = null;
						// Stores the learning context with a null course result, then switches to
						// the loading screen.
						GameData.setLearnInformation(new LearnInformation(menuItemObj.getMenuItem(), global::CourseType.ACTUAL_TEST, resultCourse, null, Screenton<ScreenMain>.Instance));
						Screenton<ScreenMain>.Instance.screenContainer.changeScreen(Screenton<ScreenLearnLoading>.Instance, "pushButton()");
						EasyTrackerUtils.send("복습하기", "_SELECT", null);
					}
				}
			}
		}
	}

	public void goMenu(MainMenuItemObject menuItemObj) {
		// A null tile is ignored, with no sound and no tracking call.
		if(menuItemObj == null) return;
		Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
		Screenton<ScreenMain>.Instance.goMenu(new AppMenu(menuItemObj.getMenuItem()), pageCtrl.curPage);
		EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);		
	}
	
	public void showPopupWordList(MainMenuItemObject menuItemObj) {
		if(menuItemObj == null) return;
		
		Scenegleton<ResManager>.Instance.PlaySound(Constant.ENTER);
		Screenton<ScreenMain>.Instance.showPopupWordList(menuItemObj);
		EasyTrackerUtils.send(menuItemObj.getMenuItem().getTitle(), "_SELECT", null);
	}

	/// <summary>
	/// Joins the titles of all cached tiles, each followed by "/", for example "A/B/".
	/// </summary>
	public override string ToString() {
		StringBuilder sb = new StringBuilder();
		foreach(List<MainMenuItemObject> row in list) {
			foreach(MainMenuItemObject item in row) {
				sb.Append(item.getMenuItem().getTitle() + "/");
			}
		}
		return sb.ToString();
	}

	public bool onEffectStop(JEffect effect, string command) {
		if(effect.getName().Equals(MOVE_EFFECT_NAME)) {
			printDebug("onEffectStop()");
		}
		// Returns false for every effect, including the move effect.
		return false;
	}
}
