/*
 * Holds event-tracking constants and a send method that replaces a missing category, action or
 * label with a placeholder marker and writes the event to the debug log under TAG. The category is
 * shared static state: setEventCategory sets it, and every later send uses it.
 */
using System;
using UnityEngine;

public class EasyTrackerUtils
{
    public const String TAG = "easytracker";

    //category
    private const String NO_CATEGORY = "_NO_CATEGORY";

    //action
    public const String NO_ACTION = "_NO_ACTION";
    public const String ACTION_LOGIN = "로그인";
    public const String ACTION_LOGIN_GOOGLE = "로그인구글";
    public const String ACTION_SETTINGS = "설정";
    public const String ACTION_COURSE_POPUP = "코스선택";
    public const String ACTION_COURSE_SEARCH = "코스검색";

    public const String ACTION_COURSE = "코스학습";
    public const String ACTION_TONGTRANS = "통번역";
    public const String ACTION_TONGTRANS_DEMO = "통번역Demo";
    public const String ACTION_SHADOWING = "쉐도잉";
    public const String ACTION_ACTUAL_TEST = "복습하기";

    public const String ACTION_COURE_INI_FILE = "코스학습(ini)";
    public const String ACTION_COURSE_XML_FILE = "코스학습(xml)";
    public const String ACTION_TONGTRANS_XML_FILE = "통번역학습(xml)";
    public const String ACTION_COURE_INI_SERVER = "코스학습(server_ini)";

    //label
    public const String NO_LABEL = "_NO_LABEL";
    public const String LABEL_SELECT = "_SELECT";

    private static String eventCategory;
    public static void setEventCategory(String cat) { eventCategory = cat; }
    public static String getEventCategory() { return eventCategory; }

    /// <summary>
    /// With no category set, send(ACTION_LOGIN, null, 3) logs cat=_NO_CATEGORY, action=로그인,
    /// label=_NO_LABEL, value=3; a null value leaves the value part out.
    /// </summary>
    public static void send(String action, String label, long? value = null)
    {
        String cat = eventCategory;
        if (cat == null) cat = NO_CATEGORY;
        if (action == null) action = NO_ACTION;
        if (label == null) label = NO_LABEL;

        Log.d(TAG, "cat=" + cat + ", action=" + action + (label != null ? ", label=" + label : "")
                + (value.HasValue ? ", value=" + value : ""));
    }

}
