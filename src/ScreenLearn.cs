/*
 * Builds a TagPlayer for the current lesson and draws it every frame. onAppearInternal picks a
 * source by the course type in GameData's learn information: a demo XML in Resources, an ini key
 * or URL, the server app menu for shadowing and talkset, or, for other types, the server basic XML
 * or test data. Each loader turns text into a TagDorlebex through DorlebexReader and
 * TagPlayer.makeInstance, several of them inside network callbacks, so appTagPlayer can stay null
 * for some frames while DoGame draws bg instead. onBackPressed routes back by demo state, entry
 * point and caller, and onDisappear clears the player and destroys everything under LearnObjects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen learn.
/// </summary>
public class ScreenLearn : Screenton<ScreenLearn>
{
	/// <summary>
	/// Shown only while this component is enabled, by OnEnable and OnDisable.
	/// </summary>
	public GameObject BackButton;
	public TagObject[] TagObjects;
	public Transform LearnObjects;
	public GameObject bg;

	/// <summary>
	/// playBasicXml sets basicXml to the lesson it is given and basicXml0 to a clone of it, and
	/// both are exposed through the getters below.
	/// </summary>
	private BasicXml basicXml0;
	private BasicXml basicXml;
	private DeeperXml deeperXml;
	public List<GameObject> TransObjects = new List<GameObject>();

	private ResultMenu resultMenu;
	/// <summary>
	/// Kept by makeTagPlayerFromXml, so a later call without a label reuses the last one.
	/// </summary>
	private String lastEasyTrackerAction;

	private String error;
	private int drawing_idx;
	private int frame;
	private int idx_matchFrame;

	private TagPlayer appTagPlayer;
	public TagWriterOptions appOptions;
	/// <summary>
	/// Set true when onAppearInternal starts a demo, ini, shadowing or talkset load, and set false
	/// in playBasicXml once lesson XML is in hand.
	/// </summary>
	public bool PreLoad;

	private void OnEnable()
	{
		BackButton.SetActive(true);
	}
	private void OnDisable()
	{
		BackButton.SetActive(false);
	}

	public void setError(String error)
	{
		Log.e ("main", "setError(\"" + error + "\"");
		this.error = error;
	}

	public BasicXml getBasicXml0()
	{
		return this.basicXml0;
	}

	public BasicXml getBasicXml()
	{
		return this.basicXml;
	}

	public DeeperXml getDeeperXml()
	{
		return this.deeperXml;
	}

	private void readIni(String key){
		Log.d ("main", GetType().Name + ".readIni(key=" + key + ") # start");
		TagDorlebex tagDorlebex = null;
		String fileName = null;
		try {
			if( key.StartsWith("http://") || key.StartsWith("https://")){
				// The lesson arrives after readIni has returned, so the callback makes the player.
				HttpComm.sendGet(key, (string str) => {
					if(str != null) tagDorlebex = new DorlebexReader().load(str);
					if(tagDorlebex == null) {
						tagDorlebex = new TagDorlebex ("tagleedo1");
						tagDorlebex.add(TagPlayer.getPageError ("_SYSTEM_ERROR_", "400", "URL Not Found (\"" + key + "\")"));
					}
					appTagPlayer = TagPlayer.makeInstance("코스학습(ini)", fileName, tagDorlebex);
				});
			} else {
				fileName = key + ".ini";
				if(tagDorlebex == null) {
					tagDorlebex = new TagDorlebex ("tagleedo2");
					tagDorlebex.add(TagPlayer.getPageError ("_SYSTEM_ERROR_", "400", "Ini File Not Found (\"" + fileName + "\")"));
				}
			}
		} catch (FileNotFoundException) {
			tagDorlebex = new TagDorlebex ("tagleedo3");
			tagDorlebex.add(TagPlayer.getPageError ("_SYSTEM_ERROR_", "400", "Ini File Not Found (\"" + fileName + "\")"));
		}
		catch (IOException e) {
			tagDorlebex = new TagDorlebex ("tagleedo4");
			tagDorlebex.add(TagPlayer.getPageError ("_SYSTEM_ERROR_", "400", e.Message + "(\"" + fileName + "\")"));
		}
		string easyTrackerAction = null;
		easyTrackerAction = "코스학습(ini)";
		// For a URL key tagDorlebex is still null here: its player is made in the callback above.
		if (tagDorlebex != null) {
			appTagPlayer = TagPlayer.makeInstance(easyTrackerAction, fileName, tagDorlebex);
		}
	}

	/// <summary>
	/// Requests the app menu named by menu. On a successful reply, MenuTagWriter converts its XML,
	/// with the talkset flag set for TALKSET, and generates tag text with options for the course
	/// type. That text is parsed and played with "Shadowing" as the name. An unsuccessful reply or
	/// an IOException shows the network reconnect prompt.
	/// </summary>
	private void readAppMenuFromServer(String menu, CourseType courseType, string subtype)
	{
		// Captured before the request, so the callback and the catch both hand the same id to
		// showNetworkReconnect.
		uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
		try
		{
			AppComm.getResultAppmenu(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), GameData.getMember(), menu, null, null, 
			(ResultMenu result) => { 
				resultMenu = result;
				if (resultMenu != null && resultMenu.isSucc())
				{
					MenuTagWriter g = new MenuTagWriter(resultMenu.toXml(), courseType == CourseType.TALKSET);
					MenuTagWriterOptions options2 = null;
					
					if (courseType == CourseType.SHADOWING)
						options2 = MenuTagWriterOptions.SHADOWING2.withMaxShadowingCnt(3);
					else if (courseType == CourseType.TALKSET)
						options2 = MenuTagWriterOptions.TALKSET2;
					
					// Passes options2's own max shadowing count back into withMaxShadowingCnt
					// before generating.
					string g2 = g.toGen(options2.withMaxShadowingCnt(options2.getMaxShadowingCnt()));
					TagDorlebex tagDorlebex = new DorlebexReader().load(g2);

					string this_e_string = null;
					this_e_string = "쉐도잉";
					if (tagDorlebex != null)
					{
						appTagPlayer = TagPlayer.makeInstance(this_e_string, "Shadowing", tagDorlebex);
					}
				}
				else
				{
					AppFunc.showNetworkReconnect(this, requestID);
				}
			}, true);
		}
		catch(IOException ex)
		{
			AppFunc.showNetworkReconnect(this, requestID);
			Log.e("main", ex.Message);
		}
	}

	/// <summary>
	/// Reads the lesson XML that the key names in Resources (the key is its path there, without the
	/// extension) and plays it as a P01 reply is played. A missing file is logged and leaves no
	/// player, so DoGame keeps drawing the background.
	/// </summary>
	private void readBasicXmlFromFile(String keyidx){
		UnityEngine.Debug.Log ("readBasicXmlFromFile"+keyidx);

		Log.d ("main", GetType().Name + ".readBasicXmlFromFile(menuname=" + keyidx + ") # start");
		try {
			string fileName = keyidx + ".xml";
			// Resources.Load returns null for a missing asset, so .text throws and the catch below
			// logs it. The grade and status come from the course held in GameData.
			playBasicXml(new BasicXml(Resources.Load<TextAsset>(keyidx).text), GameData.getLearnInformation().getResultCourse());
		} catch (Exception e) {
			Log.e ("main", e.Message);
		}

		Log.d ("main", GetType().Name + ".readBasicXmlFromFile(menuname=" + keyidx + ") # end");
	}

	public void printDebugInformation()
	{
		Log.d ("main", "============= Main PrintDebugInformation START ==================");

		Log.d ("main", "------- Current Page ----------");
		if (appTagPlayer != null) {
			appTagPlayer.printDebugInformation ();
		}

		Log.d ("main", "============= Main PrintDebugInformation END ==================");
	}
	/// <summary>
	/// With a player, passes false for bg to Util.DrawObject, moves to a pending next page if there
	/// is one, then draws. Without a player, passes true, which is what shows while a network load
	/// is still pending.
	/// </summary>
	public override void DoGame(){
		lock(new object()){
			if(appTagPlayer != null){
				Util.DrawObject(bg, false);
				appTagPlayer.moveToNextPageIfExists();
				appTagPlayer.drawSprite();
			} else {
				Util.DrawObject(bg, true);
			}
		}
	}

	/// <summary>
	/// Checks run in order. With no learn information it goes to the main screen, and with no
	/// player or an INI menu it goes to the caller. A demo, or an entry point equal to
	/// FROM_STUDYCHECK's status, first jumps to the study-check page and only leaves from that page
	/// or from an XML error. In the demo case, a lesson called from outside quits the application
	/// instead.
	/// </summary>
	public override void onBackPressed(){
		Log.d ("main", GetType().Name + ".onBackPressed()...");
		Log.d ("main", GetType().Name + (GameData.getLearnInformation() != null ? ", menuInformation=" + GameData.getLearnInformation()?.ToString() : ""));
		if (GameData.getLearnInformation() == null) {
			screenContainer.changeScreen (Screenton<ScreenMain>.Instance, "onBackPressed()");
			return;
		}
		if (appTagPlayer == null || GameData.getLearnInformation() == null) {
			screenContainer.changeScreen (GameData.getLearnInformation().getScreenLearnCaller (), "onBackPressed()");
			return;
		}
		if (GameData.getLearnInformation ().menuItem != null && GameData.getLearnInformation ().menuItem.getMenuType () == MenuType.INI) {
			screenContainer.changeScreen (GameData.getLearnInformation ().getScreenLearnCaller (), "onBackPressed()");
			return;
		}

		if (GameData.getLearnInformation ().isDemo ()) {
			Log.d ("main", "IS_DEMO_CALLING");
			// TrimEnd drops every trailing ']', e.g. "check]]" becomes "check", before comparing
			// with the configured page name.
			string currentPageName = appTagPlayer.getCurrentPageName ()?.TrimEnd(']');
			if (GameData.getLearnInformation ().isCallingFromOutside ()) {
				if (currentPageName != null && currentPageName.Equals( Conf1.getStudycheckPageName()))
						Application.Quit ();
				else
					appTagPlayer.setNextPageInfo (new NextPageInfo (Conf1.getStudycheckPageName(), true, true));
			} else {
				if ((currentPageName != null && currentPageName.Equals( Conf1.getStudycheckPageName())) || (basicXml !=null && basicXml.getErrorInfo() != null )) {
					screenContainer.changeScreen (GameData.getLearnInformation ().getScreenLearnCaller (), "onBackPressed()");
				} else {
					appTagPlayer.setNextPageInfo (new NextPageInfo (Conf1.getStudycheckPageName(), true, true));
				}
			}

		} else if (GameData.getLearnInformation ().getEpoint () != null && GameData.getLearnInformation ().getEpoint ().equals (TagWriterOptions.FROM_STUDYCHECK.getStatus ())) {
			string currentPageName = appTagPlayer.getCurrentPageName ()?.TrimEnd(']');
			// Unlike the demo branch, a missing basicXml here also leaves, to the main screen.
			if ((currentPageName != null && currentPageName.Equals( Conf1.getStudycheckPageName())) || (basicXml ==null || basicXml.getErrorInfo() != null )) {
				screenContainer.changeScreen (Screenton<ScreenMain>.Instance, "onBackPressed()");
			} else {
				appTagPlayer.setNextPageInfo (new NextPageInfo (Conf1.getStudycheckPageName(), true, true));
			}
		} else {			if (GameData.getLearnInformation ().getScreenLearnCaller () == this || GameData.getLearnInformation ().getScreenLearnCaller () == Screenton<ScreenLearnLoading>.Instance) {
				// When the caller is this screen or the loading screen, which passes straight on
				// to this screen, the main screen is used instead.
				screenContainer.changeScreen (Screenton<ScreenMain>.Instance, "onBackPressed()");
			} else {
				// The main screen is marked for a refresh before control returns to some other
				// caller.
				if(Screenton<ScreenMain>.Instance != null) Screenton<ScreenMain>.Instance.forceRefresh = true;
				screenContainer.changeScreen (GameData.getLearnInformation ().getScreenLearnCaller (), "onBackPressed()");
			}
		}
	}

	protected override void LoadScreenDataInternal()
	{
		Log.d("main", GetType().Name + ".loadGameData()");
		AppConfig.setDebugScreen (true);
	}

	/// <summary>
	/// For courses outside the four special types, a null course returns with nothing loaded, and a
	/// course without a direct part shows the reconnect prompt. A test course, judged by
	/// AppComm.isTestCourse on its wpart, loads test data for that wpart value. Any other course
	/// requests the basic XML and plays the reply.
	/// </summary>
	protected override void onAppearInternal()
	{
		LearnObjects.gameObject.SetActive (true);
		if (GameData.getLearnInformation () == null) {
			showToast (Singleton<Sdk.RString>.Instance ["invalid_learn"], true);
			return;
		}

		ResultCourse resultCourse = GameData.getLearnInformation ().getResultCourse ();
		uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
		try
		{
			if(GameData.getLearnInformation().courseType == CourseType.NORMAL_DEMO)
			{
				PreLoad = true;
				readBasicXmlFromFile(GameData.getLearnInformation().menuItem.getMenuKeyString());
			}
			else if(GameData.getLearnInformation().courseType == CourseType.INI)
			{
				PreLoad = true;
				readIni(GameData.getLearnInformation().menuItem.getMenuKeyString());
			}
			else if(GameData.getLearnInformation().courseType == CourseType.SHADOWING)
			{
				PreLoad = true;
				readAppMenuFromServer(GameData.getLearnInformation().menuItem.getMenuKeyString(), GameData.getLearnInformation().courseType, GameData.getLearnInformation().menuItem.getSubtype());
			}
			else if(GameData.getLearnInformation().courseType == CourseType.TALKSET)
			{
				PreLoad = true;
				readAppMenuFromServer(GameData.getLearnInformation().menuItem.getMenuKeyString(), GameData.getLearnInformation().courseType, GameData.getLearnInformation().menuItem.getSubtype());
			}
			else
			{
				if(resultCourse == null) 
				{
					return;
				}
				
				if(resultCourse != null && resultCourse.getResultDirectPart() != null)
				{
					// True only when the lesson is not a demo and a member number is set. Only
					// then is the real number sent; otherwise it is 999.
					bool isDemo = (!GameData.getLearnInformation().isDemo() && GameData.getMember().HasValue);
					if(!AppComm.isTestCourse(GameData.getLearnInformation().getResultCourse().getWpart()))
					{
						int member = 999;
						if(isDemo) member = (int)GameData.getMember();
						AppComm.getBasicXml(AppConfig.APPNAME, AppFunc.getVersionCode(), AppConfig.getDevice(), member, resultCourse,
							(BasicXml result) => playBasicXml(result, resultCourse));
					} else {
						makeTagPlayerFromServer(GameData.getLearnInformation().getResultCourse().getWpart().Value);
					}
				}
				else
				{
					AppFunc.showNetworkReconnect(this, requestID);
				}
			}
		}
		catch(IOException ex)
		{
			Log.e("main", ex.Message);
			AppFunc.showNetworkReconnect(this, requestID);
		}

		return;
	}

	/// <summary>
	/// Plays a lesson XML (the P01 reply, or a demo lesson from Resources) from the starting point
	/// of the course's status.
	/// </summary>
	private void playBasicXml(BasicXml result, ResultCourse resultCourse)
	{
		// A null result leaves both fields null and makes no player.
		basicXml = result;
		basicXml0 = basicXml != null ? basicXml.clone() : null;
		if(basicXml != null) {
			bool is_my_wordset = true;
			// is_my_wordset defaults to true when the lesson's conf leaves it null.
			if(basicXml.conf.is_my_wordset != null) is_my_wordset = (bool)basicXml.conf.is_my_wordset;

			// Options come from the course grade, through FlashGrade.getOrDefault, and from the
			// direct part's status, short rate and max contiguous count.
			appOptions = TagWriterOptions.makeInstance(FlashGrade.getOrDefault(resultCourse.getGrade()), resultCourse.getResultDirectPart().getStatus())
				.withShortRate(resultCourse.getResultDirectPart().getShortRate())
				.withMaxConCnt(resultCourse.getResultDirectPart().getMaxContCnt())
				.withMyWordset(is_my_wordset);
			
			string easyTrackerAction = null;
			easyTrackerAction = "코스학습";
			PreLoad = false;
			makeTagPlayerFromXml(basicXml, appOptions, easyTrackerAction);
		}
	}

	/// <summary>
	/// Returns without doing anything when there is no learn information or no course. Otherwise
	/// BasicTagWriter generates tag text from the XML and options, and that text is parsed and
	/// played under the course name. A null parse result shows the reconnect prompt.
	/// </summary>
	public void makeTagPlayerFromXml(BasicXml basicXml, TagWriterOptions appOptions, string easyTrackerAction = null) 
	{
		if(GameData.getLearnInformation() == null || GameData.getLearnInformation().getResultCourse() == null) return;
		if(easyTrackerAction == null) easyTrackerAction = lastEasyTrackerAction;
		
		BasicTagWriter t = new BasicTagWriter(basicXml);
		String s = t.toGen(appOptions);
		uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
		try
		{
			TagDorlebex tagDorlebex = new DorlebexReader().load(s);
			if(tagDorlebex != null) {
				appTagPlayer = TagPlayer.makeInstance(easyTrackerAction, GameData.getLearnInformation().getResultCourse().getName(), tagDorlebex);
			} else {
				AppFunc.showNetworkReconnect(this, requestID);
			}
			
		}
		catch(IOException ex)
		{
			AppFunc.showNetworkReconnect(this, requestID);
			print(ex.StackTrace);
		}
		
		// Stored even after a failed parse, so the next call without a label still gets this one.
		lastEasyTrackerAction = easyTrackerAction;
	}

	/// <summary>
	/// Fetches the test data for courseidx. The callback parses it and plays it under the course
	/// name, or shows the reconnect prompt when parsing yields null.
	/// </summary>
	public void makeTagPlayerFromServer(int courseidx) {
		UnityEngine.Debug.Log (courseidx);
		uint requestID = Scenegleton<CoroutineManager>.Instance.RequestID;
		try {
			AppComm.getTestDat(courseidx,
				(string dat) => {
					TagDorlebex tagDorlebex = new DorlebexReader ().load (dat);
					
					string easyTrackerAction = null;
					easyTrackerAction = "코스학습(server_ini)";
					if (tagDorlebex != null) {
						appTagPlayer = TagPlayer.makeInstance (easyTrackerAction, GameData.getLearnInformation().getResultCourse().getName(), tagDorlebex);
					} else {
						AppFunc.showNetworkReconnect(this, requestID);
					}
				});
		} catch (IOException ex) {
			AppFunc.showNetworkReconnect(this, requestID);
			print (ex.StackTrace);
		} 
	}

	public override void onDisappear()
	{
		if(appTagPlayer != null) appTagPlayer.clear();
		// The cleared player is let go, so the next lesson draws the background until its own is made.
		appTagPlayer = null;
		// Every child under LearnObjects is destroyed; Unity's Destroy takes effect at the end of
		// the frame.
		for (int i = LearnObjects.childCount - 1; i >= 0; i --)
		{
			UnityEngine.Object.Destroy(LearnObjects.GetChild(i).gameObject);
		}
		base.onDisappear();
	}

	public override void onStop()
	{
	}

	public override void PushButton(GameObject pushObject)
	{
	}

}
