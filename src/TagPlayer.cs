/*
 * Runs a page-based tag script and keeps its string variables in one shared player instance.
 * makeInstance builds the instance on first use, or releases the old state on later calls, and
 * setData then checks the script and moves to its first page. moveTo handles special page IDs and
 * follows auto-pass pages with loop detection. It loads the final page's tags, then either merges
 * the new page into the current page object or replaces that object and releases the old one,
 * sparing sounds the new page is already playing. Page objects read and write variables through
 * setVar and getVar, isOK tests conditions against them, and a move queued by setNextPageInfo runs
 * later in moveToNextPageIfExists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Libs;


public class TagPlayer : Properties 
{
	private const string TAG = "tagplayer";
	
	private const long serialVersionUID = 1L;
	
	public const string VAR_ERROR_NUM = "_error_num_";
	public const string VAR_ERROR_MSG = "_error_msg_";
	
	/// <summary>
	/// The single shared player: makeInstance assigns it once and reuses it afterwards, and
	/// getInstance returns null until then.
	/// </summary>
	private static TagPlayer instance;
	/// <summary>
	/// These are read from GameInfo only in the constructor, which makeInstance runs once, so later
	/// screen changes are not picked up here.
	/// </summary>
	public static float SCREENX, SCREENY;
	
	private string menuname;
	private TagDorlebex tagDorlebex;
	/// <summary>
	/// A move queued by setNextPageInfo and consumed by moveToNextPageIfExists.
	/// </summary>
	private NextPageInfo nextPageInfo;
	private TagPageObject oldPageObject;
	private TagPageObject currentPageObject;

	/// <summary>
	/// The variable store, keyed by name; every value is kept as a string, and the numeric helpers
	/// parse it on each read.
	/// </summary>
	private Properties prop = new Properties();
	
	public int gcset;
	private string easyTrackerAction;
    /// <summary>
    /// A step counter for getNextLocation; it is never reset, not even by release.
    /// </summary>
    private int idxlocation = 0;
    private int gsec = 0;

	private TagPlayer(string easyTrackerAction)
	{
		this.easyTrackerAction = easyTrackerAction;
		SCREENX = Singleton<GameInfo>.Instance.ScreenX;
		SCREENY = Singleton<GameInfo>.Instance.ScreenY;
	}
	
	/// <summary>
	/// Both checks throw before any field is assigned. On success, gcset is reset and the first
	/// page is shown as a forward move (next is true).
	/// </summary>
	private void setData(string menuname, TagDorlebex tagDorlebex)
	{
		if (tagDorlebex == null) {
			throw new ArgumentException("tagDorlebex is null.");
		}
		
		if (tagDorlebex.getFirstPage() == null) {
			throw new InvalidOperationException("dorlebexReader has no First Page");
		}
		
		this.menuname = menuname;
		this.tagDorlebex = tagDorlebex;
		gcset = 0;
		moveTo(new NextPageInfo(tagDorlebex.getFirstPage().getName(), true));
	}
	
	public TagPageObject getCurrentPageObject()
	{
		return currentPageObject;
	}
	
	public AudioRecorder getAudioRecorder() 
	{
		if(currentPageObject == null) return null;
		else return currentPageObject.getAudioRecorder();
	}
	
	/// <summary>
	/// Tears down in this order: the pending move, the page objects (with no exception list), the
	/// script via unlink, then the variables. The instance itself stays, so makeInstance can reuse
	/// it.
	/// </summary>
	public void release()
	{
		nextPageInfo = null;
		if(oldPageObject != null) {
			oldPageObject.release(null);
			oldPageObject = null;
		}
		if(currentPageObject != null) {
			currentPageObject.release(null);
			currentPageObject = null;
		}
		if(tagDorlebex != null) {
			tagDorlebex.unlink();
			tagDorlebex = null;
		}
		if(prop != null) {
			prop.Clear();
		}
	}
	
	/// <summary>
	/// The null check runs before release, so a failed call leaves the existing state intact.
	/// easyTrackerAction is used only when the instance is first built; later calls ignore it.
	/// </summary>
	public static TagPlayer makeInstance(string easyTrackerAction, string menuname, TagDorlebex tagDorlebex)
	{
		if(tagDorlebex == null) throw new ArgumentException("DorlebexReader is null");
		
		if(instance == null) {
			Log.i(TAG, "AppTagPlayer.makeInstance()");
		    instance = new TagPlayer(easyTrackerAction);
		} else {
			instance.release();
		}
		
		instance.setData(menuname, tagDorlebex);
		return instance;
	}
	
	public static TagPlayer getInstance()
	{
		return instance;
	}
	
	public string getCurrentPageName()
	{
		if(currentPageObject == null || currentPageObject.getPage() == null) return null;
		else return getCurrentPageObject().getPage().getName();
	}
	
	/// <summary>
	/// An exact string match; a null name or an unset variable gives false, so hasVar(name, null)
	/// is false too.
	/// </summary>
	public bool hasVar(string varname, string value)
	{
		return (varname != null && getVar(varname) != null && getVar(varname).Equals(value));
	}
	
	/// <summary>
	/// Both sides parse with a fallback of 0, so an unset or non-numeric variable counts as 0. With
	/// the variable unset, hasVarGreater(name, "-1") is true.
	/// </summary>
	public bool hasVarGreater(string varname, string value) {
		int valueInt1 = getVarInt(varname, 0);
		int valueInt2 = getInt(value, 0);
		return (valueInt1 > valueInt2);
	}
	
	public bool hasVarGreaterOrEquals(string varname, string value) {
		int valueInt1 = getVarInt(varname, 0);
		int valueInt2 = getInt(value, 0);
		return (valueInt1 >= valueInt2);
	}

	public bool hasVarLess(string varname, string value) {
		int valueInt1 = getVarInt(varname, 0);
		int valueInt2 = getInt(value, 0);
		return (valueInt1 < valueInt2);
	}
	
	public bool hasVarLessOrEquals(string varname, string value) {
		int valueInt1 = getVarInt(varname, 0);
		int valueInt2 = getInt(value, 0);
		return (valueInt1 <= valueInt2);
	}

	/// <summary>
	/// Returns default_value for null or non-numeric text: getInt("12", 0) is 12 and getInt("x",
	/// -1) is -1. Only FormatException is caught, so out-of-range digits still throw
	/// OverflowException.
	/// </summary>
	public static int getInt(string str, int default_value)
	{
		int ret = default_value;
		try{
			if(str != null) ret = System.Int32.Parse(str);
		} catch(System.FormatException) {
		}
		return ret;
	}
	
	/// <summary>
	/// The number is passed on as text, so a negative value goes through the "-" rule below:
	/// setVar(name, -3) subtracts 3 from the current value rather than storing -3.
	/// </summary>
	public void setVar(string varname, int value)
	{
		setVar(varname, "" + value);
	}
	
	public void setVar(string varname, string value)
	{
		if(varname == null) return;
		// A null value deletes the variable rather than storing anything.
		if(value == null) {
			prop.Remove(varname);
			return;
		}
		
		// plusnum stays -1 when the text after the sign is not a number, and the value is then
		// stored literally. For example, "+2" on a stored "5" gives "7", and "-1" on "5" gives
		// "4". "+2" on an unset or non-numeric variable gives "2", while "-x" is stored as "-x".
		int plusnum = -1;
		bool isplus = false;
		if(value.StartsWith("+")) { // + 연산
			plusnum = getInt(value.Substring(1), -1);
			isplus = true;
		} else if(value.StartsWith("-")) { // - 연산
		    plusnum = getInt(value.Substring(1), -1);
		}
		
		if(plusnum > -1) {
			if(isplus) {
				set(varname, "" + (getInt(prop.getProperty(varname), 0) + plusnum));
			} else {
				set(varname, "" + (getInt(prop.getProperty(varname), 0) - plusnum));
			}
		} else {
		    set(varname, value);
        }
	}
	
	/// <summary>
	/// Adds the key if it is absent and overwrites it otherwise.
	/// </summary>
	private void set(string key, string value)
	{
		if (prop.ContainsKey(key))
		{
			prop[key] = value;
		}
		else
		{
			prop.Add(key, value);
		}
	}

	public string getVar(string varname)
	{
		if(varname == null) return null;
		return prop.getProperty(varname);
	}
	
	/// <summary>
	/// Returns the live store rather than a copy, so changes made through it affect later lookups
	/// and conditions.
	/// </summary>
	public Properties getVarProperties()
	{
		return prop;
	}
	
	public int getVarInt(string varname, int defaultInt = 0)
	{
		return getInt(getVar(varname), defaultInt);
	}
	
	public void removeVar(string varname)
	{
		if(varname != null) prop.Remove(varname);
	}
	
	/// <summary>
	/// A null or invalid info is ignored and leaves any already queued move in place; a valid one
	/// replaces the queued move.
	/// </summary>
	public void setNextPageInfo(NextPageInfo nextPageInfo)
	{
		Log.i(TAG, "setNextPageInfo(" + nextPageInfo + ")");
		if(nextPageInfo != null && nextPageInfo.isValid()) this.nextPageInfo = nextPageInfo;
	}
	
	/// <summary>
	/// Needs setData to have run, because the lookup goes through tagDorlebex. A null or unknown
	/// name yields an object for a "405" error page instead of null.
	/// </summary>
	public TagPageObject getPageObject(string pagename, bool next)
	{
		Log.i(TAG, "getPageObject(" + pagename + ", " + next + ")");
		
		TagPage page = (pagename == null)?null:tagDorlebex.getPage(pagename);
		
		if(page == null) return new TagPageObject(getPageError(pagename, "405", "Not Found Page [" + pagename + "]"), next);
		
		return new TagPageObject(page, next);
	}
	
	/// <summary>
	/// Builds a standalone ERROR page: the background image followed by four texts at x 500 and y
	/// 400, 600, 700 and 800.
	/// </summary>
	public static TagPage getPageError(string pagename, string error_code, string error_msg)
	{
		TagPage page = new TagPage(pagename, PageType.ERROR);

		TagImage imgError = new TagImage(new string[]{"images/error_bg.png"});
		
		TagText text1 = new TagText("ERROR " + error_code);
		text1.setFont(120, "silver");
		text1.setPosition(500, 400);
		TagText text2 = new TagText(error_msg);
		text2.setFont(70, "gray");
		text2.setPosition(500, 600);
		TagText text3 = new TagText("Please [Report] this error to this App developer.");
		text3.setFont(50, "#669966");
		text3.setPosition(500, 700);
		TagText text4 = new TagText("Press the [Back] key to return to the main menu");
		text4.setFont(50, "#999966");
		text4.setPosition(500, 800);
		
		page.add(imgError);
		page.add(text1);
		page.add(text2);
		page.add(text3);
		page.add(text4);
		
		return page;
	}
	
	public void moveTo(NextPageInfo nextPageInfo)
	{
		Debug.Log("TagPlayer.moveTo()");
        // A null info or a null page ID does nothing.
        if (nextPageInfo == null || nextPageInfo.getPageID() == null) return;
        Log.i(TAG, "moveTo(" + nextPageInfo + ")");
        // "$back" and the two paging IDs are handled without loading any page. The paging IDs act
        // on the current page object, so one must exist.
        if (nextPageInfo.getPageID().Equals("$back"))
        {
            Screenton<ScreenLearn>.Instance.onBackPressed();
            return;
        }
        if (nextPageInfo.getPageID().Equals("$PAGEID_PAGING_LEFT$"))
        {
            currentPageObject.pagingTo(PagingDirection.LEFT, null);
            return;
        }
        if (nextPageInfo.getPageID().Equals("$PAGEID_PAGING_RIGHT$"))
        {
            currentPageObject.pagingTo(PagingDirection.RIGHT, null);
            return;
        }
        
        string pageid = nextPageInfo.getPageID();
        bool isnext = nextPageInfo.IsNext();
        TagPageObject pageObj = getPageObject(pageid, isnext);
        // Holds the auto-pass targets seen so far. The starting page is not added, so a cycle is
        // caught one hop late: with A passing to B and B to A, the list becomes [B], then [B, A],
        // and A's second pass to B is caught.
        List<string> pageidList = new List<string>();

		while(true) {
            string autopassPage = pageObj.getAutoPassPage();
            if(autopassPage == null) break;

            // exception
            if(pageidList.Contains(autopassPage)) {
            	// The error variables are set before the system error page is loaded, so that page
            	// can read them. The break means that page's own auto-pass is not followed. If
            	// "_SYSTEM_ERROR_" is missing, the 405 page is shown instead.
            	setVar(VAR_ERROR_NUM, "401");
            	setVar(VAR_ERROR_MSG, "Infinite Loop (\"" + autopassPage + "\")");
            	pageObj.release(null);
            	pageObj = getPageObject("_SYSTEM_ERROR_", isnext);
            	break;
            }
            
            pageidList.Add(autopassPage);
            
        	// Each skipped page object is released before the next one is built, so only the final
        	// object survives.
        	pageObj.release(null);
            pageObj = getPageObject(autopassPage, isnext);
        }

        // Only the final page gets its tags loaded.
        pageObj.loadTags();

        TagPageObject oldPageObj = currentPageObject;
        // Auto-pile keeps the current page object and merges the new page into it instead of
        // switching objects.
        if(pageObj.isAutoPile() && oldPageObj != null) {
        	Log.i(TAG, "AUTO_PILE");

			// 자신을 삭제하는 경우 구현
            TagConfig configInfo = pageObj.page.getTagConfig();
            if (configInfo != null)
            {
                List<string> deleteList = configInfo.getDeleteList();
                if (deleteList != null)
                {
                    foreach (string delTagId in deleteList)
                    {
                        if (delTagId != null)
                        {
                            bool b = oldPageObj.remove(delTagId);
							Debug.Log("id[" + delTagId + "] is deleting = " + b);
                        }
                    }
                }
            }
            oldPageObj.removeNotUsedTag();

        	oldPageObj.add(pageObj);
        	pageObj.onAppear(nextPageInfo);

        	// currentPageObject stays the same object, now holding the merged tags. Shadowing is
        	// checked only on this path.
        	currentPageObject = oldPageObj;
        	currentPageObject.sortAndReconfig();
            tryToStopShadowing();
        }
        else {
        	pageObj.onAppear(nextPageInfo);

            // currentPageObject still points at the outgoing page here, so this stops that page's
            // recorder before the switch.
            if (getInstance().getAudioRecorder() != null)
                getInstance().getAudioRecorder().onStop();
            if (oldPageObj != null)
        		oldPageObj.onDisapear(nextPageInfo, pageObj);
        	
            pageObj.sortAndReconfig();
        	currentPageObject = pageObj;
            currentPageObject.isDrawFirst = true;
            // Sounds of the new page that are already playing are collected, and their tags are
            // handed to the old object's release as exceptions.
            if (pageObj != oldPageObj && oldPageObj != null) {
                List<Tag> exceptionList = new List<Tag>();
                if (currentPageObject != null) {
                    List<TagObject> newObjs = currentPageObject.getList();
                    if (newObjs != null) {
                        foreach (TagObject nobj in newObjs) {
                            if (nobj != null && nobj is TagSoundObject) {
                                TagSoundObject soundobj = (TagSoundObject) nobj;
                                // Put tag into exception list.
                                if (soundobj.isPlaying())
                                    exceptionList.Add(soundobj.getTag());
                            }
                        }
                    }
                    Log.d(TAG, "exceptionListSize=" + exceptionList.Count);
                }
                if (oldPageObj != null)
                    oldPageObj.release(exceptionList);
            }
        }
	}

   /// <summary>
   /// Needs a current page object. If that page has a recorder, the first set-variable object whose
   /// variable is "SHADOWING_DONE" stops shadowing and refreshes the recorder buttons, then is
   /// removed from the list returned by getList.
   /// </summary>
   private void tryToStopShadowing () {
        if (currentPageObject.audioRecorder != null) {
            //for shadowing done
            List<TagObject> objs = currentPageObject.getList();
            TagObject soundobj = null;
            foreach(TagObject it in objs){
                if(it is TagSetVarObject) {
                    TagSetVar tagSetVar = it.getTag() as TagSetVar;
                    if (tagSetVar.getVar() != null && tagSetVar.getVar().Equals("SHADOWING_DONE")) {
                        currentPageObject.audioRecorder.stopShadowing();
                        currentPageObject.audioRecorder.refreshButtons();
                        soundobj = it;
                        break;
                    }
                }
            }

            if (soundobj != null)
                objs.Remove(soundobj);
        }
   }

    /// <summary>
    /// Gives debug positions with x fixed at 10 and y stepping by 50 in a cycle of 19, counted
    /// after the increment. Call 1 gives y 100, call 18 gives 950, and call 19 wraps to 50.
    /// </summary>
    public Vector2 getNextLocation()
    {       
		idxlocation ++;
        Vector2 location;
        location = new Vector2(10, 50 + 50 * (idxlocation % 19));
        return location;
    }

	public void printDebugInformation()
	{
        if (currentPageObject != null) {
            currentPageObject.printDebugInformation();
        }
	}
	
	/// <summary>
	/// The queue is cleared after moveTo returns, so a move queued during that moveTo is dropped as
	/// well.
	/// </summary>
	public void moveToNextPageIfExists()
	{
		if(nextPageInfo != null) {
			moveTo(nextPageInfo);
		    nextPageInfo = null;
		}
	}

    public void drawSprite() {
        if (currentPageObject != null)
            currentPageObject.drawSprite();

        gsec ++;
    }

    /// <summary>
    /// Collects the image objects whose bound ID equals id. Returns an empty list when none match,
    /// and null when there is no page or no id.
    /// </summary>
    public List<TagObject> getTriggerList(string id)
    {
        if (currentPageObject == null || id == null) return null;
		
        List<TagObject> triggers = new List<TagObject>();
		foreach(TagObject t in currentPageObject.getList()) {
			if(t is TagImageObject) {
				string btnId = ((TagImageObject)t).pickBindID();
				if(btnId != null && btnId.Equals(id)) {
					triggers.Add(t);
				}
			}
		}
		
        return triggers;
    }

    /// <summary>
    /// Unlike release, this keeps the page object and the script, and only clears the page's
    /// content and all variables.
    /// </summary>
    public void clear()
    {
        if (currentPageObject != null)
            currentPageObject.clear();
        prop.Clear();
        Log.i(TAG, "clear page");
    }
    public bool onKeyProcessing(bool push, int x, int y)
    {
        if (getCurrentPageObject() != null)
            return getCurrentPageObject().onKeyProcessing(push, x, y);
        return false;
    }
    public void onStop()
    {
        if (getCurrentPageObject() != null)
            getCurrentPageObject().onStop();
        if (getAudioRecorder() != null)
            getAudioRecorder().onStop();
    }

    /// <summary>
    /// Dispatches on the condition's sign; a null or invalid condition, or an unhandled sign,
    /// yields false. NOT_EQUALS is true for an unset variable, and the ordered signs compare
    /// integers, with 0 for unset or non-numeric values.
    /// </summary>
    public bool isOK(Condition condi)
    {
        if(condi != null && condi.isValid()) {
			if(condi.getSign() == ConditionSign.EQUALS ) {
			    if(hasVar(condi.getVarname(), condi.getValue()))
				    return true;
			}
			else if(condi.getSign() == ConditionSign.NOT_EQUALS) {
			    if(!hasVar(condi.getVarname(), condi.getValue()))
				    return true;
			}
			else if(condi.getSign() == ConditionSign.GREATER) {
			   if(hasVarGreater(condi.getVarname(), condi.getValue()))
				    return true;
			}
			else if(condi.getSign() == ConditionSign.GREATER_EQUALS) {
			   if(hasVarGreaterOrEquals(condi.getVarname(), condi.getValue()))
				    return true;
			}
			else if(condi.getSign() == ConditionSign.LESS) {
			   if(hasVarLess(condi.getVarname(), condi.getValue()))
				    return true;
			}
			else if(condi.getSign() == ConditionSign.LESS_EQUALS) {
			   if(hasVarLessOrEquals(condi.getVarname(), condi.getValue()))
				    return true;
			}
		}
		
		return false;
    }
}
