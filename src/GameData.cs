/*
 * Holds the session state in static fields: login and course results, notice text and learning
 * information. The name and icon accessors use GameMain.resultSaveLogin when it exists and
 * otherwise fall back to GLogin values. The user id is stored in PlayerPrefs under a key built
 * from PREF_USERINFO. reset clears only the login and course results, so notice, image path, main
 * menu and learning data stay as they were.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/* 게임 데이타 처리 <BR><BR>
 * 저장되는 데이타<BR>
 * - 로그인 정보<BR>
 * <BR>
 * */

public class GameData{
	/// <summary>
	/// Pref keys are never used bare; getPrefKeyName joins them with PREF_USERINFO, so KEY_ID is
	/// stored as "userinfo_id".
	/// </summary>
	public const string PREF_USERINFO = "userinfo";
	public const string KEY_ID = "id";
	public const string KEY_PASSWORD = "password";
	
	/// <summary>
	/// setFullNotice fills these notice fields and removeFullNotice clears them back to null and
	/// false.
	/// </summary>
	public static string fullNoticeTitle = null;
	public static string fullNoticeContent1 = null;
	public static string fullNoticeContent2 = null;
	public static string fullNoticeContent3 = null;
	public static string fullNoticeContent4 = null;
	public static bool fullNoticeButton = false;
	
	private static ResultLogin lastResultLogin = null;
	public static ResultImgPathList resultImgPathList = null;
	public static ResultMainmenu resultMainmenu = null;

  public static ResultMyCourse lastResultMyCourse = null;
	public static int demoPartIdx = 0;
	private static LearnInformation learnInformation = null;

	/// <summary>
	/// Returns 0 when no course result is loaded, so callers need no null check.
	/// </summary>
	public static int getActualTestCount() {
		if (lastResultMyCourse == null) {
			return 0;
		}
		return lastResultMyCourse.getActualTestCount();
	}
    public static int getCourseCount() {
        if (lastResultMyCourse == null) {
            return 0;
        }
        return lastResultMyCourse.getCourseCount();
	}
	public static int? getMember() {
	  //로그인데이터 없을 경우, 기본값은 일단 학생으로
		if(GameMain.resultSaveLogin == null) {
			return 220;
		}
		return GameMain.resultSaveLogin.getUseridx(); //로그인 회원번호 COMMONS
	}
	public static string getName() {
		//로그인데이터 없을 경우, 임시저장된 로그인 데이터 가져옴
		if(GameMain.resultSaveLogin == null) {
			return GLogin.getName();
		}
		string customName = GameMain.resultSaveLogin.getCustomName();
		//로컬에 저장된 이름 우선표출
		if(!string.IsNullOrEmpty(customName)){
			return customName;
		}
		return GLogin.getName();
	}
	/// <summary>
	/// When there is no saved login, or device login is active, the name goes to GLogin instead.
	/// googleNameFirst then takes that name, or the email when the name is null or empty.
	/// </summary>
	public static void setName(string name) {
		if(GameMain.resultSaveLogin == null || GLogin.deviceLogin){
			GLogin.googleName = name;
			GLogin.googleNameFirst = (GLogin.googleName != null && !GLogin.googleName.Equals(""))? GLogin.googleName : GLogin.googleEmail;
			return;
		}
		GameMain.resultSaveLogin.setCustomName( name ); //로그인 회원 이름 COMMONS
	}
	/// <summary>
	/// Returns a single space instead of null or empty when there is no login or no icon, so the
	/// result is never empty.
	/// </summary>
	public static string getIcon() {
		if(GameMain.resultSaveLogin == null) {
		  return " ";
		}
		string icon = GameMain.resultSaveLogin.getIcon();
		if (!string.IsNullOrEmpty(icon)) {
		  return icon;
		}
		return " ";
	}
	public static void setIcon(string icon) {
		if(GameMain.resultSaveLogin == null || GLogin.deviceLogin){
			GLogin.icon = icon;
			return;
		}
		
		GameMain.resultSaveLogin.setIcon( icon );
	}
	/// <summary>
	/// Returns an empty string when there is no saved login.
	/// </summary>
	public static string getSSID() {
		if(GameMain.resultSaveLogin == null) {
			return "";
		}
		return GameMain.resultSaveLogin.getSSID();
	}
	
