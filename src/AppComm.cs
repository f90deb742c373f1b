/*
 * Builds the app's server requests and parses their replies. Each public method either fills a
 * form of named fields or wraps a typed header in a NewRequest, posts it through HttpComm, and
 * delivers a parsed result to the caller's callback when the reply arrives. Callers therefore get
 * no return value and must continue inside the callback; on some failure paths the callback is
 * never called. Replies are parsed in one of two ways: raw tag text is read with TagUtils and the
 * JTag constants, and packet2 replies are read from a decoded NewHeader. Empty input becomes code
 * 901 and tag parse errors become 902, rather than exceptions. The static isTesting flag is shared
 * by all calls and redirects many endpoints to testing ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Every member is static, so the class is used without an instance and its state, isTesting, is
/// process-wide.
/// </summary>
public class AppComm {

    /// <summary>
    /// When true, the methods that check it post to the *_TEST endpoints instead. The P01 to P04
    /// and P08 calls, all packet2 calls and the LORVOLIA login ignore it, and getTestDat always
    /// uses the testing path. Because it is static and mutable, changing it affects every later
    /// request.
    /// </summary>
    public static bool isTesting = false;

    /// <summary>
    /// Login targets. getResultLogin gives LORVOLIA its own endpoint, and getResultLoginDevice
    /// accepts only RENRANIX and VELRIVEX, throwing for the others. The explicit numbers fix each
    /// value's integer form.
    /// </summary>
    public enum Site {
        PELNOTEC = 0,
        LORVOLIA = 1,
        RENRANIX = 2,
        VELRIVEX = 3,
    }

    /// <summary>
    /// Endpoint constants mostly come in pairs: a live address and a *_TEST one, chosen at call
    /// time by isTesting.
    /// </summary>
    private const string URL_LOGIN                      = "https://www.lorvofen.example/mbiXML/login.dorlebex";
    private const string URL_LOGIN_TEST                 = "https://www.lorvofen.example/flashxml/appxml/testing/login1.xml";
    private const string URL_LOGIN_LORVOLIA               = "https://school.lorvofen.example/lorvolia/service/mlogin";
    private const string URL_LOGIN_WIKI                 = "https://svc.lorvofen.example/renranix/service/mauth";
    private const string URL_LOGIN_WIKI_TEST            = "https://www.lorvofen.example/flashxml/appxml/testing/wiki_mauth.jsp";

    /// <summary>
    /// Form field names shared by several requests. Other field names are written inline at each
    /// call.
    /// </summary>
    private const string PARAM_APPNAME                  = "appname";
    private const string PARAM_USERID                   = "id";
    private const string PARAM_PASSWORD                 = "password";
    private const string PARAM_ADD                      = "add";

    private const string URL_MY_COURSE                  = "https://www.lorvofen.example/flashxml/appxml/course_mylist.jsp";
    private const string URL_MY_COURSE_TEST             = "https://www.lorvofen.example/flashxml/appxml/testing/mycourse1.xml";

    private const string PARAM_COURSEKEY                = "coursekey";
    private const string PARAM_COURSEIDX                = "courseidx";

    private const string URL_RECOMMEND_LIST             = "https://www.lorvofen.example/flashxml/appxml/recommend_list.php";
    private const string URL_RECOMMEND_LIST_TEST        = "https://www.lorvofen.example/flashxml/appxml/testing/recommend_list.php";
    private const string URL_RECOMMEND_LIST_TESTWO      = "https://www.lorvofen.example/flashxml/appxml/recommend_list1.php";

    private const string URL_PARTLIST                   = "https://www.lorvofen.example/mbiXML/partList.dorlebex";
    private const string URL_PARTLIST_TEST              = "https://www.lorvofen.example/flashxml/appxml/testing/partList1.xml";

    /// <summary>
    /// Three CMS part-list variants follow, suffixed 4, 7 and 10. Each is called by its own method
    /// with its own field set and hash layout, and all three parse the reply with the text
    /// parsePartList.
    /// </summary>
    private const string URL_PARTLIST_CMS               = "https://www.lorvofen.example/flashxml/appxml/part_list4.jsp";
    private const string URL_PARTLIST_CMS_TEST          = "https://www.lorvofen.example/flashxml/appxml/testing/part_list4.jsp";

    private const string URL_PARTLIST7_CMS              = "https://www.lorvofen.example/flashxml/appxml/part_list7.jsp";
    private const string URL_PARTLIST7_CMS_TEST         = "https://www.lorvofen.example/flashxml/appxml/testing/part_list7.jsp";

    private const string URL_PARTLIST10_CMS             = "https://www.lorvofen.example/flashxml/appxml/part_list10.jsp";
    private const string URL_PARTLIST10_CMS_TEST        = "https://www.lorvofen.example/flashxml/appxml/testing/part_list10.jsp";

    public const string TITLE_NOTICE                    = "공지사항";
    public const string IMAGE_NOTICE                    = "menu_images/box_notice.png";

    public const string URL_HOME                        = "https://www.lorvofen.example/flashxml";
    private const string URL_P01                        = "https://www.lorvofen.example/flashxml/version2/p01.jsp";
    private const string URL_P02                        = "https://www.lorvofen.example/flashxml/version2/p02.jsp";
    private const string URL_P03                        = "https://www.lorvofen.example/flashxml/version2/p03.jsp";
    private const string URL_P04                        = "https://www.lorvofen.example/flashxml/version2/p04.jsp";
    private const string URL_P05                        = "https://www.lorvofen.example/flashxml/p05.jsp";
    private const string URL_P06                        = "https://www.lorvofen.example/flashxml/p06.jsp";
    private const string URL_P07                        = "https://www.lorvofen.example/flashxml/p07.jsp";
    private const string URL_P08                        = "https://www.lorvofen.example/flashxml/p08.jsp";
    private const string URL_T01                        = "https://www.lorvofen.example/flashxml/version2/t01.jsp";

    private const string URL_APPXML_HOME                = "https://www.lorvofen.example/flashxml/appxml";
    private const string URL_APPXML2_HOME               = "https://www.lorvofen.example/flashxml/appxml2";
    private const string URL_APPXML_TESTING_HOME        = "https://www.lorvofen.example/flashxml/appxml/testing";
    private const string URL_P05_TEST                   = "https://www.lorvofen.example/flashxml/appxml/p05_test.xml";
    /// <summary>
    /// Sent as the pidx of a P05 request by getActualTestXml in place of a real part index.
    /// </summary>
    public const int PIDX_ACTUALTEST_ONLY               = 10001;

    private const string URL_MAIN_MENU                  = "https://www.lorvofen.example/flashxml/appxml/appcheck.jsp";
    private const string URL_MAIN_MENU_TEST             = "https://www.lorvofen.example/flashxml/appxml/testing/appcheck.jsp";

    private const string URL_PURCHASE                   = "https://www.lorvofen.example/flashxml/appxml/purchase.jsp";
    private const string URL_PURCHASE_TEST              = "https://www.lorvofen.example/flashxml/appxml/testing/purchase.jsp";

    private const string URL_APPMENU                    = "https://www.lorvofen.example/flashxml/appxml/appmenu.jsp";
    private const string URL_APPMENU_TEST               = "https://www.lorvofen.example/flashxml/appxml/testing/appmenu.jsp";

    private const string URL_WORDLIST                   = "https://www.lorvofen.example/flashxml/appxml/word_list.jsp";
    private const string URL_WORDLIST_TEST              = "https://www.lorvofen.example/flashxml/appxml/testing/word_list.jsp";

    private const string URL_COURSE_ADD                 = "https://www.lorvofen.example/flashxml/appxml/course_add4.jsp";
    private const string URL_COURSE_ADD_TEST            = "https://www.lorvofen.example/flashxml/appxml/testing/course_add4.jsp";
    private const string URL_COURSE_REMOVE              = "https://www.lorvofen.example/flashxml/appxml/course_remove.jsp";
    private const string URL_COURSE_REMOVE_TEST         = "https://www.lorvofen.example/flashxml/appxml/testing/course_remove.jsp";

    private const string URL_COUPON_CONSUME             = "https://www.lorvofen.example/flashxml/appxml/coupon_consume.jsp";
    private const string URL_COUPON_CONSUME_TEST        = "https://www.lorvofen.example/flashxml/appxml/testing/coupon_consume.jsp";

    private const string URL_IMGPATH_LIST               = "https://www.lorvofen.example/flashxml/appxml/wordgroup_imgpath_list.jsp";
    private const string URL_IMGPATH_LIST_TEST          = "https://www.lorvofen.example/flashxml/appxml/testing/wordgroup_imgpath_list.jsp";

    private const string URL_IMGPATH_CACHE_LIST         = "https://www.lorvofen.example/flashxml/appxml/wordgroup_imgpath_cache_list.jsp";
    private const string URL_IMGPATH_CACHE_LIST_TEST    = "https://www.lorvofen.example/flashxml/appxml/testing/wordgroup_imgpath_cache_list.jsp";

    private const string URL_COURSE_SEARCH2             = "https://www.lorvofen.example/flashxml/appxml/course_search4.jsp";
    private const string URL_COURSE_SEARCH2_TEST        = "https://www.lorvofen.example/flashxml/appxml/testing/course_search4.jsp";

    private const string URL_APPLOG                     = "https://www.lorvofen.example/flashxml/appxml/applog.php";
    private const string URL_APPLOG_TEST                = "https://www.lorvofen.example/flashxml/appxml/testing/applog.php";

    /// <summary>
    /// The single endpoint for every NewRequest exchange. What is asked travels in the header
    /// inside the request XML, and this address never switches with isTesting.
    /// </summary>
    public  const string URL_PACKET2 = "https://www.lorvofen.example/flashxml/appxml2/packet2_mc.jsp";

    private const string sdf = "yyyy-MM-dd hh:mm:ss";

    /// <summary>
    /// Status codes that callers compare through isSucc. Codes 901 and 902 are not server codes
    /// here: the parsers produce them locally for empty input and for tag parse failures.
    /// </summary>
    public const string CODE_SUCCESS = "000";
    public const string CODE_SUCCESS2 = "00";
    public const string CODE_NOCOURSE = "201";

    /// <summary>
    /// Tag descriptors passed to TagUtils lookups. The public ones cover the reply status and text,
    /// which other code also reads.
    /// </summary>
    public static readonly JTag Tag_CODE = new JTag("code");
    public static readonly JTag Tag_MSG = new JTag("msg");
    public static readonly JTag Tag_MESSAGE = new JTag("message");

    private static readonly JTag Tag_MEMBER                         = new JTag("member");
    private static readonly JTag Tag_EMAIL                          = new JTag("email");
    private static readonly JTag Tag_NO                             = new JTag("no");
    private static readonly JTag Tag_NAME                           = new JTag("name");
    private static readonly JTag Tag_NICKNAME                       = new JTag("nickname");
    private static readonly JTag Tag_USERIDX                        = new JTag("useridx");
    private static readonly JTag Tag_USERNAME                       = new JTag("username");
    private static readonly JTag Tag_BRANCHCODE                     = new JTag("branchcode");
    private static readonly JTag Tag_BRANCHNAME                     = new JTag("branchname");

    private static readonly JTag Tag_PLANS                          = new JTag("plans");
    private static readonly JTag Tag_PLAN                           = new JTag("plan");
    private static readonly JTag Tag_ENDDATE                        = new JTag("enddate");

    private static readonly JTag Tag_COURSE                         = new JTag("course");
    private static readonly JTag Tag_COURSETYPE                     = new JTag("coursetype");
    private static readonly JTag Tag_COURSEGRADE                    = new JTag("coursegrade");
    private static readonly JTag Tag_INDEX                          = new JTag("index");
    private static readonly JTag Tag_STUDY_START                    = new JTag("study_start");
    private static readonly JTag Tag_STUDY_END                      = new JTag("study_end");
    private static readonly JTag Tag_DDAY                           = new JTag("dday");
    private static readonly JTag Tag_RATE                           = new JTag("rate");
    private static readonly JTag Tag_GRADE                          = new JTag("grade");
    private static readonly JTag Tag_RESTUDY                        = new JTag("restudy");
    private static readonly JTag Tag_DIRECT_PART                    = new JTag("direct_part");
    private static readonly JTag Tag_WPART                          = new JTag("wpart");
    private static readonly JTag Tag_PART                           = new JTag("part");
    private static readonly JTag Tag_STATUS                         = new JTag("status");
    private static readonly JTag Tag_SHORTRATE                      = new JTag("shortrate");
    private static readonly JTag Tag_MAXCONCNT                      = new JTag("maxconcnt");
    private static readonly JTag Tag_ISFLOATING                     = new JTag("isfloating");

    private static readonly JTag Tag_ACTUAL_TEST                    = new JTag("actual_test");
    private static readonly JTag Tag_WORDNUM                        = new JTag("wordnum");
    private static readonly JTag Tag_VIDEO                          = new JTag("video");
    private static readonly JTag Tag_URL                            = new JTag("url");

    private static readonly JTag Tag_CON                            = new JTag("con");
    private static readonly JTag Tag_CONIDX                         = new JTag("conidx");
    private static readonly JTag Tag_MENUTYPE                       = new JTag("menutype"); 
    private static readonly JTag Tag_SEQ                            = new JTag("seq");

    private static readonly JTag Tag_BASICTIMES                     = new JTag("basicTimes");
    private static readonly JTag Tag_BASICSTATUS                    = new JTag("basicstatus");
    private static readonly JTag Tag_WORDLIST                       = new JTag("wordlist");

    private static readonly JTag Tag_RCMMANLIST                     = new JTag("RcmManList");
    private static readonly JTag Tag_RCMMAN                         = new JTag("RcmMan");
    private static readonly JTag Tag_YEAR                           = new JTag("year");
    private static readonly JTag Tag_DATE                           = new JTag("date");

    private static readonly JTag Tag_MENU                           = new JTag("menu");

    private static readonly JTag Tag_EXTRA                          = new JTag("extra");
    private static readonly JTag Tag_EXTRA_MASTERPHONE              = new JTag("master_phone");

    /// <summary>
    /// Classifies a course by the first character of its decimal form, so 9005 gives true and 1905
    /// gives false. A null courseidx becomes an empty string and yields false. A negative number
    /// starts with '-' and also yields false.
    /// </summary>
    public static bool isTestCourse(int? courseidx)
    {
        return courseidx.ToString().StartsWith("9");
    }

    /// <summary>
    /// Searches the text for an exact opening and closing pair of the list tag first. If the list's
    /// opening tag is present, the answer depends only on its closing tag and the single-item tag
    /// is never checked. Otherwise the same pair test is made for the single-item tag.
    /// </summary>
    public static bool isRcmManList(string xml)
    {
        if (xml.IndexOf("<" + Tag_RCMMANLIST + ">") >= 0)
        {
            return xml.IndexOf("</" + Tag_RCMMANLIST + ">") >= 0;
        }
        if (xml.IndexOf("<" + Tag_RCMMAN + ">") >= 0)
        {
            return xml.IndexOf("</" + Tag_RCMMAN + ">") >= 0;
        }
        return false;
    }

    /// <summary>
    /// Fetches a raw .dat file named after the course index from the testing base path, for example
    /// 9001.dat for course 9001, whatever isTesting says. The body is passed to the callback
    /// unparsed.
    /// </summary>
    public static void getTestDat(int courseidx, Action<string> callback) {

        string url = URL_APPXML_TESTING_HOME + "/" + courseidx.ToString() + ".dat";

        HttpComm.sendGet(url, (string xml) =>
        {
            callback(xml);
        });

    }

    /// <summary>
    /// Posts a P01 request to the live endpoint only and wraps the reply text in BasicXml. The
    /// fields go in P01request's order: app name first, then the version code.
    /// </summary>
    public static void getBasicXml(string appname, int versionCode, string device, int uid, int pidx, string restudy, string grade, Action<BasicXml> callback)
    {
            HttpComm.sendPost(URL_P01, new P01request(appname, versionCode.ToString(), device, uid, pidx, restudy, grade).toXml(), new Action<string>((string xml) =>
            {
                callback(new BasicXml(xml));
            }));

    }

    /// <summary>
    /// Convenience overload that takes the part index (wpart), the restudy flag and the grade from
    /// the course's direct part. The null checks run before any request, so a missing course or
    /// direct part throws IOException synchronously to the caller, not through the callback.
    /// </summary>
    public static void getBasicXml(string appname, int versionCode, string device, int uid, ResultCourse resultCourse, Action<BasicXml> callback)
    {

        if (resultCourse != null) { 

            if (resultCourse.resultDirectPart == null)
            {
                throw new IOException("resultCourse.resultDirectPart is null");
            }
                getBasicXml(appname, versionCode, device, uid, resultCourse.resultDirectPart.wpart, resultCourse.resultDirectPart.restudy, resultCourse.resultDirectPart.grade, new Action<BasicXml>((BasicXml basicXml) =>
            {
                callback(basicXml);
            }));

        }
        else
        {
            throw new IOException("resultCourse is null");
        }
    }

    /// <summary>
    /// Posts a P05 request to the live or test endpoint and wraps the reply in DeeperXml.
    /// P05request takes the version code before the app name, the reverse of P01request, so
    /// argument order matters when editing either call.
    /// </summary>
    public static void getDeeperXml(string appname, int versionCode, string device, int uid, int pidx, string restudy, string entrylist, Action<DeeperXml> callback)
    {
        HttpComm.sendPost((isTesting) ? URL_P05_TEST : URL_P05, new P05request(versionCode.ToString(), appname, device, uid, pidx, restudy, entrylist).toXml(), new Action<string>((string xml) =>
            {
                callback(new DeeperXml(xml));
            }));

    }

    /// <summary>
    /// Requests the actual-test content by sending the fixed PIDX_ACTUALTEST_ONLY index with
    /// restudy "N" and an empty entry list.
    /// </summary>
    public static void getActualTestXml(string appname, int versionCode, string device, int uid, Action<DeeperXml> callback)
    {
        getDeeperXml(appname, versionCode, device, uid, PIDX_ACTUALTEST_ONLY, "N", "", new Action<DeeperXml>((DeeperXml deeperXml) =>
        {
            callback(deeperXml);
        }));

    }

    /// <summary>
    /// The P02, P03, P04 and P08 overloads differ only in endpoint. Each posts the request XML and
    /// wraps the reply in ResponseXml, with no status check at this level.
    /// </summary>
    public static void getResponse(P02request request, Action<ResponseXml> callback)
    {

        HttpComm.sendPost(URL_P02, request.toXml(), new Action<string>((string xml) =>
        {
            callback(new ResponseXml(xml));
        }));


    }

    public static void getResponse(P03request request, Action<ResponseXml> callback)
    {

        HttpComm.sendPost(URL_P03, request.toXml(), new Action<string>((string xml) =>
        {
            callback(new ResponseXml(xml));
        }));


    }

    public static void getResponse(P04request request, Action<ResponseXml> callback)
    {
        HttpComm.sendPost(URL_P04, request.toXml(), new Action<string>((string xml) =>
        {
            callback(new ResponseXml(xml));
        }));
    }

    public static void getResponse(P08request request, Action<ResponseXml> callback)
    {
        HttpComm.sendPost(URL_P08, request.toXml(), new Action<string>((string xml) =>
        {
            callback(new ResponseXml(xml));
        }));
    }

    /// <summary>
    /// Decodes the reply into request.header. M02 headers are passed on whatever their code, which
    /// lets getResultSearch, getLibraryMenu and getResultAppmenu build their own error results.
    /// Other headers reach the callback only on success; on failure the callback gets null and the
    /// server message goes to Notice. When HttpComm delivers null text, the callback is not called
    /// at all.
    /// </summary>
    public static void getResponse(NewRequest request, Action<NewHeader> callback)
    {
        HttpComm.sendPost(URL_PACKET2, request.toXml(), (string xml) =>
        {
            if (xml != null) {

                // fromXml fills request.header from the reply, so the checks below read the
                // decoded header rather than the raw text.
                request.fromXml(xml);

                if(request.header as M02Header != null)
                {
                    callback(request.header);
                }
                else if (isSucc(request.header.ServiceError.code))
                {
                    callback(request.header);
                }
                else
                {
                    // The callback runs before Notice, so the caller handles the null result
                    // before the notice is drawn.
                    callback(null);
                    Notice(request.header.ServiceError);
                }

            }

        }, true);
    }

    /// <summary>
    /// Same as the NewHeader overload of getResponse, but without the M02 exception: every header
    /// type needs a success code to reach the callback.
    /// </summary>
    public static void getResponse2(NewRequest request, Action<NewHeader> callback)
    {
        HttpComm.sendPost(URL_PACKET2, request.toXml(), (string xml) =>
        {
            if (xml != null) {

                request.fromXml(xml);

                if (isSucc(request.header.ServiceError.code))
                {
                    callback(request.header);
                }
                else
                {
                    callback(null);
                    Notice(request.header.ServiceError);
                }

            }
        }, true);
    }

    /// <summary>
    /// Same success and failure split as getResponse2. The only difference is the two extra
    /// HttpComm arguments: a second true flag and the optional showMessage text.
    /// </summary>
    public static void getResponse3(NewRequest request, Action<NewHeader> callback, string showMessage = null)
    {
        HttpComm.sendPost(URL_PACKET2, request.toXml(), (string xml) =>
        {
            if(xml != null) {
                request.fromXml(xml);

                if (isSucc(request.header.ServiceError.code))
                {
                    callback(request.header);
                }
                else
                {
                    callback(null);
                    Notice(request.header.ServiceError);
                }
            }

        }, true, true, showMessage);
    }

    /// <summary>
    /// Reports only success or failure, showing the server message on failure. Unlike the other
    /// packet2 helpers, it passes false as the third HttpComm argument.
    /// </summary>
    public static void getResponse(NewRequest request, Action<bool> callback)
    {
        HttpComm.sendPost(URL_PACKET2, request.toXml(), (string xml) =>
        {
            if (xml != null)
            {
                request.fromXml(xml);

                if (isSucc(request.header.ServiceError.code))
                {
                    callback(true);
                }
                else
                {
                    callback(false);
                    Notice(request.header.ServiceError);
                }
            }
            
        }, false);
    }

    /// <summary>
    /// Identical to the bool overload of getResponse, except that it passes true to HttpComm.
    /// </summary>
    public static void getResponse2(NewRequest request, Action<bool> callback)
    {
        HttpComm.sendPost(URL_PACKET2, request.toXml(), (string xml) =>
        {
            if (xml != null)
            {
                request.fromXml(xml);
                if (isSucc(request.header.ServiceError.code))
                {
                    callback(true);
                }
                else
                {
                    callback(false);
                    Notice(request.header.ServiceError);
                }
            }

        }, true);
    }

    /// <summary>
    /// Stores the server message as the full notice with an empty title. It redraws only when a
    /// ScreenMain instance exists; otherwise only the stored notice changes.
    /// </summary>
    private static void Notice(ServiceError error)
    {
        GameData.setFullNotice("", error.message);

        if (Screenton<ScreenMain>.Instance != null)
        {
            Screenton<ScreenMain>.Instance.drawNotice();
        }
    }

    /// <summary>
    /// Reads the raw reply instead of the decoded header and decides success from its code tag. On
    /// success it tries to convert useridx to an integer and passes it on with the msg text. On
    /// failure the callback still runs, with null and the msg text. utf8 is forwarded to HttpComm.
    /// </summary>
    public static void getResponse(NewRequest request, Action<int?, string> callback, bool utf8 = false)
    {
        HttpComm.sendPost(URL_PACKET2, request.toXml(), new Action<string>((string xml) =>
        {
            if (MenuParser.isSucc(TagUtils.getInside(xml, new JTag("code"))))
            {
                int? useridx = null;
                // A useridx that fails conversion is swallowed here and leaves useridx null, so
                // the msg text is still delivered.
                try
                {
                    useridx = Convert.ToInt32(TagUtils.getInside(xml, new JTag("useridx")));
                }
                catch {
                }
                callback(useridx, TagUtils.getInside(xml, new JTag("msg")));
            }
            else
            {
                callback(null, TagUtils.getInside(xml, new JTag("msg")));
            }
        }), utf8);
    }

    /// <summary>
    /// Decodes the header, but decides success from the raw code tag. It then returns the text of
    /// every occurrence of the given tag. A failure code yields an empty list, so callers cannot
    /// tell a failure from a reply with no matches.
    /// </summary>
    public static void getResponse(NewRequest request, JTag tag, Action<List<string>> callback)
    {
        HttpComm.sendPost(URL_PACKET2, request.toXml(), new Action<string>((string xml) =>
        {

            request.fromXml(xml);

            if (MenuParser.isSucc(TagUtils.getInside(xml, new JTag("code"))))
            {
                callback(TagUtils.getInsideList(xml, tag));
            }
            else
            {
                callback(new List<string>());
            }
        }));
    }

    /// <summary>
    /// Sends a usage record with no callback, as fire-and-forget. Only non-null arguments become
    /// form fields, but the ss hash below is computed over all five values either way.
    /// </summary>
    public static void writeAppLog(string appname, int? appver, string device, string deviceos, int? uid, string actname, string actcat, string acthead, string actbody)
    {
        var props = new Properties();

        if(appname != null) { props.Add(PARAM_APPNAME, appname); }
        if(appver != null) { props.Add("appver", appver.ToString()); }
        if(device != null) { props.Add("device", device); }
        if(deviceos != null) { props.Add("deviceos", deviceos); }
        if(uid != null) { props.Add("uid", uid.ToString()); }
        if(actname != null) { props.Add("actname", actname); }
        if(actcat != null) { props.Add("actcat", actcat); }
        if(acthead != null) { props.Add("acthead", acthead); }
        if(actbody != null) { props.Add("actbody", actbody); }

        // Null parts become empty text in the join, and acthead is preceded by a double
        // underscore. For example, uid 7, actname "open", actcat "menu", acthead "h" and actbody
        // "b" hash the string "7_open_menu__h_b". ss is added only when the hash call returns a
        // value.
        var ss = HashUtils.toMd5(uid.ToString() + "_" + actname + "_" + actcat + "__" + acthead + "_" + actbody, "UTF-8");
        if (ss != null) { props.Add("ss", ss); }

        HttpComm.sendPost((isTesting) ? URL_APPLOG_TEST : URL_APPLOG, props);
    }

    /// <summary>
    /// Turns a login reply into ResultLoginDorlebex. Blank input gives 901, a failure code returns
    /// just the header, and a TagParseException in the main fields gives 902 carrying the exception
    /// text.
    /// </summary>
    private static ResultLoginDorlebex parseLogin(string b)
    {
        if (b == null || string.IsNullOrEmpty(b.Trim()))
        {
            return new ResultLoginDorlebex(new ResultHeader("901", "파싱할 데이타가 없습니다."));
        }
        else
        {
            try
            {
                string code = TagUtils.getInside(b, Tag_CODE);
                string message = TagUtils.getInside(b, Tag_MESSAGE);

                // Member details are read only on success, so error replies need not carry them.
                if (!AppComm.isSucc(code))
                {
                    return new ResultLoginDorlebex(new ResultHeader(code, message));
                }

                int member = TagUtils.getInsideInt(b, Tag_MEMBER);
                string email = TagUtils.getInside(b, Tag_EMAIL);
                string name = TagUtils.getInside(b, Tag_NAME);
                string nickname = TagUtils.getInside(b, Tag_NICKNAME);

                List<Plan> planList = new List<Plan>();

                // The plan list is optional. A missing or malformed plans block is ignored and
                // leaves the list empty, or holding whatever plans were read before the error.
                try {
                    string planListXml = TagUtils.getInside(b, Tag_PLANS);
                    List<string> items = TagUtils.getInsideList(planListXml, Tag_PLAN);
                    foreach (var item in items)
                    {
                        string x_name = TagUtils.getInside(item, Tag_NAME);
                        string x_date = TagUtils.getInside(item, Tag_ENDDATE);

                        // A plan without a name is skipped; a missing end date is kept as whatever
                        // getInside returned.
                        if (x_name != null)
                        {
                            planList.Add(new Plan(x_name, x_date));
                        }

                    }
                }
                catch (TagParseException) {
                }
                return new ResultLoginDorlebex(new ResultHeader(code, message), member, email, name, nickname, planList);

            }
            catch (TagParseException e)
            {
                return new ResultLoginDorlebex(new ResultHeader("902", e.Message));
            }
        }
    }

    /// <summary>
    /// Each course tag yields a ResultCourse, and its direct_part subtag is parsed separately into
    /// a ResultDirectPart. The raw text b is kept in every result, including error results. A
    /// TagParseException in any course fails the whole parse with 902.
    /// </summary>
    public static ResultMyCourse parseMyCourse(string b)
    {
        if (b == null || b.Trim() == string.Empty)
        {
            return new ResultMyCourse(new ResultHeader("901", "No data to parse."), b);
        }
        else
        {
            try
            {
                string code = TagUtils.getInside(b, Tag_CODE);
                string message = TagUtils.getInside(b, Tag_MESSAGE);

                if (!AppComm.isSucc(code))
                {
                    return new ResultMyCourse(new ResultHeader(code, message), b);
                }

                List<string> items = TagUtils.getInsideList(b, Tag_COURSE);
                List<ResultCourse> courseList = new List<ResultCourse>();
                foreach (var item in items)
                {
                    int x_index = TagUtils.getInsideInt(item, Tag_INDEX);
                    string x_name = TagUtils.getInside(item, Tag_NAME);
                    string x_coursetype = TagUtils.getInside(item, Tag_COURSETYPE);
                    string x_coursegrade = TagUtils.getInside(item, Tag_COURSEGRADE);
                    DateTime x_studyStart = TagUtils.getInsideDate(item, Tag_STUDY_START);
                    DateTime x_studyEnd = TagUtils.getInsideDate(item, Tag_STUDY_END);
                    string x_dday = TagUtils.getInside(item, Tag_DDAY);
                    int x_rate = TagUtils.getInsideInt(item, Tag_RATE);
                    string x_grade = TagUtils.getInside(item, Tag_GRADE);
                    string x_restudy = TagUtils.getInside(item, Tag_RESTUDY);
                    string x_directPart = TagUtils.getInside(item, Tag_DIRECT_PART);
                    // wpart, part, grade, restudy and status are read from the direct_part
                    // fragment only, so the course-level grade and restudy above do not interfere
                    // with them.
                    int x_wpart = TagUtils.getInsideInt(x_directPart, Tag_WPART);
                    int x_part = TagUtils.getInsideInt(x_directPart, Tag_PART);
                    string x_grade2 = TagUtils.getInside(x_directPart, Tag_GRADE);
                    string x_restudy2 = TagUtils.getInside(x_directPart, Tag_RESTUDY);
                    string x_status = TagUtils.getInside(x_directPart, Tag_STATUS);
                    // shortrate, maxconcnt and isfloating are given fallback values in the call
                    // (1, 0 and false), unlike the fields above.
                    float x_shortrate = TagUtils.getInsideFloat(x_directPart, Tag_SHORTRATE, 1f);

                    int x_maxconcnt = TagUtils.getInsideInt(x_directPart, Tag_MAXCONCNT, 0);
                    bool x_isfloating = TagUtils.getInsideBoolean(x_directPart, Tag_ISFLOATING, false);

                    ResultDirectPart resultDirectPart = new ResultDirectPart(x_wpart, x_part, x_grade2, x_restudy2, x_status, x_shortrate, x_maxconcnt, x_isfloating);

                    ResultCourse resultCourse = new ResultCourse(x_index, x_name, x_coursetype, x_coursegrade, x_studyStart, x_studyEnd, x_dday, x_rate, x_grade, x_restudy, resultDirectPart);

                    courseList.Add(resultCourse);
                }

                ResultActual resultActual = null;
                // The actual_test block is optional. If it is absent or malformed, resultActual
                // stays null and the courses are still returned.
                try
                {
                    string x_actualtest = TagUtils.getInside(b, Tag_ACTUAL_TEST);
                    string x_status = TagUtils.getInside(x_actualtest, Tag_STATUS);
                    int x_part = TagUtils.getInsideInt(x_actualtest, Tag_PART);
                    string x_grade = TagUtils.getInside(x_actualtest, Tag_GRADE);
                    int x_wordnum = TagUtils.getInsideInt(x_actualtest, Tag_WORDNUM);

                    resultActual = new ResultActual(x_status, x_part, x_grade, x_wordnum);
                }
                catch (TagParseException) {}

                return new ResultMyCourse(new ResultHeader(code, message), courseList, resultActual, b);

            }
            catch (TagParseException e)
            {
                return new ResultMyCourse(new ResultHeader("902", e.Message), b);
            }
        }
    }

    /// <summary>
    /// Header-based variant. Only bookidx and bookname come from each goal node. Every other course
    /// and direct-part field is a fixed placeholder, and both study dates are set to the current
    /// time. resultActual is always built from empty values, so unlike the text parser it is never
    /// null here.
    /// </summary>
    public static ResultMyCourse parseMyCourse(L02Header header)
    {

        try
        {
            if (!isSucc(header.ServiceError.code))
            {
                return new ResultMyCourse(new ResultHeader(header.ServiceError.code, header.ServiceError.message), header.XmlString);
            }

            List<ResultCourse> courseList = new List<ResultCourse>();

            // A missing goal list leaves courseList empty, and the result still carries the
            // server's success code.
            if (header.GoalNodeList != null) { 

                for (int i = 0; i < header.GoalNodeList.Count; i++)
                {
                    var child = header.GetChildNode(header.GoalNodeList, i);

                    int x_index = (int)header.GetIntegerValue(child, "bookidx");
                    string x_name = header.GetStringValue(child, "bookname");
                    string x_coursetype = "";
                    string x_coursegrade = "";
                    DateTime x_studyStart = DateTime.Now;
                    DateTime x_studyEnd = DateTime.Now;
                    string x_dday = "";
                    int x_rate = 0;
                    string x_grade = "";
                    string x_restudy = "";

                    int x_wpart = 0;
                    int x_part = 0;
                    string x_grade2 = "";
                    string x_restudy2 = "";
                    string x_status = "";
                    float x_shortrate = 0f;
                    int x_maxconcnt = 0;
                    bool x_isfloating = false;

                    ResultDirectPart resultDirectPart = new ResultDirectPart(x_wpart, x_part, x_grade2, x_restudy2, x_status, x_shortrate, x_maxconcnt, x_isfloating);

                    ResultCourse resultCourse = new ResultCourse(x_index, x_name, x_coursetype, x_coursegrade, x_studyStart, x_studyEnd, x_dday, x_rate, x_grade, x_restudy, resultDirectPart);

                    courseList.Add(resultCourse);
                }
            }

            ResultActual resultActual = null;
            try
            {
                string x_status = "";
                int x_part = 0;
                string x_grade = "";
                int x_wordnum = 0;

                resultActual = new ResultActual(x_status, x_part, x_grade, x_wordnum);
            }
            catch (TagParseException) { }

            return new ResultMyCourse(new ResultHeader(header.ServiceError.code, header.ServiceError.message), courseList, resultActual, header.XmlString);

        }
        catch (TagParseException e)
        {
            return new ResultMyCourse(new ResultHeader("902", e.Message), header.XmlString);
        }
    }

    /// <summary>
    /// Builds a ResultPartList from three node lists (parts, videos and con entries) plus the book
    /// info. A missing list is skipped and its result list stays empty. A failure code returns only
    /// the header.
    /// </summary>
    private static ResultPartList parsePartList(L05Header header)
    {
        try
        {
            if (!isSucc(header.ServiceError.code))
            {
                return new ResultPartList(new ResultHeader(header.ServiceError.code, header.ServiceError.message));
            }

            List<ResultPart> content = new List<ResultPart>();
            if (header.PartList != null)
            {
                for (int i = 0; i < header.PartList.Count; i++)
                {
                    var child = header.GetChildNode(header.PartList, i);

                    int x_index = (int)header.GetIntegerValue(child, "partidx");
                    int x_seq = (int)header.GetIntegerValue(child, "seq");
                    string x_name = header.GetStringValue(child, "name");
                    string x_basicStatus = header.GetStringValue(child, "basicstatus");
                    string x_wordlist = header.GetStringValue(child, "wordlist");
                    int? x_rate = header.GetIntegerValue(child, "rate");
                    string x_grade = header.GetStringValue(child, "grade");
                    string x_restudy = header.GetStringValue(child, "restudy");

                    // Status and basic times are filled with an empty string and 0. A missing rate
                    // becomes 0.
                    ResultPart resultItem = new ResultPart(x_index, x_name, x_seq, "", 0, x_basicStatus, x_wordlist, (x_rate != null) ? (int)x_rate : 0, x_grade, x_restudy);

                    content.Add(resultItem);
                }
            }

            List<ResultVideo> liveContent = new List<ResultVideo>();
            if (header.VideoList != null)
            {
                for (int i = 0; i < header.VideoList.Count; i++)
                {
                    var child = header.GetChildNode(header.VideoList, i);

                    string x_name = header.GetStringValue(child, "name");
                    string x_url = header.GetStringValue(child, "url");

                    ResultVideo resultItem = new ResultVideo(x_name, x_url);

                    liveContent.Add(resultItem);
                }
            }

            List<ResultCon> conContent = new List<ResultCon>();
            if (header.ConList != null)
            {
                for (int i = 0; i < header.ConList.Count; i++)
                {
                    var child = header.GetChildNode(header.ConList, i);

                    // A missing no becomes 0, and conidx is parsed with 0 as the fallback. An
                    // unknown or missing menutype falls back to APPTEXT on the next line.
                    int? x_no = header.GetIntegerValue(child, "no");
                    string x_name = header.GetStringValue(child, "name");
                    string x_conidx = header.GetStringValue(child, "conidx");
                    MenuType x_menutype = MenuType.get(header.GetStringValue(child, "menutype"));
                    if (x_menutype == null) { x_menutype = MenuType.APPTEXT; }

                    ResultCon resultItem = new ResultCon((x_no != null) ? (int)x_no : 0, x_name, StringUtils.parseInteger(x_conidx, 0), x_menutype);

                    conContent.Add(resultItem);
                }
            }
            // Sorted by no, ascending, so entries that lacked a no (now 0) come first. For
            // example, nos 3, 0, 1 become 0, 1, 3.
            conContent.Sort((ResultCon a, ResultCon b) => a.no.CompareTo(b.no));

            ResultHeader resultHeader = new ResultHeader(header.ServiceError.code, header.ServiceError.message);

            // Book info is optional: a TagParseException here keeps the plain header without the
            // extra info.
            try
            {
                string x_bookname = header.GetStringValue(header.BookInfo, "bookname");
                string x_seriesname = header.GetStringValue(header.BookInfo, "seriesname");
                int? x_seriesidx = header.GetIntegerValue(header.BookInfo, "seriesidx");
                // A missing part count or word count becomes 0, while seriesidx, arlevel and rate
                // stay nullable.
                int x_partcnt = header.GetIntegerValue(header.BookInfo, "partcnt") ?? 0;
                int x_wordcnt = header.GetIntegerValue(header.BookInfo, "wordcnt") ?? 0;
                float? x_arlevel = header.GetFloatValue(header.BookInfo, "arlevel");
                string x_lexile = header.GetStringValue(header.BookInfo, "lexile");

                int? x_rate = header.GetIntegerValue(header.BookInfo, "rate");
                bool? x_canbookmark = header.GetBooleanValue(header.BookInfo, "canbookmark");

                // The four fields after lexile (course code and the three map URLs) are passed as
                // empty strings. An arlevel of 0 is stored as null.
                resultHeader.setAddInfo(x_bookname, x_seriesname, x_seriesidx, x_partcnt, x_wordcnt, (x_arlevel == 0) ? null : x_arlevel, x_lexile, "", "", "", "", x_rate, x_canbookmark);
            }
            catch (TagParseException) { }
            

            return new ResultPartList(resultHeader, content, liveContent, conContent);

        }
        catch (TagParseException e)
        {
            return new ResultPartList(new ResultHeader("902", e.Message));
        }
    }

    /// <summary>
    /// Text variant of the part-list parser, shared by the dorlebex and CMS endpoints. Blank input
    /// gives 901 and a failure code returns only the header. Parts, videos and con entries are then
    /// read from their tags. A TagParseException in any item of those lists fails the whole parse
    /// with 902; the book fields at the end are optional.
    /// </summary>
    private static ResultPartList parsePartList(string b)
    {
        if (b == null || b.Trim() == string.Empty)
        {
            return new ResultPartList(new ResultHeader("901", "No data to parse."));
        }
        else
        {
            try
            {
                string code = TagUtils.getInside(b, Tag_CODE);
                string message = TagUtils.getInside(b, Tag_MESSAGE);

                if (!AppComm.isSucc(code))
                {
                    return new ResultPartList(new ResultHeader(code, message));
                }

                List<string> items = TagUtils.getInsideList(b, Tag_PART);
                List<ResultPart> content = new List<ResultPart>();
                foreach (var item in items)
                {
                    int x_index = TagUtils.getInsideInt(item, Tag_INDEX);
                    int x_seq = TagUtils.getInsideInt(item, Tag_SEQ);
                    // A part without a name gets "Part " plus its seq, so seq 3 becomes "Part 3".
                    string x_name = TagUtils.getInsideString(item, Tag_NAME, "Part " + x_seq);
                    string x_status = TagUtils.getInside(item, Tag_STATUS);
                    int x_basicTimes = TagUtils.getInsideInt(item, Tag_BASICTIMES);
                    string x_basicStatus = TagUtils.getInside(item, Tag_BASICSTATUS);
                    string x_wordlist = TagUtils.getInside(item, Tag_WORDLIST);
                    int x_rate = TagUtils.getInsideInt(item, Tag_RATE, 0);
                    string x_grade = TagUtils.getInside(item, Tag_GRADE);
                    string x_restudy = TagUtils.getInside(item, Tag_RESTUDY);

                    ResultPart resultItem = new ResultPart(x_index, x_name, x_seq, x_status, x_basicTimes, x_basicStatus, x_wordlist, x_rate, x_grade, x_restudy);

                    content.Add(resultItem);
                }

                List<string> items2 = TagUtils.getInsideList(b, Tag_VIDEO);
                List<ResultVideo> liveContent = new List<ResultVideo>();

                foreach (var item in items2)
                {
                    string x_name = TagUtils.getInside(item, Tag_NAME);
                    string x_url = TagUtils.getInside(item, Tag_URL);

                    ResultVideo resultItem = new ResultVideo(x_name, x_url);

                    liveContent.Add(resultItem);
                }

                List<string> items3 = TagUtils.getInsideList(b, Tag_CON);
                List<ResultCon> conContent = new List<ResultCon>();

                foreach (var item in items3)
                {
                    int x_no = TagUtils.getInsideInt(item, Tag_NO);
                    string x_name = TagUtils.getInside(item, Tag_NAME);
                    string x_conidx = TagUtils.getInside(item, Tag_CONIDX);

                    MenuType x_menutype = MenuType.get(TagUtils.getInside(item, Tag_MENUTYPE));
                    if(x_menutype == null) { x_menutype = MenuType.APPTEXT; }

                    ResultCon resultItem = new ResultCon(x_no, x_name, StringUtils.parseInteger(x_conidx, 0), x_menutype);

                    conContent.Add(resultItem);
                }

                // Same ordering rule as the header parser: con entries ascend by no.
                conContent.Sort((ResultCon a, ResultCon other) => a.no.CompareTo(other.no));

                ResultHeader resultHeader = new ResultHeader(code, message);

                try
                {

                    string x_bookname = TagUtils.getInside(b, new JTag("title"));
                    string x_seriesname = TagUtils.getInside(b, new JTag("series"));
                    int? x_seriesidx = TagUtils.getInsideInt(b, new JTag("seriesidx"));
                    int x_partcnt = TagUtils.getInsideInt(b, new JTag("partcnt"));
                    int x_wordcnt = TagUtils.getInsideInt(b, new JTag("wordcnt"));
                    float? x_arlevel = TagUtils.getInsideFloat(b, new JTag("arlevel"), 0f);
                    string x_lexile = TagUtils.getInsideString(b, new JTag("lexile"), null);

                    string x_coursecode = TagUtils.getInsideString(b, new JTag("coursecode"), null);
                    string x_mapurl = TagUtils.getInsideString(b, new JTag("mapurl"), null);
                    string x_mapurl_buy = TagUtils.getInsideString(b, new JTag("mapurl_buy"), null);
                    string x_mapurl_dochi = TagUtils.getInsideString(b, new JTag("mapurl_dochi"), null);

                    // rate is read only when its tag exists. When the tag is absent, x_rate stays
                    // null, so a missing rate can be told apart from a rate of 0.
                    string t_rate = TagUtils.getInside(b, new JTag("rate"));
                    int? x_rate = null;
                    if (t_rate != null)
                    {
                        x_rate = TagUtils.getInsideInt(b, new JTag("rate"), 0);
                    }
                    bool? x_canbookmark = TagUtils.getInsideBoolean(b, new JTag("canbookmark"));

                    // arlevel defaults to 0 above and 0 becomes null here, so a missing level and
                    // an explicit 0 end up the same.
                    resultHeader.setAddInfo(x_bookname, x_seriesname, x_seriesidx, x_partcnt, x_wordcnt, (x_arlevel == 0) ? null : x_arlevel, x_lexile, x_coursecode, x_mapurl, x_mapurl_buy, x_mapurl_dochi, x_rate, x_canbookmark);
                }
                catch (TagParseException) { }

                                
                return new ResultPartList(resultHeader, content, liveContent, conContent);

            }
            catch (TagParseException e)
            {
                return new ResultPartList(new ResultHeader("902", e.Message));
            }
        }
    }

    /// <summary>
    /// Device login for RENRANIX and VELRIVEX, which share one endpoint and identical handling. Any
    /// other site throws IOException before a request is made. The device string is posted under
    /// key, and the trimmed reply, parsed as an integer, becomes the member number.
    /// </summary>
    public static void getResultLoginDevice(string appname, int versionCode, string device, Site site, Action<ResultLoginDorlebex> callback)
    {
        if (site == Site.RENRANIX)
        {
            Properties p = new Properties();
            if (device != null) { p.Add("key", device); }

            HttpComm.sendPost((isTesting) ? URL_LOGIN_WIKI_TEST : URL_LOGIN_WIKI, p, new Action<string>((string result) =>
            {
                // An absent or non-numeric reply gives a null member.
                int? member = (result == null) ? null : StringUtils.parseInteger(result.Trim(), null);
                // The result always carries CODE_SUCCESS and a fixed message, even when member is
                // null, so callers must check member to detect a failed login. The device string
                // fills the email slot, and the name and nickname are placeholders.
                callback(new ResultLoginDorlebex(new ResultHeader(CODE_SUCCESS, "자동로그인 되었습니다."), member, device, "no_name", "no_nickname", null));

            }));
        }
        else if (site == Site.VELRIVEX)
        {
            Properties p = new Properties();
            if (device != null) { p.Add("key", device); }

            HttpComm.sendPost((isTesting) ? URL_LOGIN_WIKI_TEST : URL_LOGIN_WIKI, p, new Action<string>((string result) =>
            {
                int? member = (result == null) ? null : StringUtils.parseInteger(result.Trim(), null);
                callback(new ResultLoginDorlebex(new ResultHeader(CODE_SUCCESS, "자동로그인 되었습니다."), member, device, "no_name", "no_nickname", null));

            }));

        }
        else {
            throw new IOException("This site[" + site.ToString() + "] is not supported Device Login.");
        }
    }

    /// <summary>
    /// LORVOLIA posts only id and password, to its own endpoint, and ignores isTesting. Every other
    /// site also sends appname and uses the shared login endpoint or its test file. Both paths
    /// parse the reply with parseLogin.
    /// </summary>
    public static void getResultLogin(string appname, int versionCode, string device, Site site, string id, string password, Action<ResultLoginDorlebex> callback) {

        if (site == Site.LORVOLIA)
        {
            Properties p = new Properties();
            if (id != null) { p.Add(PARAM_USERID, id); }
            if (password != null) { p.Add(PARAM_PASSWORD, password); }

            HttpComm.sendPost(URL_LOGIN_LORVOLIA, p, new Action<string>((string result) =>
            {
                callback(parseLogin(result));

            }));
        }
        else {

            Properties p = new Properties();
            if (appname != null) { p.Add(PARAM_APPNAME, appname); }
            if (id != null) { p.Add(PARAM_USERID, id); }
            if (password != null) { p.Add(PARAM_PASSWORD, password); }

            HttpComm.sendPost((isTesting) ? URL_LOGIN_TEST : URL_LOGIN, p, new Action<string>((string result) =>
            {
                callback(parseLogin(result));

            }));
        }
    }

    /// <summary>
    /// Posts memberidx under the course key field. A null memberidx sends an empty key and hashes
    /// just the underscore and suffix. The reply goes to the text version of parseMyCourse.
    /// </summary>
    public static void getResultMyCourse(int? memberidx, Action<ResultMyCourse> callback)
    {
        var p = new Properties();

        p.Add(PARAM_COURSEKEY, memberidx.ToString());
        // ss hashes memberidx joined to a fixed suffix by an underscore, so it changes with the
        // member number.
        p.Add("ss", HashUtils.toMd5(memberidx.ToString() + "_LORVOFEN", "UTF-8"));

        HttpComm.sendPost((isTesting) ? URL_MY_COURSE_TEST : URL_MY_COURSE, p, new Action<string>((string result) =>
        {
            callback(parseMyCourse(result));

        }));
    }

    public static void getResultPartList(string appname, int versionCode, string device, int uid, int courseidx, Action<ResultPartList> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        // uid is sent under the course key field and courseidx under the course index field.
        p.Add(PARAM_COURSEKEY, uid.ToString());
        p.Add(PARAM_COURSEIDX, courseidx.ToString());
        // The hash joins appname, uid and courseidx with underscores. For appname "app", uid 5 and
        // course 12, the hashed text is "app_5_12".
        var ss = HashUtils.toMd5(appname + "_" + uid.ToString() + "_" + courseidx.ToString(), "UTF-8");
        if (ss != null) { p.Add("ss", ss); }

        HttpComm.sendPost((isTesting) ? URL_PARTLIST_TEST : URL_PARTLIST, p, new Action<string>((string result) =>
        {
            callback(parsePartList(result));

        }));
    }

    /// <summary>
    /// uid is sent only when present, but it always takes part in the hash. With uid null, the
    /// hashed text is appname followed by a single underscore. The reply is parsed as having a
    /// header.
    /// </summary>
    public static void getResultRecommendList(string appname, int versionCode, string device, string school, string re, int? uid, Action<ResultRecommendList> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        if (school != null) { p.Add("school", school); }
        if (re != null) { p.Add("ref", re); }
        if (uid != null) { p.Add("uid", uid?.ToString() ?? ""); }

        var ss = HashUtils.toMd5(appname + "_" + uid?.ToString(), "UTF-8");
        if (ss != null) { p.Add("ss", ss); }

        HttpComm.sendPost((isTesting) ? URL_RECOMMEND_LIST_TEST : URL_RECOMMEND_LIST, p, new Action<string>((string result) =>
        {

            callback(parseRecommendList(result, true));

        }));
    }

    /// <summary>
    /// Runs the search as a packet2 M02 request built from s and the search type. getResponse
    /// passes M02 headers through even on failure, so the failure branch here builds an error
    /// ResultMenu.
    /// </summary>
    public static void getResultSearch(string appname, int versionCode, string device, string school, string re, int? uid, string s, M02Header.SearchType search, Action<ResultMenu> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        if (school != null) { p.Add("school", school); }
        if (re != null) { p.Add("ref", re); }
        if (uid != null) { p.Add("uid", uid?.ToString() ?? ""); }
        if (s != null) { p.Add("s", s); }

        var ss = HashUtils.toMd5(appname + "_" + uid?.ToString() + "_" + s, "UTF-8");
        if (ss != null) { p.Add("ss", ss); }

        getResponse(new NewRequest(new M02Header(s, search)), new Action<NewHeader>((NewHeader header) =>
        {
            if (!MenuParser.isSucc(header.ServiceError.code))
            {
                callback(new ResultMenu(new ResultHeader(header.ServiceError.code, header.ServiceError.message)));
            }
            else if (header as M02Header != null)
            {
                M02Header x = header as M02Header;

                // On success the body is parsed as a menu. GameMain's alarm is then set from the
                // header, after the caller's callback has run.
                callback(MenuParser.parseMenu(x.BodyString(), false, false));
                Singleton<GameMain>.Instance.SetAlarm(x);
            }

        }));


    }

    /// <summary>
    /// Posts wordgroupidx with the optional school and ref fields, and parses the reply with the
    /// text part-list parser.
    /// </summary>
    public static void getResultPartListCms(string appname, int versionCode, string device, int wordgroupidx, string school, string re, Action<ResultPartList> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        p.Add("wordgroupidx", wordgroupidx.ToString());
        if (school != null) { p.Add("school", school); }
        if (re != null) { p.Add("ref", re); }

        // A null school or ref adds empty text to the hash. With appname "app", group 7 and both
        // null, the hashed text is "app_7__".
        var ss = HashUtils.toMd5(appname + "_" + wordgroupidx.ToString() + "_" + school + "_" + re, "UTF-8");
        if (ss != null) { p.Add("ss", ss); }
        HttpComm.sendPost((isTesting) ? URL_PARTLIST_CMS_TEST : URL_PARTLIST_CMS, p, new Action<string>((string result) =>
        {
            callback(parsePartList(result));

        }));
    }

    /// <summary>
    /// Packet2 version keyed only by wordgroupidx. On a failure code getResponse hands on null,
    /// which fails the L05Header cast, so the caller's callback is skipped and only Notice shows
    /// the error.
    /// </summary>
    public static void getResultPartList(int wordgroupidx, Action<ResultPartList> callback)
    {
        getResponse(new NewRequest(new L05Header(wordgroupidx)), new Action<NewHeader>((NewHeader header) =>
        {
            if(header as L05Header != null)
            {
                L05Header x = header as L05Header;

                callback(parsePartList(x));
                // The alarm is set after the callback, from the same header.
                Singleton<GameMain>.Instance.SetAlarm(x);
            }

        }));
    }

    /// <summary>
    /// school is nullable here. A null school is left out of the form, but still adds empty text to
    /// the hash, because ToString on a null int? is empty.
    /// </summary>
    public static void getResultPartList7Cms(string appname, int versionCode, string device, int wordgroupidx, int? school, string re, Action<ResultPartList> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        p.Add("wordgroupidx", wordgroupidx.ToString());
        if (school != null) { p.Add("school", school.ToString()); }
        if (re != null) { p.Add("ref", re); }

        var ss = HashUtils.toMd5(appname + "_" + wordgroupidx.ToString() + "_" + school.ToString() + "_" + re, "UTF-8");
        if (ss != null) { p.Add("ss", ss); }
        HttpComm.sendPost((isTesting) ? URL_PARTLIST7_CMS_TEST : URL_PARTLIST7_CMS, p, new Action<string>((string result) =>
        {
            callback(parsePartList(result));
        }));
    }

    /// <summary>
    /// The word group index is sent under idx and id under uid.
    /// </summary>
    public static void getResultPartList10Cms(string appname, int versionCode, string device, int wordgroupidx, int? id, Action<ResultPartList> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        if (id != null) { p.Add("uid", id.ToString()); }
        p.Add("idx", wordgroupidx.ToString());


        // The hash covers appname, versionCode, device, id and wordgroupidx, plus a fixed suffix,
        // in that order. For example, "app", 3, "d", 8 and 12 give "app_3_d_8_12_" followed by the
        // suffix.
        var ss = HashUtils.toMd5(appname + "_" + versionCode.ToString() + "_" + device + "_" + id.ToString() + "_" + wordgroupidx.ToString() + "_LORVOFEN", "UTF-8");
        if (ss != null) { p.Add("ss", ss); }
        HttpComm.sendPost((isTesting) ? URL_PARTLIST10_CMS_TEST : URL_PARTLIST10_CMS, p, new Action<string>((string result) =>
        {
            
            callback(parsePartList(result));

        }));
    }

    /// <summary>
    /// Builds the menu in a fixed order. The promotion item comes first if given. Next come the
    /// course items, included only when resultMyCourse succeeded, then the auto my-course items,
    /// then the check menu's items. For example, promotion P, course items C1 and C2, no auto menu
    /// and check items M1 and M2 give P, C1, C2, M1, M2.
    /// </summary>
    public static List<MenuItem> mixMenu(ResultMainmenu resultCheck, ResultMyCourse resultMyCourse, MenuItem promotionMenu, Menu autoMyCourseMenu, bool toPartList)
    {
        List<MenuItem> resultCheckMenuItems = (resultCheck != null && resultCheck.getMenuItems() != null) ? resultCheck.getMenuItems() : new List<MenuItem>(0);
        
        // The capacities are estimates only; the lists grow as needed whatever toMenuItems
        // returns.
        List<MenuItem> result = new List<MenuItem>(resultCheckMenuItems.Count + ((resultMyCourse != null && resultMyCourse.isSucc()) ? resultMyCourse.getCourseCount() + 2 : 0));
        List<MenuItem> middleResult = new List<MenuItem>(resultCheckMenuItems.Count + ((resultMyCourse != null && resultMyCourse.isSucc()) ? resultMyCourse.getCourseCount() + 1 : 0));

        if(resultMyCourse != null && resultMyCourse.isSucc()) {
            middleResult.AddRange(resultMyCourse.toMenuItems(toPartList));
        }

        if(autoMyCourseMenu != null && autoMyCourseMenu.hasMenuItems())
        {
            middleResult.AddRange(autoMyCourseMenu.getMenuItems());
        }

        middleResult.AddRange(resultCheckMenuItems);

        if (promotionMenu != null)
        {
            result.Add(promotionMenu);
        }

        // The first two middle items and the rest are appended in separate steps but in the same
        // order, so the result keeps the middle list's order after the promotion item.
        if (middleResult.Count >= 1)
        {
            result.Add(middleResult[0]);
        }

        if (middleResult.Count >= 2)
        {
            result.Add(middleResult[1]);
        }

        for (int i = 2; i < middleResult.Count; i++)
        {
            MenuItem mi = middleResult[i];
            result.Add(mi);
        }

        return result;
    }

    /// <summary>
    /// Posts the menu name with school and ref. The reply is parsed with MenuParser.parseMenu,
    /// passing true as the second flag where the packet2 menu calls pass false.
    /// </summary>
    public static void getResultPurchase(string appname, int versionCode, string device, string menu, string school, string re, Action<ResultMenu> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        if (menu != null) { p.Add("menu", menu); }
        if (school != null) { p.Add("school", school); }
        if (re != null) { p.Add("ref", re); }

        HttpComm.sendPost((isTesting) ? URL_PURCHASE_TEST : URL_PURCHASE, p, new Action<string>((string result) =>
        {
            callback(MenuParser.parseMenu(result, true, false));

        }));
    }

    /// <summary>
    /// Sends a W01 packet2 request keyed by idx. The decoded header goes to parseWordList without a
    /// status check here. When HttpComm delivers null text, the callback is not called.
    /// </summary>
    public static void getResultWordList(string appname, int versionCode, string device, string uid, int idx, Action<ResultWordList> callback)
    {
        NewRequest request = new NewRequest(new W01Header(idx));

        HttpComm.sendPost(URL_PACKET2, request.toXml(), new Action<string>((string xml) =>
        {
            if (xml != null) {

                request.fromXml(xml);

                // If the decoded header is not a W01Header, the cast gives null and the result
                // carries code 901.
                callback(parseWordList(request.header as W01Header));
            }
        }), true);
    }

    /// <summary>
    /// Sends uid and key only when given. The ss hash joins appname, uid and key with underscores,
    /// and nulls contribute empty text. The reply is parsed as having a header.
    /// </summary>
    public static void getResultImgPathList(string appname, int versionCode, string device, string uid, string key, System.Action<ResultImgPathList> callback)
    {

        var p = new Properties();

        p.Add("versioncode", versionCode.ToString());

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        if (device != null) { p.Add("device", device); }
        if (uid != null) { p.Add("uid", uid ?? ""); }
        if (key != null) { p.Add("key", key ?? ""); }

        string ss = HashUtils.toMd5(appname + "_" + uid + "_" + key, "UTF-8");
        if (ss != null) { p.Add("ss", ss); }

        HttpComm.sendPost((isTesting) ? URL_IMGPATH_LIST_TEST : URL_IMGPATH_LIST, p, new Action<string>((string result) =>
        {

            callback(parseImgPathList(result, true));

        }));
    }

    /// <summary>
    /// Same layout as getResultImgPathList without key. The hash covers only appname and uid, and
    /// the raw reply is logged before parsing.
    /// </summary>
    public static void getResultImgPathCacheList(string appname, int versionCode, string device, string uid, Action<ResultImgPathList> callback)
    {

        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        if (uid != null) { p.Add("uid", uid ?? ""); }

        string ss = HashUtils.toMd5(appname + "_" + uid, "UTF-8");
        if (ss != null) { p.Add("ss", ss); }

        HttpComm.sendPost((isTesting) ? URL_IMGPATH_CACHE_LIST_TEST : URL_IMGPATH_CACHE_LIST, p, new Action<string>((string result) =>
        {
            Debug.Log(result);
            callback(parseImgPathList(result, true));

        }));
    }

    /// <summary>
    /// idx is always sent, while imgidx and imgpath are sent only when given. The hash covers
    /// appname, uid and idx plus a fixed suffix, but not the image fields. The reply yields only a
    /// status header.
    /// </summary>
    public static void getResultCourseAdd(string appname, int versionCode, string device, string uid, int idx, int? imgidx, string imgpath, Action<ResultCourseAdd> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        if (uid != null) { p.Add("uid", uid ?? ""); }
        p.Add("idx", idx.ToString() ?? "");
        if (imgidx != null) { p.Add("imgidx", imgidx); }
        if (imgpath != null) { p.Add("imgpath", imgpath); }

        var ss = HashUtils.toMd5(appname + "_" + uid + "_" + idx.ToString() + "_LORVOFEN", "UTF-8");
        if (ss != null) { p.Add("ss", ss); }

        HttpComm.sendPost((isTesting) ? URL_COURSE_ADD_TEST : URL_COURSE_ADD, p, new Action<string>((string result) =>
        {

            callback(parseCourseAdd(result, true));

        }));
    }

    /// <summary>
    /// Mirrors getResultCourseAdd without the image fields, using the same hash layout, against the
    /// remove endpoint.
    /// </summary>
    public static void getResultCourseRemove(string appname, int versionCode, string device, string uid, int idx, Action<ResultCourseRemove> callback)
    {
        var p = new Properties();

        if (appname != null) { p.Add(PARAM_APPNAME, appname); }
        p.Add("versioncode", versionCode.ToString());
        if (device != null) { p.Add("device", device); }
        if (uid != null) { p.Add("uid", uid ?? ""); }
        p.Add("idx", idx.ToString() ?? "");

        var ss = HashUtils.toMd5(appname + "_" + uid + "_" + idx.ToString() + "_LORVOFEN", "UTF-8");
        if (ss != null) { p.Add("ss", ss); }

        HttpComm.sendPost((isTesting) ? URL_COURSE_REMOVE_TEST : URL_COURSE_REMOVE, p, new Action<string>((string result) =>
        {

            callback(parseCourseRemove(result, true));

        }));
    }

    /// <summary>
    /// Sends the coupon number and account details in a C02 packet2 request. The decoded header
    /// goes to parseCouponConsume without a status check. A failure code therefore reaches the
    /// caller inside the result, not through Notice.
    /// </summary>
    public static void getResultCouponConsume(string appname, int versionCode, string device, string uid, string cpnno, string googleEmail, string googleName, Action<ResultCouponConsume> callback)
    {

        NewRequest request = new NewRequest(new C02Header(cpnno, googleEmail, googleName));
        
        HttpComm.sendPost(URL_PACKET2, request.toXml(), new Action<string>((string xml) =>
        {
            if(xml != null) {

                request.fromXml(xml);

                callback(parseCouponConsume(request.header));
            }
        }), true);
    }

    /// <summary>
    /// Asks for menu "1" with the given scope, -1 by default. A failure code becomes an error MenuD
    /// and a success body is parsed by parseMenuD. No alarm is set here, unlike the other M02
    /// calls.
    /// </summary>
    public static void getLibraryMenu(Action<MenuD> callback, int scope = -1)
    {
        getResponse(new NewRequest(new M02Header("1", scope)), new Action<NewHeader>((NewHeader header) =>
        {
            if (!MenuParser.isSucc(header.ServiceError.code))
            {
                callback(new MenuD(new ResultHeader(header.ServiceError.code, header.ServiceError.message)));
            }
            else if (header as M02Header != null)
            {
                callback(MenuParser.parseMenuD((header as M02Header).BodyString()));
            }

        }));
    }

    /// <summary>
    /// Fetches the named menu with no search type. immediateParsing is forwarded to parseMenu, and
    /// on success GameMain's alarm is set from the header after the callback.
    /// </summary>
    public static void getResultAppmenu(string appname, int versionCode, string device, int? uid, string menu, string school, string re, Action<ResultMenu> callback, bool immediateParsing = false)
    {
            getResponse(new NewRequest(new M02Header(menu, M02Header.SearchType.None)), new Action<NewHeader>((NewHeader header) =>
            {
                if (!MenuParser.isSucc(header.ServiceError.code))
                {
                    callback(new ResultMenu(new ResultHeader(header.ServiceError.code, header.ServiceError.message)));
                }
                else if (header as M02Header != null)
                {
                    M02Header x = header as M02Header;

                    callback(MenuParser.parseMenu(x.BodyString(), false, immediateParsing));
                    Singleton<GameMain>.Instance.SetAlarm(x);
                }

            }));
    }

    /// <summary>
    /// On a failure code getResponse hands on null, the M01Header cast fails, and the callback is
    /// skipped.
    /// </summary>
    public static void getResultMainMenu(string appname, int versionCode, string device, int? partidx, string school, string re, Action<ResultMainmenu, M01Header> callback)
    {
        getResponse(new NewRequest(new M01Header()), new Action<NewHeader>((NewHeader header) =>
        {
            if (header as M01Header != null)
            {
                M01Header x = header as M01Header;
                // Only upgrade, title and msg come from the header. sento is 0, and the guid,
                // notice, channel, menu and extra fields are null, so the result carries no menu
                // items.
                bool upgrade = x.upgrade;
                string title = x.title;
                string msg = x.msg;
                int sento = 0;
                string j_i_guid = null;
                string j_u_guid = null;
                string fullNotice = null;
                string j_channelList = null;
                ResultMenu up = null;
                ResultExtra resultExtra = null;

                ResultMainmenu result = new ResultMainmenu(upgrade, title, msg, sento, j_i_guid, j_u_guid, fullNotice, j_channelList, (up != null) ? up.getMenuitems() : null, resultExtra);

                // The header itself is passed alongside the result, so callers can read it
                // directly.
                callback(result, x);
            }

        }));
    }

    /// <summary>
    /// Delegates to MenuParser, so the header-based and text-based paths share one success rule.
    /// </summary>
    public static bool isSucc(string code)
    {
        return MenuParser.isSucc(code);
    }

    /// <summary>
    /// With havingHeader false the reply is treated as a success with message "OK". Otherwise the
    /// code and message come from the tags. Unlike parseMyCourse, a failure code does not stop the
    /// word and video lists from being read.
    /// </summary>
    private static ResultWordList parseWordList(string xml, bool havingHeader)
    {
        if (xml == null || xml.Trim().Equals(""))
        {
            return new ResultWordList(new ResultHeader("901", "No data to parse."));
        }
        else
        {
            try
            {
                string code = null;
                string message = null;

                if (havingHeader)
                {
                    code = TagUtils.getInside(xml, Tag_CODE);
                    message = TagUtils.getInside(xml, Tag_MESSAGE);
                }
                else
                {
                    code = AppComm.CODE_SUCCESS;
                    message = "OK";
                }

                List<string> items = TagUtils.getInsideList(xml, new JTag("word"));
                List<string> items2 = TagUtils.getInsideList(xml, new JTag("video"));

                return new ResultWordList(new ResultHeader(code, message), items, items2);
            }
            catch (TagParseException e)
            {
                return new ResultWordList(new ResultHeader("902", e.Message));
            }
        }
    }

    /// <summary>
    /// A null header, as when the reply decoded to another header type, gives 901. Otherwise the
    /// server code and message are copied without a success check, together with the summary and
    /// the word list.
    /// </summary>
    private static ResultWordList parseWordList(W01Header header)
    {
        if (header == null)
        {
            return new ResultWordList(new ResultHeader("901", "No data to parse."));
        }
        else
        {

            return new ResultWordList(new ResultHeader(header.ServiceError.code, header.ServiceError.message), header.Summary, header.WordList);
        }
    }

    /// <summary>
    /// Each item tag yields courseidx, wordgroupidx and path. Items without a path are skipped,
    /// while a malformed index in any item fails the whole parse with 902. A failure code does not
    /// stop the item parsing.
    /// </summary>
    private static ResultImgPathList parseImgPathList(string xml, bool havingHeader)
    {
        if (xml == null || xml.Trim().Equals(""))
        {
            return new ResultImgPathList(new ResultHeader("901", "No data to parse."));
        }
        else
        {
            try
            {
                string code = null;
                string message = null;

                if (havingHeader)
                {
                    code = TagUtils.getInside(xml, Tag_CODE);
                    message = TagUtils.getInside(xml, Tag_MESSAGE);
                }
                else
                {
                    code = AppComm.CODE_SUCCESS;
                    message = "OK";
                }

                JTag t_item = new JTag("item");

                JTag t_courseidx = new JTag("courseidx");
                JTag t_wordgroupidx = new JTag("wordgroupidx");
                JTag t_path = new JTag("path");

                List<String> xml_list = TagUtils.getInsideList(xml, t_item);
                List<ImgPathItem> filewords = new List<ImgPathItem>();
                foreach (var xml_item in xml_list)
                {
                    int x_courseidx = TagUtils.getInsideInt(xml_item, t_courseidx);
                    int x_wordgroupidx = TagUtils.getInsideInt(xml_item, t_wordgroupidx);
                    string x_path = TagUtils.getInside(xml_item, t_path);

                    if (x_path != null)
                    {
                        filewords.Add(new ImgPathItem(x_courseidx, x_wordgroupidx, x_path));
                    }
                }

                return new ResultImgPathList(new ResultHeader(code, message), filewords);
            }
            catch (TagParseException e)
            {
                return new ResultImgPathList(new ResultHeader("902", e.Message));
            }
        }
    }

    /// <summary>
    /// Only the status matters: the reply body beyond code and message is ignored. With
    /// havingHeader false the result is always a success.
    /// </summary>
    private static ResultCourseAdd parseCourseAdd(string b, bool havingHeader)
    {
        if (b == null || b.Trim().Equals(""))
        {
            return new ResultCourseAdd(new ResultHeader("901", "No data to parse."));
        }
        else
        {
            try
            {
                string code = null;
                string message = null;

                if (havingHeader)
                {
                    code = TagUtils.getInside(b, Tag_CODE);
                    message = TagUtils.getInside(b, Tag_MESSAGE);
                }
                else
                {
                    code = AppComm.CODE_SUCCESS;
                    message = "OK";
                }

                return new ResultCourseAdd(new ResultHeader(code, message));
            }
            catch (TagParseException e)
            {
                return new ResultCourseAdd(new ResultHeader("902", e.Message));
            }
        }
    }

    /// <summary>
    /// Same structure as parseCourseAdd, for the remove reply.
    /// </summary>
    private static ResultCourseRemove parseCourseRemove(string b, bool havingHeader)
    {
        if (b == null || b.Trim().Equals(""))
        {
            return new ResultCourseRemove(new ResultHeader("901", "No data to parse."));
        }
        else
        {
            try
            {
                string code = null;
                string message = null;

                if (havingHeader)
                {
                    code = TagUtils.getInside(b, Tag_CODE);
                    message = TagUtils.getInside(b, Tag_MESSAGE);
                }
                else
                {
                    code = AppComm.CODE_SUCCESS;
                    message = "OK";
                }

                return new ResultCourseRemove(new ResultHeader(code, message));
            }
            catch (TagParseException e)
            {
                return new ResultCourseRemove(new ResultHeader("902", e.Message));
            }
        }
    }

    /// <summary>
    /// A missing header or ServiceError gives 901. Otherwise the code and message pass through
    /// unchanged, whether or not they show success.
    /// </summary>
    private static ResultCouponConsume parseCouponConsume(NewHeader header)
    {
        if (header == null || header.ServiceError == null)
        {
            return new ResultCouponConsume(new ResultHeader("901", "No data to parse."));
        }
        else
        {
            return new ResultCouponConsume(new ResultHeader(header.ServiceError.code, header.ServiceError.message));
        }
    }

    /// <summary>
    /// With a header, a failure code returns early with no title or list. The title comes from
    /// MenuParser.makeTitle. The RcmMan list is optional, and a parse error there leaves it null
    /// while the result still succeeds.
    /// </summary>
    public static ResultRecommendList parseRecommendList(string xml, bool havingHeader)
    {
        if (xml == null || xml.Trim().Equals(""))
        {
            return new ResultRecommendList(new ResultHeader("901", "No data to parse."));
        }
        else
        {
            try
            {

                string code = null;
                string message = null;

                if (havingHeader)
                {
                    code = TagUtils.getInside(xml, Tag_CODE);
                    message = TagUtils.getInside(xml, Tag_MESSAGE);

                    if (!isSucc(code))
                    {
                        return new ResultRecommendList(new ResultHeader(code, message));
                    }
                }
                else
                {
                    code = AppComm.CODE_SUCCESS;
                    message = "OK";
                }
                
                string t = MenuParser.makeTitle(xml);

                List<RcmMan> rcmManList = null;
                try
                {
                    rcmManList = makeRcmManList(xml);
                }
                catch (TagParseException) { }

                return new ResultRecommendList(new ResultHeader(code, message), t, rcmManList);
            }
            catch (TagParseException e)
            {
                return new ResultRecommendList(new ResultHeader("902", e.Message));
            }
        }
    }

    /// <summary>
    /// Returns null, not an error header, for blank input or a parse failure, so absent and
    /// malformed extra data look the same to callers.
    /// </summary>
    private static ResultExtra parseExtra(string xml)
    {
        if (xml == null || xml.Trim().Equals(""))
        {
            return null;
        }
        try
        {
            string master_phone = TagUtils.getInside(xml, Tag_EXTRA_MASTERPHONE);
            return new ResultExtra(master_phone);
        }
        catch (TagParseException)
        {
            return null;
        }
    }

    /// <summary>
    /// Blank input gives null rather than an empty list. Name and year are optional per entry and
    /// stay null on a parse error. A bad date tag aborts the whole list: the exception reaches the
    /// outer catch, which logs it and returns null.
    /// </summary>
    public static List<RcmMan> makeRcmManList(string xml1)
    {
        if (xml1 == null || xml1.Trim().Equals(""))
        {
            return null;
        }

        try
        {

            List<string> l = TagUtils.getInsideList(xml1, Tag_RCMMAN);

            List<RcmMan> rml = new List<RcmMan>();

            foreach (var xmlrcm in l)
            {
                string name = null;
                try {
                    name = TagUtils.getInside(xmlrcm, Tag_NAME);
                }
                catch (TagParseException) { }

                int? year = null;
                try
                {
                    year = TagUtils.getInsideInt(xmlrcm, Tag_YEAR);
                }
                catch (TagParseException) { }

                string date = TagUtils.getInside(xmlrcm, Tag_DATE);

                RcmMan rmc = new RcmMan(name, year, date);

                rml.Add(rmc);
            }

            return rml;
        }
        catch (TagParseException e) {
            Debug.Log(e.Message);
            return null;
        }
    }
}