	/// <summary>
	/// Example: "id" becomes "userinfo_id".
	/// </summary>
	private static string getPrefKeyName( string key ) {
		return PREF_USERINFO + "_" + key;
	}
	
	//id바로 저장 처리함. 버튼 이벤트에 바로 쓰면 됨.
	public static void setUserId(string id) {
		PlayerPrefs.SetString(getPrefKeyName(KEY_ID), id);
	}
	/// <summary>
	/// Clears the in-memory login before deleting the stored id, so both are gone.
	/// </summary>
	public static void deleteUserId() {
	GameMain.resultSaveLogin = null; //로그아웃 처리
		//GameData를 통해 ID삭제
		PlayerPrefs.DeleteKey(getPrefKeyName(KEY_ID));
	}
	
	//id 가져오기
	public static string getUserid(){
		// Passing null as the default makes a missing key come back as null rather than an empty
		// string.
		return PlayerPrefs.GetString(getPrefKeyName(KEY_ID), null);
	}
	
	//password 가져오기
	public static string getPassword(){
		return PlayerPrefs.GetString(getPrefKeyName(KEY_PASSWORD), null);
	}
	
	/** 전체 공지 텍스트 처리 */
	public static void setFullNotice( string title, string text1, string text2 = null, bool button = true ) {
		GameData.fullNoticeTitle = title;
		if ( text1 != null ) {
			List<string> splits = StringCutter.cutInHalfIfLong( text1, 20 );
			if ( splits != null && splits.Count == 1 ) {
				GameData.fullNoticeContent1 = splits[0];
				GameData.fullNoticeContent2 = null;
			} else if ( splits != null && splits.Count >= 2 ) {
				GameData.fullNoticeContent1 = splits[0];
				GameData.fullNoticeContent2 = splits[1];
			} else {
				GameData.fullNoticeContent1 = null;
				GameData.fullNoticeContent2 = null;
			}
		} else {
			GameData.fullNoticeContent1 = null;
			GameData.fullNoticeContent2 = null;
		}
		
		if ( text2 != null ) {
			List<string> splits = StringCutter.cutInHalfIfLong( text2, 20 );
			if ( splits != null && splits.Count == 1 ) {
				GameData.fullNoticeContent3 = splits[0];
				GameData.fullNoticeContent4 = null;
			} else if ( splits != null && splits.Count >= 2 ) {
				GameData.fullNoticeContent3 = splits[0];
				GameData.fullNoticeContent4 = splits[1];
			} else {
				GameData.fullNoticeContent3 = null;
				GameData.fullNoticeContent4 = null;
			}
		} else {
			GameData.fullNoticeContent3 = null;
			GameData.fullNoticeContent4 = null;
		}
		
		GameData.fullNoticeButton = button;
	}
	
	public static void removeFullNotice() {
		GameData.fullNoticeTitle = null;
		GameData.fullNoticeContent1 = null;
		GameData.fullNoticeContent2 = null;
		GameData.fullNoticeContent3 = null;
		GameData.fullNoticeContent4 = null;
		GameData.fullNoticeButton = false;
	}
  
  /// <summary>
  /// True only when a login result is stored and that result reports success.
  /// </summary>
  public static bool isLoginSucc() {
      return (lastResultLogin != null && lastResultLogin.isSucc());
  }

    public static ResultLogin getResultLogin()
    {
        return lastResultLogin;
    }

    public static void setResultLogin( ResultLogin resultLogin ) {
        GameData.lastResultLogin = resultLogin;
    }

    public static LearnInformation getLearnInformation() {
        return learnInformation;
    }

	public static void setLearnInformation(LearnInformation _learnInformation) {
		learnInformation = _learnInformation;
	}
	
	/// <summary>
	/// Does not touch the notice, image path, main menu or learning information fields.
	/// </summary>
	public static void reset() {
		lastResultLogin = null;
		lastResultMyCourse = null;
	}
}
