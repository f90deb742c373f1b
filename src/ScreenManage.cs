/*
 * Drives a Unity screen for study management: a learner's own goals and records, linking teachers
 * or parents, and an educator's view of linked learners with their goals and monthly records.
 * Navigation keeps a stack of State values. PushState and PopState call ChangeState, which resets
 * data for the new state and stores the matching DoGame handler in the inherited currDoGame.
 * Server replies from AppComm requests fill the shared lists users, goals and recordsByMonth.
 * Filtered copies such as showUsers and showGoals feed the scroll and page lists through row
 * callbacks registered in Start. onAppearInternal loads data for StartState and pushes that state
 * only after the replies arrive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// currDoGame, commonDoGame and screenContainer are not declared in this class, so they come from
/// the Screenton base chain.
/// </summary>
public class ScreenManage : Screenton<ScreenManage>
{
    private class Rank
    {
        private int rank;
        private int words;
        private int books;
        private string name;
    }

    /// <summary>
    /// One row of study statistics. In the month detail list the fields are reused: monthText holds
    /// the student name and students holds the student index (stuidx), which the learner filter
    /// compares against.
    /// </summary>
    public class Record
    {
        public enum Type { Closed, Opened, Detail }
        public Type type;
        public string month;
        public string monthText;
        public int students;
        public int booksCount;
        public int wordsCount;
        public int learnTime; // 분
    }

    /// <summary>
    /// These are the values kept on the states stack. ChangeState maps each one to a DoGame
    /// handler. MyRecord, EducatorRecord, AddGoal and AddGoalAddLearner leave CurrState unchanged,
    /// so CurrState still names the management screen underneath them.
    /// </summary>
    public enum State { First, MyStudy, MyRecord, EducatorList, EducatorStudy, EducatorRecord, AddGoal, AddGoalAddLearner };

    /// <summary>
    /// This is the slide state of the educator input panel. Update advances it only on mobile
    /// platforms. Elsewhere it stays DownScrolled, so OnAddEducator goes straight to the network
    /// request.
    /// </summary>
    private enum AdducatorState { UpScrolled, UpScrolling, DownScrolled, DownScrolling };

    /// <summary>
    /// The enum names double as child object names: SetMyRecordListByDay looks up field.ToString()
    /// + "/Content". Renaming a member breaks that lookup. Count is only the loop bound.
    /// </summary>
    private enum DayRankField { ByDay, Student, BookTitle, WordsCount, LearnTime, Count };
    /// <summary>
    /// Same naming rule as DayRankField, used by SetMyRecordListByMonth. The Student entry is
    /// skipped there, so the personal month rows need no Student child.
    /// </summary>
    private enum MonthRankField { ByMonth, Student, BooksCount, WordsCount, LearnTime, Count };

    /// <summary>
    /// These are the sort orders of the completed-goal tab. Count is the modulus that makes
    /// repeated taps cycle Latest, First, Title and back to Latest.
    /// </summary>
    private enum RecordByGoalState { Latest, First, Title, Count };

    /// <summary>
    /// Indexed in parallel with L03Header.StatTag: the unit at position i is appended to every stat
    /// value read for tag i, whatever the prefix.
    /// </summary>
    private readonly string[] StatUnit = new string[] { "단어", "권", "분" };
    /// <summary>
    /// Start reads this preference with default 0. Only a stored 1 turns showFirstGoalPopup off.
    /// </summary>
    private const string ShowFirstGoalPrefKey = "ShowFirstGoalPref";

    private bool showFirstGoalPopup;

    public GameObject MainBG, SubBG;

    #region 메인메뉴 스크린
    public GameObject FirstMenu;
    #endregion

    #region 나의 학습관리 스크린
    public GameObject MyStudy;
    #endregion

    #region 부모님/선생님 스크린
    public GameObject Adducator;
    #endregion

    #region 선생님/부모님 학습관리 스크린
    public GameObject EducatorStudy;
    #endregion

    #region 나의 학습기록 스크린
    public GameObject MyRecord;
    #endregion

    #region 선생님/부모님 학습기록 스크린
    public GameObject EducatorRecord;
    #endregion

    #region 나의 학습기록 / 안내 메시지
    public GameObject MyRecordByGoal;
    public GameObject MyRecordBtnSet;
    public GameObject MyRecordByDay;
    public GameObject MyRecordByMonth;
    public Text MyRecordInfo;
    #endregion

    public GameObject WaitLearnerTooltip;
    public GameObject AddLearnerTooltip;

    public Button BtnStudyRecord;
    public Button BtnLearnerGoal;

    #region 나의 학습기록 / 날짜별
    public Text MyRecByDayPeriod;
    public Text MyRecByDayBookCount;
    public Text MyRecByDayWordCount;
    public Text MyRecByDayLearnTime;
    #endregion

    #region 나의 학습기록 / 월별
    public Text MyRecByMonPeriod;
    public Text MyRecByMonBookCount;
    public Text MyRecByMonWordCount;
    public Text MyRecByMonLearnTime;
    #endregion

    #region 선생님/부모님 탭
    public Toggle ToggleLearnerList, ToggleWaitingList;
    #endregion

    #region 나의 달성도 / 목표별 탭
    public Toggle ToggleMyRecordByGoal;
    public Toggle ToggleEducatorRecordByGoal;
    public Toggle ToggleEducatorRecordByDay;
    #endregion

    #region 나의 달성도 / 목표별 탭 - 소탭
    public Toggle ToggleEducatorRecordByGoalByFinish;
    public Toggle ToggleEducatorRecordByGoalByLate;
    public Toggle ToggleEducatorRecordByGoalByUnfinish;
    #endregion

    #region 선생님/부모님
    public RectTransform AdducatorRect, AdducatorInput;
    public Text AdducatorNotice;
    public Text InputIDNotice, InputNickNotice;
    public InputField InputID, InputNick;
    public VerticalScrollRect EducatorList;
    public VerticalScrollRect MyRecordListByDay;
    public VerticalScrollRect MyRecordListByMonth;

    // 나의 들성도 / 목표별
    public Text MyFinishRatio;
    public Text MyLateRatio;
    public Text MyUnfinRatio;
    #endregion

    #region 선생님/부모님 학습기록
    public GameObject EducatorRecordByGoal;
    public GameObject EducatorRecordByDay;
    public GameObject EducatorRecordByMonth;
    public Text EducatorRecordInfo;

    public Text EduRecByDayPeriod;
    public Text EduRecByDayStuCount;
    public Text EduRecByDayBookCount;
    public Text EduRecByDayWordCount;
    public Text EduRecByDayLearnTime;

    public Text EduRecByMonPeriod;
    public Text EduRecByMonStuCount;
    public Text EduRecByMonBookCount;
    public Text EduRecByMonWordCount;
    public Text EduRecByMonLearnTime;

    public RectTransform MonthDetailTop;
    public VerticalScrollRect RecordListByDay;
    public VerticalScrollRect RecordListByMonth;
    public VerticalScrollRect DetailRecordListByMonth;

    // 선생님/부모님 달성도 / 목표별
    public Text FinishRatio;
    public Text LateRatio;
    public Text UnfinRatio;
    public Sprite[] TabSprites;
    public UnityEngine.UI.Image[] MyRecordByGoalTab;
    public UnityEngine.UI.Image[] EducatorRecordByGoalTab;
    #endregion

    public PageControl2 MyRecordListByGoal;
    public PageControl2 EducatorRecordListByGoal;

    public RectTransform EducatorListItem;

    public GameObject BtnAddEducatorFull, BtnAddEducatorShort;
    // AddGoalStudent
    public GameObject AddGoal;
    public GameObject RankObj;
    public UnityEngine.UI.Image BtnAddStudents, BtnAddBooks;
    public GameObject BtnAddStudentsGlow, BtnAddBooksGlow; // 글로우
    public GameObject AddStuendtsTooltip, AddBooksTooltip;
    public Button BtnGoalAccept;
    public GameObject BtnModifyStudents;
    public Text AddedStudents;
    public Text CheckedStudents;
    public Text WaitingCount;
    public Text MyNick;
    public Text[] MyStudyStats;

    public LearnerList DetailLearner; // 상세보기용 학습자 정보 버튼
    public VerticalScrollRect LearnerList, LearnerCheckList;
    public Text Title; // 상단 타이틀
    public Text GoalDateText; // 달성일
    public Calendar CalendarObj;
    public GameObject BtnOpenCalendar;
    public GameObject BtnModifyDate;
    public GameObject BtnAddBook;
    public Transform SelectBook; // 책 선택 영역
    public PageControl2 BookList; // 선택한 책 리스트
    public PageControl2 LearnerGoalList; // 학습자 달성도 목록
    public VerticalScrollRect RankList; // 랭킹 목록
    public VerticalScrollRect StudentFilterList; // 학습자 필터 목록
    public Text FilteredNick;

    /// <summary>
    /// This is the navigation history. The top entry is the current state, and PopState leaves the
    /// screen when only one entry remains.
    /// </summary>
    Stack<State> states = new Stack<State>();
    /// <summary>
    /// Maps string keys to a selection flag.
    /// </summary>
    Dictionary<string, bool> selected = new Dictionary<string, bool>();

    // 연결된 선생님/부모님, 학습자 목록
    List<User> users = new List<User>();

    // 입력된 select goal 목표 날짜
    DateTime goalDate;

    /// <summary>
    /// This is the state opened on each appearance. MyStudy and EducatorStudy first load their
    /// server data; any other value is pushed at once.
    /// </summary>
    public State StartState;

    /// <summary>
    /// Holds every goal from the last L02 reply, plus goals added locally after a successful
    /// OnSetupGoal. The record tabs filter this list into showGoals.
    /// </summary>
    private List<Goal> goals = new List<Goal>();
    /// <summary>
    /// This is the filtered and sorted view shared by the day list and both goal page lists.
    /// Whichever On handler ran last decides its content, and the row callbacks index into it
    /// directly.
    /// </summary>
    private List<Goal> showGoals = new List<Goal>();
    /// <summary>
    /// Holds the goals of the one learner opened with OnLearnerGoalList. It feeds LearnerGoalList
    /// and is kept in step when a goal is put away.
    /// </summary>
    private List<Goal> learnerGoals = new List<Goal>();

    /// <summary>
    /// Only ChangeState sets this, and only for MyStudy and EducatorStudy. SetAddStudents,
    /// OnSetupGoal, DoGameAddGoal and OnModifyUser use it to tell the learner's own flow from the
    /// educator's.
    /// </summary>
    private State CurrState;

    /// <summary>
    /// These are the target heights of the slide in Update. upPosNoUser is used while showUsers is
    /// empty, which is when SetEducators has hidden the educator grid.
    /// </summary>
    private const float upPos = 350f;
    private const float upPosNoUser = 320f;
    private const float downPos = 0f;
    private const float scrollDuration = 0.5f;
    /// <summary>
    /// Counts seconds since the current slide began. It is reset to 0 whenever a slide starts.
    /// </summary>
    private float scrollTime;
    private AdducatorState adducatorState = AdducatorState.DownScrolled;

    /// <summary>
    /// SetEducators picks this notice when no educators are linked and AdducatorNoticeExist
    /// otherwise.
    /// </summary>
    private const string AdducatorNoticeNone = "<B>현재 연결하신 선생님이나 부모님이 없습니다.</B>\n선생님이나 부모님을 연결하실 경우 아래 빈칸에 아이디와 닉네임을 입력해주세요.\n연결하실 선생님/부모님 아이디는 리도보카에서 이미 등록하신 아이디이어야 합니다.";
    private const string AdducatorNoticeExist = "선생님이나 부모님을 연결하실 경우 아래 빈칸에 ID와 닉네임을 입력해주세요.\n연결하실 선생님/부모님 아이디는 리도보카에서 이미 등록하신 아이디이어야 합니다.";
    /// <summary>
    /// SetEducators applies these as pairs of local y positions: the None pair when no educators
    /// are listed and the Exist pair otherwise.
    /// </summary>
    private const float AdducatorNoticeNonePos = 192f;
    private const float AdducatorNoticeExistPos = 45f;
    private const float AdducatorInputNonePos = -53f;
    private const float AdducatorInputExistPos = -87f;

    /// <summary>
    /// Nick colour for linked educators in SetEducator; waitNickColor is used for those still
    /// waiting.
    /// </summary>
    private readonly Color doneNickColor = new Color(0.2901961f, 0.14117648f, 0.003921569f);
    private readonly Color waitNickColor = new Color(0.4745098f, 0.4627451f, 0.4509804f);

    /// <summary>
    /// This is the current sort of the personal completed-goal tab. onAppearInternal and
    /// OnMyRecordByGoalByFinish use it to pick tab sprites.
    /// </summary>
    private RecordByGoalState myRecordByGoalState;
    /// <summary>
    /// True once the completed tab has been opened. A further OnMyRecordByGoalByFinish(true) then
    /// advances the sort instead of only showing the list.
    /// </summary>
    private bool onMyRecordByGoal;

    /// <summary>
    /// This is the user view shared by the educator grid, learner lists, check list, filter list
    /// and detail lookups. Cell names and indices point into whichever list last assigned it.
    /// </summary>
    private List<User> showUsers = new List<User>();
    /// <summary>
    /// Holds the books picked for a new goal. It is cleared on entering MyStudy or EducatorStudy
    /// and shown six per page in BookList.
    /// </summary>
    private List<BeforeGoal> selectedBooks = new List<BeforeGoal>();
    /// <summary>
    /// An empty key means OnSelectBook adds a book. A non-empty key names the selected book (by
    /// bookidx string) to replace.
    /// </summary>
    private string modifyMenuKey = "";
    /// <summary>
    /// This is the goal being edited. DoGameAddGoal copies its learner, book and date into the form
    /// and then sets it back to null.
    /// </summary>
    private Goal modifyGoal;

    /// <summary>
    /// This holds the learners committed for the goal. checkingIDs below is the working copy edited
    /// in the check list; OnAddStudentsAccept copies it back and closing without accepting discards
    /// it.
    /// </summary>
    private List<int> checkedIDs = new List<int>();
    private List<int> checkingIDs = new List<int>();
    private List<Rank> ranks = new List<Rank>();

    /// <summary>
    /// Holds the monthly rows from the last L06 reply. The personal and educator month lists both
    /// render from it, and OnRecordMonthDetail indexes it by row name.
    /// </summary>
    private List<Record> recordsByMonth = new List<Record>();
    /// <summary>
    /// Holds per-student rows for one month from L07. showMonthDetail is this list after the
    /// learner filter is applied.
    /// </summary>
    private List<Record> recordsByMonthDetail = new List<Record>();
    private List<Record> showMonthDetail = new List<Record>();

    /// <summary>
    /// These are the educator counterparts of myRecordByGoalState and onMyRecordByGoal.
    /// </summary>
    private RecordByGoalState educatorRecordByGoalState;
    private bool onEducatorRecordByGoal;
    /// <summary>
    /// This is the learner filter for educator records. 0 means all learners; any other value is a
    /// stuidx compared with goal.stuidx or Record.students.
    /// </summary>
    private int filterIdx;

    #region MonoBehaviour Message functions
    /// <summary>
    /// 스크린 초기화 끝난 이후 한번 수행됨.
    /// </summary>
    void Start() {
        // Show first goal popup is shown when user installed first.
        showFirstGoalPopup = PlayerPrefs.GetInt(ShowFirstGoalPrefKey, 0) == 1
            ? false : true;

        // The lists start empty and receive their row callbacks here. Later code only sets
        // ItemCount or calls Init and Refresh, so these callbacks decide how every row is drawn.
        LearnerList.Init(0, SetStudeltList);
        LearnerCheckList.Init(0, SetCheckList);

        ToggleLearnerList.isOn = true;

        CalendarObj.SelectDateCallback = SelectDate;

        BookList.SetContent = SetGoalBook;
        BookList.Init(0);
        LearnerGoalList.SetContent = SetLearnerGoal;
        LearnerGoalList.Init(0);

        RankList.Init(ranks.Count, SetRank);

        RecordListByDay.Init(0, SetMyRecordListByDay);
        RecordListByMonth.Init(0, SetRecordListByMonth);
        // The detail listener is added once to each pooled month row. The row index is read from
        // the row's name at click time, and SetRecordListByMonth rewrites that name whenever a row
        // is reused. item is declared inside the loop, so each lambda keeps its own row.
        for (var i = 0; i < RecordListByMonth.content.childCount; i++) {
            // 상세보기 버튼 이벤트 생성
            var item = RecordListByMonth.content.GetChild(i);
            item.Find("LearnTime/BtnDetail").GetComponent<Button>().onClick.AddListener(() => OnRecordMonthDetail(item.gameObject));
        }
        DetailRecordListByMonth.Init(0, SetDetailRecordListByMonth);
        MyRecordListByDay.Init(0, SetMyRecordListByDay);
        MyRecordListByMonth.Init(0, SetMyRecordListByMonth);
        // MyRecordListByGoal and EducatorRecordListByGoal share SetMyRecordListByGoal. That
        // callback tells the two layouts apart by whether a Nick child exists.
        MyRecordListByGoal.SetContent = SetMyRecordListByGoal;
        MyRecordListByGoal.Init(0);

        EducatorRecordListByGoal.SetContent = SetMyRecordListByGoal;
        EducatorRecordListByGoal.Init(0);

        StudentFilterList.Init(0, SetFilterStudent);

        // 부모 선생님 목록 스크롤바
        EducatorList.Init(0, SetEducator);
    }

    protected override void LoadScreenDataInternal() { }

    /// <summary>
    /// 디바이스에서 BACK키 눌렀을 경우 Plugin에서 CPP로 부터 Callback을 통해서 수행됨.
    /// </summary>
    public override void onBackPressed() {
        // Open dialogs get the back key first. ProfileDialog.OnBack runs only when Dialog2.OnBack
        // returned true, and the screen reacts only when both return true.
        if (Scenegleton<Dialog2>.Instance.OnBack() && Scenegleton<ProfileDialog>.Instance.OnBack()) {
            // Overlays close before the state stack is popped: first the learner check list, then
            // a learner's goal list (which also restores the title), and only then the previous
            // state.
            if (CheckedStudents.gameObject.activeInHierarchy) {
                CheckedStudents.transform.parent.parent.gameObject.SetActive(false);
            } else if (LearnerGoalList.gameObject.activeInHierarchy) {
                Title.text = "선생님 / 부모님 학습관리";
                LearnerGoalList.transform.parent.parent.gameObject.SetActive(false);
            } else {
                PopState();
            }
        }
    }

    private void SetProfile() {
        MyNick.transform.parent.parent.gameObject.SetActive(true);
        // The icon number stored in ProfileDialog.MyIcon is turned into a sprite by ProfileDialog
        // itself.
        MyNick.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = Scenegleton<ProfileDialog>.Instance.GetStudentIconWithNumber(Scenegleton<ProfileDialog>.Instance.MyIcon);
        MyNick.text = "<B>" + Scenegleton<ProfileDialog>.Instance.MyNick + "</B> 님";
    }
    /// <summary>
    /// 스크린에 진입하는 순간 한번 수행.
    /// </summary>
    protected override void onAppearInternal() {
        // TabSprites holds three sprites per tab, one for each RecordByGoalState. Tab i with state
        // s uses index 3*i + s, so tab 1 in Title order (2) shows sprite 5.
        for (int i = 0; i < MyRecordByGoalTab.Length; i++) { // 나의 달성도 / 목표별 - 소탭 초기화
            MyRecordByGoalTab[i].sprite = TabSprites[3 * i + (int)myRecordByGoalState];
        }

        // commonDoGame is set to DoGameCommon, which shows MainBG and refreshes the profile.
        commonDoGame = DoGameCommon;

        // First is chosen as the handler but not pushed. The first PushState therefore leaves a
        // single entry, and a back press from that state leaves the screen.
        states.Clear();
        ChangeState(State.First);

        // The MyStudy and EducatorStudy branches chain two requests and push the state only from
        // the innermost reply. ChangeState and the DoGame handler then see users and goals already
        // filled.
        if (StartState != State.First) {
            states.Clear();

            if (StartState == State.MyStudy) {
                // In the learner's own flow, users holds only the linked teachers or parents, each
                // marked TCH and DONE.
                AppComm.getResponse(new NewRequest(new L03Header()), header => {
                    /// Users 즉, 선생님/부모 님 목록 얻는 부분.
                    /// 1. 나의 학습관리에 들어왔을 때 같이 호출.
                    /// 2. 부모님/선생님 스크린 진입시, 리스트 목록.
                    users.Clear();
                    if (header is L03Header) {
                        L03Header h = header as L03Header;

                        // Nodes that are null or have no tchidx are skipped, so users may hold
                        // fewer entries than TeacherNodeList.
                        if (h.TeacherNodeList != null) {
                            for (int i = 0; i < h.TeacherNodeList.Count; i++) {
                                var teacherNode = h.GetChildNode(h.TeacherNodeList, i);
                                if (teacherNode != null) {
                                    var tchidx = h.GetIntegerValue(teacherNode, "tchidx");
                                    if (tchidx != null) {
                                        users.Add(new User() {
                                            idx = (int)tchidx,
                                            email = h.GetStringValue(teacherNode, "tchemail"),
                                            nick = h.GetStringValue(teacherNode, "tchnick"),
                                            usertype = User.TYPE.TCH,
                                            waitmode = User.WAITMODE.DONE,
                                        });
                                    }
                                }
                            }
                        }

                        // MyStudyStats is laid out prefix by prefix. With three tags, prefix 1 and
                        // tag 2 write text 5, such as the value followed by its StatUnit word.
                        for (var j = 0; j < L03Header.StatTagPrefix.Length; j++) {
                            for (var i = 0; i < L03Header.StatTag.Length; i++) {
                                MyStudyStats[j * L03Header.StatTag.Length + i].text =
                                    h.GetIntegerValue(L03Header.StatTagPrefix[j] + L03Header.StatTag[i]) + " " + StatUnit[i];
                            }
                        }
                    }

                    // 학습 관리 내용 얻는 부분.
                    AppComm.getResponse(new NewRequest(new L02Header(ListHeader.REQ.YES, ListHeader.REQ.YES, GameData.getMember().Value
                        , Goal.STATUS.ALL, 'N', 0, 0, L02Header.FIELD_NAME.DATE, ListHeader.ORDER.ASC)), header2 => {
                            // This reply belongs to the goal request sent for the signed-in
                            // member, issued only after the L03 reply. goals is rebuilt only when
                            // the reply is an L02Header.
                            if (header2 is L02Header) {
                                L02Header h = header2 as L02Header;

                                goals.Clear();
                                if (h.GoalNodeList != null) {
                                    for (int i = 0; i < h.GoalNodeList.Count; i++) {
                                        var goalNode = h.GetChildNode(h.GoalNodeList, i);
                                        var stuidx = h.GetIntegerValue(goalNode, "stuidx");
                                        var tchidx = h.GetIntegerValue(goalNode, "tchidx");
                                        var bookidx = h.GetIntegerValue(goalNode, "bookidx");
                                        var rate = h.GetIntegerValue(goalNode, "rate");
                                        var wordcount = h.GetIntegerValue(goalNode, "wordcnt");
                                        var studywordcnt = h.GetIntegerValue(goalNode, "studywordcnt");
                                        var studymin = h.GetIntegerValue(goalNode, "studymin");
                                        var enddate = h.GetStringValue(goalNode, "enddate");
                                        // Missing integers become 0 and an empty enddate becomes
                                        // the current time. gstatus is parsed by name with
                                        // Enum.Parse.
                                        goals.Add(new Goal(stuidx == null ? 0 : stuidx.Value
                                            , tchidx == null ? 0 : tchidx.Value
                                            , bookidx == null ? 0 : bookidx.Value
                                            , h.GetStringValue(goalNode, "bookname")
                                            , h.GetStringValue(goalNode, "bookicon")
                                            , h.GetStringValue(goalNode, "tchnick")
                                            , string.IsNullOrEmpty(enddate) ? DateTime.Now : DateTime.Parse(enddate)
                                            , rate == null ? 0 : rate.Value
                                            , wordcount == null ? 0 : wordcount.Value
                                            , studywordcnt == null ? 0 : studywordcnt.Value
                                            , studymin == null ? 0 : studymin.Value
                                            , (Goal.STATUS)System.Enum.Parse(typeof(Goal.STATUS), h.GetStringValue(goalNode, "gstatus"))));
                                    }
                                }

                                // The period shows months plus days, and the days part is left out
                                // when the server sends "0". For example months 3 and days 12 give
                                // "3개월 12일", and days 0 gives "3개월".
                                if (h.StudySummaryNode != null) {
                                    var dayAfterSttdt = h.GetStringValue(h.StudySummaryNode, "days_after_stddt");
                                    MyRecByDayPeriod.text = h.GetStringValue(h.StudySummaryNode, "months_after_stddt") + "개월"
                                        + (dayAfterSttdt == "0" ? "" : " " + dayAfterSttdt + "일");

                                    var bookCount = h.GetIntegerValue(h.StudySummaryNode, "book_cnt");
                                    MyRecByDayBookCount.text = (bookCount == null ? 0 : bookCount).ToString() + "권";

                                    bookCount = h.GetIntegerValue(h.StudySummaryNode, "word_cnt");
                                    MyRecByDayWordCount.text = (bookCount == null ? 0 : bookCount).ToString() + "단어";

                                    bookCount = h.GetIntegerValue(h.StudySummaryNode, "studymin_sum");
                                    // studymin_sum is taken as minutes. GetTimeString then turns
                                    // the TimeSpan into hour and minute text.
                                    TimeSpan time = new TimeSpan(0, bookCount == null ? 0 : bookCount.Value, 0);
                                    MyRecByDayLearnTime.text = GetTimeString(time);
                                }

                                // The buckets split by rate: 100 is done, 1 to 99 is in progress
                                // and 0 is not started. Each ratio is rounded on its own, so one
                                // goal in each bucket shows 33% three times.
                                doneCount = goals.FindAll(goal => goal.rate == 100).Count;
                                ingCount = goals.FindAll(goal => 0 < goal.rate && goal.rate < 100).Count;
                                beforeCount = goals.FindAll(goal => goal.rate == 0).Count;
                                totalCount = goals.Count;
                                if (h.GoalSummaryNode != null) {
                                    // The counts are always recomputed, but the ratio texts and
                                    // summary template change only when the reply holds a
                                    // GoalSummaryNode.
                                    SummaryFormat(h.GetStringValue(h.GoalSummaryNode, "summary_title"));

                                    // totalCount can be zero when there are no goals; the
                                    // divisor is then kept at one so every ratio shows 0%.
                                    // Example: 3 done of 8 gives 3*100/8 =
                                    // 37.5, shown as 38%.
                                    MyUnfinRatio.text = Mathf.RoundToInt((float)beforeCount * 100 / Mathf.Max(1, totalCount)) + "%";
                                    MyFinishRatio.text = Mathf.RoundToInt((float)doneCount * 100 / Mathf.Max(1, totalCount)) + "%";
                                    MyLateRatio.text = Mathf.RoundToInt((float)ingCount * 100 / Mathf.Max(1, totalCount)) + "%";
                                }
                            }
                            // This push sits outside the type check, so the screen opens even when
                            // the goal reply is not an L02Header.
                            PushState(StartState);
                        });
                });
            } else if (StartState == State.EducatorStudy) {
                // In the educator flow, users holds learners of every wait mode. The later filters
                // split them into linked (DONE) and waiting (WAIT).
                AppComm.getResponse(new NewRequest(new A05Header(User.TYPE.STU, A05Header.WAITMODE.ALL)), header => {
                    // Users 목록 및 상태 얻기.
                    users.Clear();
                    if (header is A05Header) {
                        A05Header h = header as A05Header;

                        if (h.UserNodeList != null) {
                            for (int i = 0; i < h.UserNodeList.Count; i++) {
                                var userNode = h.GetChildNode(h.UserNodeList, i);
                                if (userNode != null) {
                                    int? useridx = null;
                                    User.TYPE usertype = User.TYPE.NONE;
                                    User.WAITMODE waitmode = User.WAITMODE.WAIT;
                                    // If usertype or waitmode fails to parse, useridx is reset to
                                    // null and the node is dropped.
                                    try {
                                        usertype = (User.TYPE)System.Enum.Parse(typeof(User.TYPE), h.GetStringValue(userNode, "usertype"));
                                        waitmode = (User.WAITMODE)System.Enum.Parse(typeof(User.WAITMODE), h.GetStringValue(userNode, "waitmode"));
                                        useridx = h.GetIntegerValue(userNode, "useridx");
                                    } catch {
                                        useridx = null;
                                    }

                                    if (useridx != null) {
                                        users.Add(new User() {
                                            idx = (int)useridx,
                                            email = h.GetStringValue(userNode, "email"),
                                            nick = h.GetStringValue(userNode, "nick"),
                                            icon = h.GetStringValue(userNode, "icon"),
                                            usertype = usertype,
                                            waitmode = waitmode,
                                        });
                                    }
                                }
                            }
                        }
                    }

                    // 학습 관리 내용 얻은 부분.
                    AppComm.getResponse(new NewRequest(new L02Header(ListHeader.REQ.YES, ListHeader.REQ.YES, 0
                            , Goal.STATUS.ALL, 'N', 0, 0, L02Header.FIELD_NAME.DATE, ListHeader.ORDER.ASC)), header2 => {
                                // The goal request here passes 0 where the learner's flow passes
                                // its own member index. The reply fills goals and the educator
                                // record summary.
                                if (header2 is L02Header) {
                                    L02Header h = header2 as L02Header;

                                    goals.Clear();
                                    if (h.GoalNodeList != null) {
                                        for (int i = 0; i < h.GoalNodeList.Count; i++) {
                                            var goalNode = h.GetChildNode(h.GoalNodeList, i);
                                            var stuidx = h.GetIntegerValue(goalNode, "stuidx");
                                            var tchidx = h.GetIntegerValue(goalNode, "tchidx");
                                            var bookidx = h.GetIntegerValue(goalNode, "bookidx");
                                            var rate = h.GetIntegerValue(goalNode, "rate");
                                            var wordcount = h.GetIntegerValue(goalNode, "wordcnt");
                                            var studywordcnt = h.GetIntegerValue(goalNode, "studywordcnt");
                                            var studymin = h.GetIntegerValue(goalNode, "studymin");
                                            var enddate = h.GetStringValue(goalNode, "enddate");
                                            goals.Add(new Goal(stuidx == null ? 0 : stuidx.Value
                                                , tchidx == null ? 0 : tchidx.Value
                                                , bookidx == null ? 0 : bookidx.Value
                                                , h.GetStringValue(goalNode, "bookname")
                                                , h.GetStringValue(goalNode, "bookicon")
                                                , h.GetStringValue(goalNode, "tchnick")
                                                , string.IsNullOrEmpty(enddate) ? DateTime.Now : DateTime.Parse(enddate)
                                                , rate == null ? 0 : rate.Value
                                                , wordcount == null ? 0 : wordcount.Value
                                                , studywordcnt == null ? 0 : studywordcnt.Value
                                                , studymin == null ? 0 : studymin.Value
                                                , (Goal.STATUS)System.Enum.Parse(typeof(Goal.STATUS), h.GetStringValue(goalNode, "gstatus"))));
                                        }
                                    }

                                    if (h.StudySummaryNode != null) {
                                        var dayAfterSttdt = h.GetStringValue(h.StudySummaryNode, "days_after_stddt");
                                        EduRecByDayPeriod.text = h.GetStringValue(h.StudySummaryNode, "months_after_stddt") + "개월"
                                            + (dayAfterSttdt == "0" ? "" : " " + dayAfterSttdt + "일");

                                        // The educator summary adds a learner count; the other
                                        // figures follow the same null-to-0 pattern as the
                                        // learner's summary.
                                        var stuCount = h.GetIntegerValue(h.StudySummaryNode, "stu_cnt");
                                        var bookCount = h.GetIntegerValue(h.StudySummaryNode, "book_cnt");

                                        EduRecByDayStuCount.text = (stuCount == null ? 0 : stuCount).ToString() + "명";
                                        EduRecByDayBookCount.text = (bookCount == null ? 0 : bookCount).ToString() + "권";

                                        bookCount = h.GetIntegerValue(h.StudySummaryNode, "word_cnt");
                                        EduRecByDayWordCount.text = (bookCount == null ? 0 : bookCount).ToString() + "단어";

                                        bookCount = h.GetIntegerValue(h.StudySummaryNode, "studymin_sum");
                                        TimeSpan time = new TimeSpan(0, bookCount == null ? 0 : bookCount.Value, 0);
                                        EduRecByDayLearnTime.text = GetTimeString(time);
                                    }

                                    doneCount = goals.FindAll(goal => goal.rate == 100).Count;
                                    ingCount = goals.FindAll(goal => 0 < goal.rate && goal.rate < 100).Count;
                                    beforeCount = goals.FindAll(goal => goal.rate == 0).Count;
                                    totalCount = goals.Count;
                                    if (h.GoalSummaryNode != null) {
                                        SummaryFormat(h.GetStringValue(h.GoalSummaryNode, "summary_title"));

                                        UnfinRatio.text = Mathf.RoundToInt((float)beforeCount * 100 / Mathf.Max(1, totalCount)) + "%";
                                        FinishRatio.text = Mathf.RoundToInt((float)doneCount * 100 / Mathf.Max(1, totalCount)) + "%";
                                        LateRatio.text = Mathf.RoundToInt((float)ingCount * 100 / Mathf.Max(1, totalCount)) + "%";
                                    }
                                }
                                // As in the MyStudy branch, the push happens whatever type the
                                // goal reply had.
                                PushState(StartState);
                            });
                });
            } else {
                // Other start states need no preloaded data and are pushed at once.
                PushState(StartState);
            }
        }
    }

    /// <summary>
    /// Keeps the server title up to and including its "일간 " marker, then appends a template with
    /// {0} for a count and {1} for an ending. Without the marker the whole string is kept, and the
    /// count and ending appear only if it already holds {0} and {1}.
    /// </summary>
    private void SummaryFormat(string str) {
        var idx = str.IndexOf("일간 ");
        summaryStr = idx == -1 ? str :
            str.Substring(0, idx + "일간 ".Length) + "{0}개의 책을 학습{1}";
    }

    /// <summary>
    /// Clearing currDoGame and the title makes the next appearance start from onAppearInternal's
    /// state setup.
    /// </summary>
    public override void onDisappear() {
        base.onDisappear();
        currDoGame = null;
        Title.text = "";
    }
    #endregion

    #region State Process - Push State, Pop State, Change State
    /// <summary>
    /// 스크린이 진입시 수행되는 초기화 메서드.
    /// </summary>
    private void DoGameCommon() {
        // This is the part of every state's setup that does not depend on the state: the main
        // background and the profile nick and icon.
        MainBG.SetActive(true);
        SetProfile();
    }

    /// <summary>
    /// state를 스택에 Push
    /// </summary>
    /// <param name="state">State를 담고 있는 객체</param>
    private void PushState(State state) {
        // Pushing the state already on top does nothing, so repeated taps on the same button add
        // no duplicate history.
        if (states.Count == 0 || states.Peek() != state) {
            states.Push(state);
            ChangeState(states.Peek());
        }
    }

    /// <summary>
    /// 스택에서 state Pop
    /// 만약 스택에 하나밖에 없다면, 메인스크린으로 이동.
    /// </summary>
    private void PopState() {
        // 스택 크기가 2개 이상인 경우 Pop을 시켜 윗상태로 되돌려준다.
        if (states.Count > 1) {
            // Pop goes back one level and re-runs ChangeState for the state underneath, which
            // reloads that state's data.
            states.Pop();
            ChangeState(states.Peek());
        } else { // 스택 크기가 1개일 경우 메인 화면으로 이동.
            // On the last entry the current handler is hidden with false before control passes to
            // ScreenMain.
            if (currDoGame != null) {
                currDoGame(false);
            }

            screenContainer.changeScreen(Screenton<ScreenMain>.Instance, "onBackPressed()");
        }
    }

    /// <summary>
    /// state가 변했을 때, 값이 대입된 delegation 즉, currDoGame에 State에 맞는 해당 Method 대입.
    /// </summary>
    /// <param name="state">State를 담은 객체.</param>
    private void ChangeState(State state) {
        // ChangeState resets data for the state and stores its handler in currDoGame. It does not
        // call that handler itself.
        switch (state) {
            case State.First: // 버튼 스크린
                currDoGame = DoGame_default;
                break;
            case State.MyStudy: // 나의 학습관리
                #region 데이터 초기화
                // Entering MyStudy drops any books picked earlier, so a new goal always starts
                // with an empty book list.
                selectedBooks.Clear();
                BookList.Init(0);
                BookList.Refresh();
                #endregion
                #region 화면 설정
                CurrState = State.MyStudy;
                Title.text = "나의 학습관리";
                currDoGame = DoGameMyStudy;
                #endregion
                break;
            case State.EducatorList: // 부모님/선생님 리스트
                #region 데이터 초기화
                SetEducators();
                #endregion
                #region 화면 설정
                Title.text = "선생님/부모님";
                currDoGame = DoGameEducatorList;
                #endregion
                break;
            case State.MyRecord: // 나의 학습기록
                #region 화면 설정
                Title.text = "나의 학습기록";
                currDoGame = DoGameMyRecord;
                #endregion
                break;
            case State.EducatorStudy: // 부모/선생님 학습관리
                #region 데이터 초기화
                // SetUsers rebuilds the counters and button states from users. checkedIDs and the
                // book list are reset so an earlier add-goal selection does not carry over.
                SetUsers();
                checkedIDs.Clear();
                selectedBooks.Clear();
                BookList.Init(0);
                BookList.Refresh();
                #endregion
                #region 버튼 setactive 설정
                SetAddGoalButtons(true);
                #endregion
                #region 화면 설정
                CurrState = State.EducatorStudy;
                // The title is left alone while a learner's goal list is open, because
                // OnLearnerGoalList set the learner-specific title.
                if (!LearnerGoalList.transform.parent.parent.gameObject.activeSelf) {
                    Title.text = "선생님/부모님 학습관리";
                }
                currDoGame = DoGameEducatorStudy;
                #endregion
                break;
            case State.EducatorRecord: // 부모/선생님 학습기록
                #region 화면 설정
                Title.text = "선생님/부모님 학습기록";
                currDoGame = DoGameEducatorRecord;
                #endregion
                break;
            case State.AddGoal: // 목표 추가
                #region 데이터 초기화
                // Starting AddGoal in add mode: OnSelectBook appends books until OnModifyGoalBook
                // sets a key.
                modifyMenuKey = "";
                #endregion
                #region 화면 설정
                currDoGame = DoGameAddGoal;
                #endregion
                break;
            case State.AddGoalAddLearner: // 목표 - 학습자 추가
                #region 화면 설정
                currDoGame = DoGameAddGoalAddLearner;
                #endregion
                break;
        }
    }
    #endregion

    #region Add Goal Screen - SetAddGoalButtons, SetAddStduents, SetAddBookButton, SetAcceptButton

    /// <summary>
    /// With init false nothing is reset, so only the default call refreshes the student and book
    /// sections.
    /// </summary>
    private void SetAddGoalButtons(bool init = true) {
        // Common
        if (init) {
            SetAddStudents();
            SetAddBookButton();
        }
    }

    /// <summary>
    /// An empty names string resets the students section to its prompt state. With names present,
    /// accept turns on only when books are also selected; SetAddBookButton does the mirror check.
    /// </summary>
    private void SetAddStudents(string names = "") {
        if (string.IsNullOrEmpty(names)) {
            AddedStudents.transform.Find("Modify").gameObject.SetActive(false);
            AddedStudents.text = "";
            BtnModifyStudents.SetActive(false);
            BtnAddStudents.gameObject.SetActive(true);
            BtnAddStudentsGlow.SetActive(true);
            AddStuendtsTooltip.SetActive(true);

            SetAcceptButton(false);
        } else {
            AddedStudents.transform.Find("Modify").gameObject.SetActive(true);
            AddedStudents.text = names;
            // The modify-students button is offered only in the educator flow. In MyStudy the
            // student is always the signed-in user.
            BtnModifyStudents.SetActive(CurrState == State.EducatorStudy);
            BtnAddStudents.gameObject.SetActive(false);
            BtnAddStudentsGlow.SetActive(false);
            AddStuendtsTooltip.SetActive(false);

            SetAcceptButton(selectedBooks.Count > 0);
        }
    }

    /// <summary>
    /// Accept turns on only when books are selected and the students text is non-empty, so both
    /// sections must be filled in either order.
    /// </summary>
    private void SetAddBookButton() {
        if (selectedBooks.Count > 0) {
            BtnAddBooksGlow.SetActive(false);
            AddBooksTooltip.SetActive(false);

            SetAcceptButton(!string.IsNullOrEmpty(AddedStudents.text));
        } else {
            BtnAddBooksGlow.SetActive(true);
            AddBooksTooltip.SetActive(true);

            SetAcceptButton(false);
        }
    }

    /// <summary>
    /// A disabled button is also drawn at half alpha.
    /// </summary>
    private void SetAcceptButton(bool on = false) {
        BtnGoalAccept.interactable = on;
        BtnGoalAccept.targetGraphic.color = on ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0.5f);
    }
    #endregion

    #region 공용 메서드 - GetTimeString
    /// <summary>
    /// TotalHours gives the whole hours and Minutes the remainder, padded to two digits. For
    /// example 125 minutes gives "2시간 05분", 60 minutes gives "1시간", and zero or negative time gives
    /// "0분".
    /// </summary>
    private string GetTimeString(TimeSpan time) {
        return time.TotalMinutes <= 0 ? "0분" :
            (time.TotalHours < 1 ? "" : (int)time.TotalHours + "시간")
                + (time.Minutes <= 0 ? "" : " " + time.Minutes.ToString("00") + "분");
    }
    #endregion

    #region Ex.Adducator - ModifyEducator, OnAddEducator

    /// <summary>
    /// 부모님/선생님 리스트를 보여준다.
    /// </summary>
    public void ModifyEducator(Transform trans) {
        // SetEducator names each cell after the user's idx. A name that does not parse leaves idx
        // null and nothing opens.
        int? idx = null;
        try {
            idx = Convert.ToInt32(trans.name);
        } catch { }
        if (idx != null) {
            var foundPred = users.FindIndex(user => user.idx == idx);
            if (foundPred != -1) {
                Scenegleton<Dialog2>.Instance.PopupModifyLearner(users[foundPred], OnModifyUser);
            }
        }
    }
    /// <summary>
    /// Slides the educator input panel up when an input field gets focus and back down after
    /// OnAddEducator. The fields stay read-only during a slide so OnAddEducator ignores taps.
    /// </summary>
    private void Update() {
        if (Application.isMobilePlatform) {
            switch (adducatorState) {
                case AdducatorState.UpScrolling:
                    scrollTime += Time.deltaTime;
                    // Mathf.Lerp clamps its factor at 1. After 0.25 s the panel is at 175 with
                    // upPos 350, and from 0.5 s on it sits exactly at the target.
                    var y = Mathf.Lerp(0, showUsers.Count == 0 ? upPosNoUser : upPos, scrollTime / scrollDuration);
                    AdducatorRect.anchoredPosition = new Vector2(0, y);
                    // The exact comparison works because the clamped Lerp returns the endpoint
                    // itself once scrollTime reaches scrollDuration.
                    if (y == (showUsers.Count == 0 ? upPosNoUser : upPos)) {
                        InputID.readOnly = InputNick.readOnly = false;
                        adducatorState = AdducatorState.UpScrolled;
                    }
                    break;
                case AdducatorState.DownScrolled:
                    // The focus check happens only while the panel is fully down, so focus changes
                    // during a slide start nothing.
                    if (InputNick.isFocused || InputID.isFocused) {
                        InputID.readOnly = InputNick.readOnly = true;
                        scrollTime = 0;
                        adducatorState = AdducatorState.UpScrolling;
                    }
                    break;
                case AdducatorState.DownScrolling:
                    scrollTime += Time.deltaTime;
                    var y2 = Mathf.Lerp(showUsers.Count == 0 ? upPosNoUser : upPos, 0, scrollTime / scrollDuration);
                    AdducatorRect.anchoredPosition = new Vector2(0, y2);
                    // When the panel reaches the bottom, OnAddEducator is called again. The state
                    // is now DownScrolled, so it goes on to the server request.
                    if (y2 == 0) {
                        InputID.readOnly = InputNick.readOnly = false;
                        adducatorState = AdducatorState.DownScrolled;
                        OnAddEducator();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The educator grid shows only TCH users. The no-user layout hides the grid and moves the
    /// notice and input to the None positions.
    /// </summary>
    private void SetEducators() {
        adducatorState = AdducatorState.DownScrolled;
        // tch 타입만 리스트에
        showUsers = users.FindAll(user => user.usertype == User.TYPE.TCH);
        // b is compared with a, so users with the higher WAITMODE value come first.
        showUsers.Sort((a, b) => b.waitmode.CompareTo(a.waitmode));

        var notice = AdducatorNotice.rectTransform.localPosition;
        var input = AdducatorInput.localPosition;
        if (showUsers.Count == 0) {
            notice.y = AdducatorNoticeNonePos;
            input.y = AdducatorInputNonePos;
            AdducatorNotice.text = AdducatorNoticeNone;
            EducatorList.gameObject.SetActive(false);
        } else {
            notice.y = AdducatorNoticeExistPos;
            input.y = AdducatorInputExistPos;
            AdducatorNotice.text = AdducatorNoticeExist;
            EducatorList.gameObject.SetActive(true);

            // Each scroll row holds three educator cells: 7 educators give ceil(7/3) = 3 rows, the
            // last with one cell shown.
            EducatorList.ItemCount = Mathf.CeilToInt((float)showUsers.Count / 3);
        }
        AdducatorNotice.rectTransform.localPosition = notice;
        AdducatorInput.localPosition = input;
    }

    // 한 줄의 부모님 선생님 항목 설정
    private void SetEducator(RectTransform obj, int realIndex, int objIndex) {

        // The cell index is row times cells per row plus the cell position. Cells past the end of
        // showUsers are hidden.
        for (int childId = 0; childId < obj.childCount; childId++) {
            int index = realIndex * obj.childCount + childId;
            Transform childObj = obj.GetChild(childId);
            if (index < showUsers.Count) {
                childObj.gameObject.SetActive(true);
                User user = showUsers[index];
                var text = childObj.Find("Nick").GetComponent<Text>();
                childObj.name = user.idx.ToString();
                childObj.GetComponent<UnityEngine.UI.Image>().sprite = Scenegleton<ProfileDialog>.Instance.GetEducatorIconWithIndex(user.idx);
                // Linked and waiting educators both get their nick trimmed to 9 characters.
                text.text = StringUtils.Strimit(user.nick, 9, "...");
                if (user.waitmode == User.WAITMODE.DONE) {
                    childObj.Find("Wait").gameObject.SetActive(false);
                    text.color = doneNickColor;
                    text.transform.Find("Modify").gameObject.SetActive(true);
                    text.transform.Find("Delete").gameObject.SetActive(false);
                } else {
                    childObj.Find("Wait").gameObject.SetActive(true);
                    text.color = waitNickColor;
                    text.transform.Find("Modify").gameObject.SetActive(false);
                    text.transform.Find("Delete").gameObject.SetActive(true);
                }
            } else {
                childObj.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Screen EducatorStudy(부모님/선생님 학습관리) - SetGoal, SetWaitLearner, SetLearner, SetLearnerGoal, SetUsers

    /// <summary>
    /// Sorts goals by end date, newest first.
    /// </summary>
    private void SetGoal() {
        goals.Sort((a, b) => b.enddate.CompareTo(a.enddate));
    }

    /// <summary>
    /// The add-learner tooltip shows only when users is empty. The record and goal buttons are
    /// disabled, at half alpha, until at least one learner is linked.
    /// </summary>
    private void SetUsers() {
        AddLearnerTooltip.SetActive(users.Count == 0);

        int waiting = users.FindAll(user => user.usertype == User.TYPE.STU && user.waitmode == User.WAITMODE.WAIT).Count;
        WaitingCount.text = waiting.ToString();
        if (users.FindAll(user => user.usertype == User.TYPE.STU && user.waitmode == User.WAITMODE.DONE).Count == 0) {
            BtnStudyRecord.interactable = false;
            BtnStudyRecord.targetGraphic.color = new Color(1, 1, 1, 0.5f);
            BtnLearnerGoal.interactable = false;
            BtnLearnerGoal.targetGraphic.color = new Color(1, 1, 1, 0.5f);

            // The waiting tooltip shows only when there are waiting learners and the current view
            // holds none of them, so it is hidden on the waiting tab.
            WaitLearnerTooltip.SetActive(waiting > 0 && showUsers.FindIndex(user => user.waitmode == User.WAITMODE.WAIT) == -1);
        } else {
            BtnStudyRecord.interactable = true;
            BtnStudyRecord.targetGraphic.color = new Color(1, 1, 1, 1);
            BtnLearnerGoal.interactable = true;
            BtnLearnerGoal.targetGraphic.color = new Color(1, 1, 1, 1);
            WaitLearnerTooltip.SetActive(false);
        }
    }
    #endregion

    #region screen default - DoGame_default, BTNs...
    /// <summary>
    /// The First state only toggles the button menu.
    /// </summary>
    private void DoGame_default(bool show = true) {
        FirstMenu.SetActive(show);
    }

    public void OnMyStudy() {
        PushState(State.MyStudy);
    }

    public void OnEducatorList() {
        PushState(State.EducatorList);
    }

    public void OnMyRecord() {
        PushState(State.MyRecord);
    }
    #endregion

    #region Screen MyStudy(나의 학습관리), MyRecord(나의 학습기록) - DoGameMyStudy, DoGameMyRecord

    /// <summary>
    /// Opening MyStudy also runs the record loading of DoGameMyRecord, so the summary and month
    /// list are current there.
    /// </summary>
    private void DoGameMyStudy(bool show = true) {
        MyStudy.SetActive(show);
        if (show)
            DoGameMyRecord(show);
    }

    private void DoGameEducatorList(bool show = true) {
        Adducator.SetActive(show);
    }

    /// <summary>
    /// Only showing triggers a request; hiding does nothing here. recordsByMonth is cleared even
    /// when the reply is not an L06Header, leaving the month list empty.
    /// </summary>
    private void DoGameMyRecord(bool show = true) {
        if (show) {
            AppComm.getResponse(new NewRequest(new L06Header(ListHeader.REQ.YES, User.TYPE.STU, 0, 0
                , StatHeader.FIELD_NAME.MONTH, ListHeader.ORDER.DESC)), header => {
                    recordsByMonth.Clear();
                    if (header is L06Header) {
                        L06Header h = header as L06Header;

                        if (h.StudySummaryNode != null) {
                            var dayAfterSttdt = h.GetStringValue(h.StudySummaryNode, "days_after_stddt");
                            // This summary shows months only; the days value is read but not added
                            // here.
                            MyRecByMonPeriod.text = h.GetStringValue(h.StudySummaryNode, "months_after_stddt") + "개월";

                            var bookCount = h.GetIntegerValue(h.StudySummaryNode, "book_cnt");
                            MyRecByMonBookCount.text = (bookCount == null ? 0 : bookCount).ToString() + "권";

                            bookCount = h.GetIntegerValue(h.StudySummaryNode, "word_cnt");
                            MyRecByMonWordCount.text = (bookCount == null ? 0 : bookCount).ToString() + "단어";

                            bookCount = h.GetIntegerValue(h.StudySummaryNode, "studymin_sum");
                            TimeSpan time = new TimeSpan(0, bookCount == null ? 0 : bookCount.Value, 0);
                            MyRecByMonLearnTime.text = GetTimeString(time);
                        }

                        if (h.MonthNodeList != null) {
                            for (int i = 0; i < h.MonthNodeList.Count; i++) {
                                XmlNode record = h.GetChildNode(h.MonthNodeList, i);
                                // Every month row starts Closed. Missing counts default to 0
                                // through the nullable checks.
                                var r = new Record();
                                r.type = Record.Type.Closed;
                                r.month = h.GetStringValue(record, "month_name");
                                r.monthText = h.GetStringValue(record, "month_name_string");
                                var stus = h.GetIntegerValue(record, "stu_cnt");
                                r.students = (stus == null ? 0 : stus).Value;
                                var bookCount = h.GetIntegerValue(record, "book_cnt");
                                r.booksCount = (bookCount == null ? 0 : bookCount).Value;
                                bookCount = h.GetIntegerValue(record, "word_cnt");
                                r.wordsCount = (bookCount == null ? 0 : bookCount).Value;
                                bookCount = h.GetIntegerValue(record, "studymin_sum");
                                r.learnTime = (bookCount == null ? 0 : bookCount).Value;
                                recordsByMonth.Add(r);
                            }
                        }
                    }

                    // The month list is sized from the fresh rows, and the goal tab is then opened
                    // on its in-progress view when its toggle is on.
                    MyRecordListByMonth.ItemCount = recordsByMonth.Count;
                    if (ToggleMyRecordByGoal.isOn) {
                        OnMyRecordByGoalByLate(true);
                    }
                });
        }
    }

    public void OnMyRecordByGoal(bool on) {
        MyRecordByGoal.SetActive(on);
    }

    private int beforeCount;
    private int ingCount;
    private int doneCount;
    private int totalCount;
    private string summaryStr = "";

    /// <summary>
    /// The first call shows the completed list. Later calls while it stays on advance the sort
    /// through Latest, First and Title and redraw the tab sprites. Turning the toggle off resets
    /// the flag.
    /// </summary>
    public void OnMyRecordByGoalByFinish(bool on) {
        if (on) {
            if (onMyRecordByGoal) {
                // The modulus wraps the sort: Title (2) plus 1 gives 3 % 3 = 0, which is Latest.
                myRecordByGoalState = (RecordByGoalState)(((int)myRecordByGoalState + 1) % (int)RecordByGoalState.Count);
                for (int i = 0; i < MyRecordByGoalTab.Length; i++) { // 나의 달성도 / 목표별 - 소탭 설정
                    MyRecordByGoalTab[i].sprite = TabSprites[3 * i + (int)myRecordByGoalState];
                }
            } else {
                MyRecordByGoal.SetActive(on);
                onMyRecordByGoal = true;
            }
            // Only goals with rate 100 count as completed here, matching doneCount.
            showGoals = goals.FindAll(goal => goal.rate == 100);
            switch (myRecordByGoalState) {
                case RecordByGoalState.Latest:
                    showGoals.Sort((a, b) => b.enddate.CompareTo(a.enddate));
                    break;
                case RecordByGoalState.First:
                    showGoals.Sort((a, b) => a.enddate.CompareTo(b.enddate));
                    break;
                case RecordByGoalState.Title:
                    showGoals.Sort((a, b) => a.bookname.CompareTo(b.bookname));
                    break;
            }

            // summaryStr stays empty until SummaryFormat sets it, and the text is then empty.
            MyRecordInfo.text = string.Format(summaryStr, showGoals.Count, "완료하였습니다.");

            SetRecordListByGoal(MyRecordListByGoal);
        } else {
            MyRecordByGoal.SetActive(on);
            onMyRecordByGoal = false;
        }
    }

    /// <summary>
    /// Pages hold six goals. The current page is kept unless it no longer exists: on page 2 of 13
    /// goals, a filter down to 5 leaves one page and moves to page 0.
    /// </summary>
    private void SetRecordListByGoal(PageControl2 recordList) {
        int page = recordList.curPage,
            count = Mathf.CeilToInt((float)showGoals.Count / 6);
        recordList.Init(count);
        if (page >= count)
            recordList.curPage = count - 1;
        recordList.Refresh();
    }

    /// <summary>
    /// The in-progress view also toggles the button set and always sorts by end date, newest first.
    /// </summary>
    public void OnMyRecordByGoalByLate(bool on) {
        MyRecordByGoal.SetActive(on);
        MyRecordBtnSet.SetActive(on);
        if (on) {
            showGoals = goals.FindAll(goal => 0 < goal.rate && goal.rate < 100);
            showGoals.Sort((a, b) => b.enddate.CompareTo(a.enddate));

            MyRecordInfo.text = string.Format(summaryStr, showGoals.Count, "하고 있습니다.");
            SetRecordListByGoal(MyRecordListByGoal);
        }
    }

    public void OnMyRecordByGoalByUnfinish(bool on) {
        if (on) {
            showGoals = goals.FindAll(goal => goal.rate == 0);

            // The template gets the count of unstarted goals and the ending "학습전".
            MyRecordInfo.text = string.Format(summaryStr, showGoals.Count, "학습전");

            MyRecordListByGoal.Init(Mathf.CeilToInt((float)showGoals.Count / 6));
            MyRecordListByGoal.Refresh();
        }
    }

    /// <summary>
    /// Without a signed-in member the day list is shown empty. Otherwise it shows a copy of all
    /// goals, newest end date first.
    /// </summary>
    public void OnMyRecordByDay(bool on) {
        if (on) {
            if (GameData.getMember() == null) {
                showGoals.Clear();
            } else {
                showGoals = new List<Goal>(this.goals);
            }
            showGoals.Sort((a, b) => b.enddate.CompareTo(a.enddate));
            MyRecordListByDay.ItemCount = showGoals.Count;
            MyRecordByDay.SetActive(true);
        } else {
            MyRecordByDay.SetActive(false);
        }
    }

    public void OnMyRecordByMonth(bool on) {
        MyRecordByMonth.SetActive(on);
    }

    // 학습자 현황 목록 보이기
    public void OnLearnerGoalList(GameObject obj) {
        print(obj.name);
        // The button's object name is taken as the learner's idx. A name that does not parse is
        // ignored.
        try {
            OnLearnerGoalList(Convert.ToInt32(obj.name));
        } catch { }
    }

    private int modifyStuIdx;
    // 학습자 현황 목록 보이기
    private void OnLearnerGoalList(int idx) {
        // modifyStuIdx lets OnGoalModify find goals of this learner instead of the signed-in
        // member. OffLearnerGoalList sets it back to 0.
        modifyStuIdx = idx;
        var learnerIdx = users.FindIndex(user => user.idx == idx);
        DetailLearner.Nick.text = users[learnerIdx].nick;

        // The learner's goals are shown newest end date first, six per page, starting at page 0.
        learnerGoals = goals.FindAll(goal => goal.stuidx == idx);
        learnerGoals.Sort((a, b) => b.enddate.CompareTo(a.enddate));

        LearnerGoalList.Init(Mathf.CeilToInt((float)learnerGoals.Count / 6));
        LearnerGoalList.curPage = 0;
        LearnerGoalList.Refresh();

        Title.text = users[learnerIdx].nick + "의 꺼내놓은 책";
        LearnerGoalList.transform.parent.parent.gameObject.SetActive(true);
    }

    // 특정 사용자의 정보 수정/ 삭제
    public void OnModifyUser(GameObject obj) {
        // The object name is the user idx set by SetEducator or SetStudeltList. The lookup uses
        // showUsers, so only users in the current view can be edited.
        try {
            int userIdx = Convert.ToInt32(obj.name);
            int modifyUserIdx = showUsers.FindIndex(user => user.idx == userIdx);
            if (modifyUserIdx != -1) {
                Scenegleton<Dialog2>.Instance.PopupModifyLearner(showUsers[modifyUserIdx], OnModifyUser);
            }
        } catch { }
    }

    // 수정/ 삭제 결과, sdk 처리 이후
    private void OnModifyUser(int idx, string newNick) {
        // An empty new nick means the link was removed, so the user is dropped. Otherwise only the
        // nick changes.
        var trueUserIdx = users.FindIndex(user => user.idx == idx);

        if (string.IsNullOrEmpty(newNick)) {
            users.RemoveAt(trueUserIdx);
        } else {
            users[trueUserIdx].nick = newNick;
        }
        
        // After the change the view that is showing is redrawn: the educator grid in MyStudy, or
        // the active learner tab and the counters in EducatorStudy.
        if (CurrState == State.MyStudy) {
            SetEducators();
        } else if (CurrState == State.EducatorStudy) { // 학습관리에서 하면서 조건문 수정
            if (ToggleLearnerList.isOn) { // 학습자 리스트일 경우: 클릭된 OBJ는 목록내용만 변경
                OnLearnerList(true);
            } else if (ToggleWaitingList.isOn) {
                OnWaitList(true);
            }
            // 전체 학습 관리 대상에 대한 상황 설정
            SetUsers();
        }
    }

    // 꺼내놓은 책 리스트 뷰 끄기
    public void OffLearnerGoalList() {
        // Resetting modifyStuIdx makes OnGoalModify fall back to the signed-in member.
        modifyStuIdx = 0;
        LearnerList.gameObject.SetActive(true);
        LearnerGoalList.transform.parent.parent.gameObject.SetActive(false);
    }
    #endregion

    #region Screen EducatorStudy(부모님/선생님 학습관리) - DoGameEducatorStudy, OnLearnerList, OnWaitList, SetUser

    /// <summary>
    /// The linked tab lists STU users in DONE mode, four per row. The waiting tooltip appears when
    /// none are linked but some are waiting.
    /// </summary>
    public void OnLearnerList(bool on) {
        if (on) {
            LearnerList.gameObject.SetActive(true);
            showUsers = users.FindAll(user => user.usertype == User.TYPE.STU && user.waitmode == User.WAITMODE.DONE);
            LearnerList.ItemCount = Mathf.CeilToInt((float)showUsers.Count / 4);

            WaitLearnerTooltip.SetActive(showUsers.Count == 0
                && users.FindAll(user => user.usertype == User.TYPE.STU && user.waitmode == User.WAITMODE.WAIT).Count > 0);
        } else {
            // When the tab is switched off while the learner list is hidden, a learner's goal list
            // was open, so it is closed first.
            if (!LearnerList.gameObject.activeSelf) { // 리스트에 나오지 않으면 꺼내놓은 책인지 체크.
                OffLearnerGoalList();
            }
        }
    }

    /// <summary>
    /// The waiting tab lists STU users in WAIT mode, four per row. Its tooltip is hidden because
    /// those users are now on screen.
    /// </summary>
    public void OnWaitList(bool on) {
        if (on) {
            WaitLearnerTooltip.SetActive(false);
            showUsers = users.FindAll(user => user.usertype == User.TYPE.STU && user.waitmode == User.WAITMODE.WAIT);
            LearnerList.ItemCount = Mathf.CeilToInt((float)showUsers.Count / 4);
        }
    }

    /// <summary>
    /// Fills one row with one user from showUsers at the row index.
    /// </summary>
    private void SetUser(RectTransform obj, int realIndex, int objIndex) {
        obj.GetComponent<LearnerList>().SetUser(showUsers[realIndex], false);
    }

    /// <summary>
    /// 학습자 리스트 설정
    /// </summary>
    /// <param name="obj">리스트 객체들.</param>
    /// <param name="realIndex">리스트 번호</param>
    /// <param name="objIndex">스크롤 바의 리스트 번호.</param>
    private void SetStudeltList(RectTransform obj, int realIndex, int objIndex) {
        // Each row holds obj.childCount cells. Only linked users have a clickable cell, a modify
        // icon is shown for linked users and a delete icon for waiting ones.
        for (int childId = 0; childId < obj.childCount; childId++) {
            Transform childObj = obj.GetChild(childId);
            int index = obj.childCount * realIndex + childId;
            if (index < showUsers.Count) {
                childObj.gameObject.SetActive(true);
                User user = showUsers[index];
                childObj.name = user.idx.ToString();
                childObj.GetComponent<UnityEngine.UI.Image>().sprite = Scenegleton<ProfileDialog>.Instance.GetStudentIconWithNumber(user.icon);
                childObj.GetComponent<Button>().interactable = user.waitmode == User.WAITMODE.DONE;
                var text = childObj.Find("Nick").GetComponent<Text>();
                text.text = StringUtils.Strimit(user.nick, 9, "...");
                text.transform.Find("Modify").gameObject.SetActive(user.waitmode == User.WAITMODE.DONE);
                text.transform.Find("Delete").gameObject.SetActive(user.waitmode == User.WAITMODE.WAIT);
            } else {
                childObj.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Screen OnPpopupAddLearner 관련(팝업) - AfterAddLearner, OnPpopupAddLearner
    /// <summary>
    /// Reloads users after a link was added. MyStudy refetches and rebuilds the teacher list;
    /// EducatorStudy asks only for waiting learners and adds those not already present.
    /// </summary>
    private void AfterAddLearner() {
        if (CurrState == State.MyStudy) {
            AppComm.getResponse(new NewRequest(new L03Header()), header => {
                // Users 목록 및 상태 얻기.
                users.Clear();
                if (header is L03Header) {
                    L03Header h = header as L03Header;

                    if (h.TeacherNodeList != null) {
                        for (int i = 0; i < h.TeacherNodeList.Count; i++) {
                            var teacherNode = h.GetChildNode(h.TeacherNodeList, i);
                            if (teacherNode != null) {
                                var tchidx = h.GetIntegerValue(teacherNode, "tchidx");
                                if (tchidx != null) {
                                    users.Add(new User() {
                                        idx = (int)tchidx,
                                        email = h.GetStringValue(teacherNode, "tchemail"),
                                        nick = h.GetStringValue(teacherNode, "tchnick"),
                                        usertype = User.TYPE.TCH,
                                        waitmode = User.WAITMODE.DONE,
                                    });
                                }
                            }
                        }
                    }
                }

                SetEducators();
            });
        } else if (CurrState == State.EducatorStudy) {
            AppComm.getResponse(new NewRequest(new A05Header(User.TYPE.STU, A05Header.WAITMODE.WAIT))
                , header => {
                    // Users 목록 및 상태 얻기.
                    if (header is A05Header) {
                        A05Header h = header as A05Header;

                        if (h.UserNodeList != null) {
                            for (int i = 0; i < h.UserNodeList.Count; i++) {
                                var userNode = h.GetChildNode(h.UserNodeList, i);
                                if (userNode != null) {
                                    int? useridx = null;
                                    User.TYPE usertype = User.TYPE.NONE;
                                    User.WAITMODE waitmode = User.WAITMODE.WAIT;
                                    try {
                                        usertype = (User.TYPE)System.Enum.Parse(typeof(User.TYPE), h.GetStringValue(userNode, "usertype"));
                                        waitmode = (User.WAITMODE)System.Enum.Parse(typeof(User.WAITMODE), h.GetStringValue(userNode, "waitmode"));
                                        useridx = h.GetIntegerValue(userNode, "useridx");
                                    } catch {
                                        useridx = null;
                                    }

                                    if (useridx != null) {
                                        User user = new User() {
                                            idx = (int)useridx,
                                        };
                                        // Existing entries are kept as they are, so a learner
                                        // already in users keeps its old nick and wait mode.
                                        if (users.FindIndex(u => u.idx == user.idx) == -1) {
                                            user.email = h.GetStringValue(userNode, "email");
                                            user.nick = h.GetStringValue(userNode, "nick");
                                            user.icon = h.GetStringValue(userNode, "icon");
                                            user.usertype = usertype;
                                            user.waitmode = waitmode;
                                            users.Add(user);
                                        }
                                    }
                                }
                            }

                            if (ToggleLearnerList.isOn) { // 학습자 리스트일 경우: 클릭된 OBJ는 목록내용만 변경
                                OnLearnerList(true);
                            } else if (ToggleWaitingList.isOn) {
                                OnWaitList(true);
                            }
                            SetUsers(); // 추가, 변경, 삭제 될 때 마다 실행, 맨 밑에 스텝에서 반드시 변경이 일어남.
                        }
                    }
                });
        }
    }

    /// <summary>
    /// The dialog calls AfterAddLearner when it finishes.
    /// </summary>
    public void OnPopupAddLearner() {
        Scenegleton<Dialog2>.Instance.PopupAddLearner(User.TYPE.STU, AfterAddLearner);
    }
    #endregion

    #region 목표 추가 - OnAddGoal, OnAddBookLibrary

    /// <summary>
    /// The AddGoal handler (DoGameAddGoal) fills the form from modifyGoal when one is set.
    /// </summary>
    public void OnAddGoal() {
        PushState(State.AddGoal);
    }

    /// <summary>
    /// Opens the book picker on ScreenMain. A pick comes back through OnSelectBook.
    /// </summary>
    public void OnAddBookLibrary() {
        if (Screenton<ScreenMain>.Instance != null) {
            Screenton<ScreenMain>.Instance.SetManageBook();
        }
    }

    #endregion

    public void OnAddBookSearch() {
        if (Screenton<ScreenMain>.Instance != null) {
            Screenton<ScreenMain>.Instance.SetSearchBook();
        }
    }


    // 목표 - 선택된 책 설정
    private void SetGoalBook(RectTransform obj, int objIndex, int realIndex) {
        // The third argument is used as the page number. Cells are named after the book's bookidx
        // so the remove buttons can pass it back.
        for (int childId = 0; childId < obj.childCount; childId++) {
            Transform childObj = obj.GetChild(childId);
            int index = realIndex * obj.childCount + childId;
            if (index < selectedBooks.Count) {
                childObj.gameObject.SetActive(true);
                childObj.name = selectedBooks[index].bookidx.ToString();

                childObj.GetComponent<RawebImage>().SetSprite(selectedBooks[index].bookicon);
                childObj.Find("Name").GetComponent<Text>().text = selectedBooks[index].bookname;
            } else {
                childObj.gameObject.SetActive(false);
            }
        }
    }

    // 목표 달성 설정(꺼내놓은 책)
    private void SetGoal(RectTransform obj, int realIndex, int objIndex) {
        // Binds one goal from goals by row index.
        SetGoal(obj, goals[realIndex]);
    }

    /// <summary>
    /// Goals set by the signed-in member, or with tchidx 0, are labelled as the user's own and may
    /// be removed only while their rate is 0. Goals set by others show the educator nick and no
    /// buttons.
    /// </summary>
    private void SetGoal(RectTransform obj, Goal goal) {
        obj.name = goal.bookidx.ToString();

        obj.Find("Date").GetComponent<Text>().text = goal.enddate.ToString(
            "yy. MM. dd (ddd)", System.Globalization.CultureInfo.CreateSpecificCulture("ko-KR"));
        obj.Find("Book").GetComponent<Text>().text = goal.bookname;
        if (goal.tchidx == 0 || goal.tchidx == GameData.getMember()) {
            obj.Find("Educator").GetComponent<Text>().text = "나";
            obj.sizeDelta = new Vector2(1007, 107);
            obj.Find("Modify").gameObject.SetActive(false);
            obj.Find("Remove").gameObject.SetActive(goal.rate == 0);
        } else {
            obj.Find("Educator").GetComponent<Text>().text = goal.tchnick;
            obj.sizeDelta = new Vector2(1007, 107);
            obj.Find("Modify").gameObject.SetActive(false);
            obj.Find("Remove").gameObject.SetActive(false);
        }

        // The rate is a percentage, so 40 fills the gauge to 0.4 and shows "40% 달성!".
        obj.Find("Progress/Gauge").GetComponent<UnityEngine.UI.Image>().fillAmount = goal.rate / 100f;
        obj.Find("Progress/Text").GetComponent<Text>().text = goal.rate.ToString() + "% 달성!";
    }

    // 학습자 달성도
    private void SetLearnerGoal(RectTransform obj, int objIndex, int realIndex) {
        // As in SetGoalBook, the third argument is the page. The nick child is optional, and the
        // date line gains "by me" or "by" and the setting educator's nick.
        for (int childId = 0; childId < obj.childCount; childId++) {
            Transform childObj = obj.GetChild(childId);
            int index = realIndex * obj.childCount + childId;
            if (index < learnerGoals.Count) {
                childObj.gameObject.SetActive(true);
                childObj.name = learnerGoals[index].bookidx.ToString();

                childObj.GetComponent<RawebImage>().SetSprite(learnerGoals[index].bookicon);
                childObj.Find("Count/Count").GetComponent<Text>().text = learnerGoals[index].wordcnt.ToString();
                childObj.Find("Name").GetComponent<Text>().text = learnerGoals[index].bookname;
                var info = childObj.Find("Info");
                var date = info.Find("NameDate/Text").GetComponent<Text>();
                date.text = learnerGoals[index].enddate.ToString("yy.MM.dd");

                var nick = childObj.Find("Nick");
                if (nick != null) {
                    var userIndex = users.FindIndex(user => user.idx == learnerGoals[index].stuidx);
                    nick.GetComponent<Text>().text = StringUtils.Strimit(userIndex == -1 ? "" : users[userIndex].nick, 9, "...");
                }

                if (GameData.getMember() == learnerGoals[index].tchidx) {
                    date.text += "\nby me";
                } else {
                    var educatorIndex = users.FindIndex(user => user.idx == learnerGoals[index].tchidx);
                    // The nick from users is preferred; the goal's own tchnick is the fallback
                    // when that educator is not in users.
                    string educatorNick = educatorIndex == -1 ? learnerGoals[index].tchnick : users[educatorIndex].nick;

                    date.text += string.IsNullOrEmpty(educatorNick) ? "" : "\nby " + StringUtils.Strimit(educatorNick, 9, "...");
                }

                info.Find("Rate").gameObject.SetActive(false);
            } else {
                childObj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 디스플레이 된 도서 선택.
    /// </summary>
    /// <param name="book">선택할 도서.</param>
    public void OnSelectBook(MenuItem book) {
        // A key that does not parse leaves bookidx 0 and the pick is ignored. The picker is closed
        // at the end in every case.
        int bookidx = 0;
        try { // string <-> int 변환
            bookidx = Convert.ToInt32(book.getMenuKeyString());
        } catch { }

        if (bookidx != 0) {
            // In add mode a book already in the list is ignored. The list then jumps to its last
            // page: the 7th book makes ceil(7/6) = 2 pages and shows page 1.
            if (string.IsNullOrEmpty(modifyMenuKey)) {
                var foundPred = selectedBooks.FindIndex(sb => sb.bookidx == bookidx);
                if (foundPred == -1) {
                    selectedBooks.Add(new BeforeGoal(bookidx, book.getTitle(), book.getImage()));

                    int total = Mathf.CeilToInt((float)selectedBooks.Count / 6);
                    BookList.Init(total);
                    BookList.curPage = total - 1;
                    BookList.Refresh();

                    SetAddBookButton();
                }
            } else {
                // In modify mode the book whose bookidx matches modifyMenuKey is replaced in
                // place, so its position and the page stay the same.
                var foundPred = selectedBooks.FindIndex(sb => sb.bookidx.ToString() == modifyMenuKey);
                if (foundPred != -1) {
                    selectedBooks[foundPred] = new BeforeGoal(bookidx, book.getTitle(), book.getImage());
                    BookList.Refresh();
                }
            }
        }

        Screenton<ScreenMain>.Instance.UnSetManagerBook();
    }

    /// <summary>
    /// 목표 책 메뉴 중 '삭제'
    /// </summary>
    /// <param name="obj">객체.</param>
    public void OnRemoveGoalBook(GameObject obj) {
        // The cell name is the bookidx string set in SetGoalBook.
        OnModifyGoalBook(obj.name, false);
    }

    /// <summary>
    /// 목표 '책 삭제/수정'
    /// </summary>
    /// <param name="menuKey">책에 설정된 key</param>
    /// <param name="modify">수정 버튼(Add Book 버튼)과 기존 책을 수정하기 위한 책 설정 버튼의 기준.</param>
    private void OnModifyGoalBook(string menuKey, bool modify = true) {
        // Modify remembers the key and opens the library. OnSelectBook then replaces that book
        // instead of adding one.
        if (modify) {
            modifyMenuKey = menuKey;
            OnAddBookLibrary();
        } else { // 책 삭제
            int remove = selectedBooks.FindIndex(book => book.bookidx.ToString() == menuKey);
            if (remove != -1) {
                selectedBooks.RemoveAt(remove);
                // After a removal the page is clamped. Removing the 7th of 7 books while on page 1
                // leaves ceil(6/6) = 1 page and shows page 0.
                int page = BookList.curPage,
                    count = Mathf.CeilToInt((float)selectedBooks.Count / 6);
                BookList.Init(count);
                if (page >= count)
                    BookList.curPage = count - 1;
                BookList.Refresh();
                SetAddBookButton();
            }
        }
    }

    /// <summary>
    /// 목표 수정 메시지.
    /// </summary>
    /// <param name="obj">객체</param>
    public void OnGoalModify(GameObject obj) {
        // The public entry passes false, which takes the put-away path.
        OnGoalModify(obj, false);
    }

    /// <summary>
    /// 목표 수정
    /// </summary>
    /// <param name="obj">객체</param>
    /// <param name="modify">수정 클릭시 true, 넣어두기 클릭시 false</param>
    private void OnGoalModify(GameObject obj, bool modify = true) {
        // A goal is found by the learner and book pair. The learner is the one whose goal list is
        // open, or the signed-in member when none is.
        int bookidx = -1;
        try {
            bookidx = Convert.ToInt32(obj.name);
        } catch { }
        int stuidx = modifyStuIdx == 0 ? GameData.getMember().Value : modifyStuIdx;
        int theidx = goals.FindIndex(goal => goal.stuidx == stuidx && goal.bookidx == bookidx);
        if (theidx != -1) {
            if (modify) {
                modifyGoal = goals[theidx];
                OnAddGoal();
            } else {
                // The request is sent only after the user confirms. It carries the goal's book,
                // path and learner with duration -1.
                Scenegleton<Dialog2>.Instance.YesNo("넣어두기", "넣어두기를 하면 첫화면에서 선택한 책이 사라집니다.\n넣어두시겠습니까?", "넣어두기", "취소", () => {
                    List<L01Header.GoalBook> goalBooks = new List<L01Header.GoalBook>();
                    goalBooks.Add(new L01Header.GoalBook() {
                        bookidx = goals[theidx].bookidx.ToString(),
                        bookpath = goals[theidx].bookicon,
                        duration = -1,
                        stuidx = goals[theidx].stuidx
                    });

                    // On an L01Header reply the matching goal is removed from goals and, while the
                    // learner's list is open, from learnerGoals, whose page is then clamped.
                    AppComm.getResponse(new NewRequest(new L01Header(goalBooks)), (NewHeader res) => {
                        if (res is L01Header) {
                            for (int i = 0; i < goalBooks.Count; i++) {
                                try {
                                    int delGoalidx = Convert.ToInt32(goalBooks[i].bookidx);
                                    int removeGoal = goals.FindIndex(goal => goal.stuidx == goalBooks[i].stuidx && goal.bookidx == delGoalidx);
                                    if (removeGoal != -1) {
                                        goals.RemoveAt(removeGoal);
                                    }

                                    if (LearnerGoalList.gameObject.activeInHierarchy) {
                                        removeGoal = learnerGoals.FindIndex(goal => goal.stuidx == goalBooks[i].stuidx && goal.bookidx == delGoalidx);
                                        if (removeGoal != -1) {
                                            learnerGoals.RemoveAt(removeGoal);
                                        }
                                    }
                                } catch { }
                            }

                            if (LearnerGoalList.gameObject.activeInHierarchy) {
                                int page = LearnerGoalList.curPage,
                                    count = Mathf.CeilToInt((float)learnerGoals.Count / 6);
                                LearnerGoalList.Init(count);
                                if (page >= count)
                                    LearnerGoalList.curPage = count - 1;
                                LearnerGoalList.Refresh();
                            }
                        }
                    });
                }, null);
            }
        }
    }
    #region 목표 - 책 선택
    /// <summary>
    /// 목표 - 책 선택 영역 닫기.
    /// </summary>
    public void OnCloseBook() {
        // Closing the picker area also leaves modify mode, so the next pick adds a book.
        modifyMenuKey = "";
        SelectBook.gameObject.SetActive(false);
    }

    /// <summary>
    /// 목표 - 만들기
    /// </summary>
    public void OnSetupGoal() {
        // duration is the whole days left, rounded up. The default date 14 days ahead gives 14; a
        // date earlier today gives Ceil of a small negative, which is 0, and is still accepted.
        // Past dates give a negative value and nothing is sent.
        if (selectedBooks.Count > 0) {
            int duration = Mathf.CeilToInt((float)(goalDate - DateTime.Now).TotalDays);
            if (GameData.getMember() != null && duration >= 0) {
                List<int> stuidxes;
                List<L01Header.GoalBook> goalBooks = new List<L01Header.GoalBook>();

                // The educator flow sets goals for every checked learner; the learner's own flow
                // uses only the member index.
                stuidxes = CurrState != State.MyStudy ? new List<int>(checkedIDs) : new List<int>() { GameData.getMember().Value };
                for (int i = 0; i < selectedBooks.Count; i++) {
                    for (int j = 0; j < stuidxes.Count; j++) {
                        // One GoalBook is sent per book and learner pair: 2 books for 3 learners
                        // send 6 entries. Icon paths are cut to start at "/CONTENTS" when they
                        // contain it.
                        int contentsPos = selectedBooks[i].bookicon.IndexOf("/CONTENTS");
                        goalBooks.Add(new L01Header.GoalBook() {
                            stuidx = stuidxes[j],
                            bookidx = selectedBooks[i].bookidx.ToString(),
                            duration = duration,
                            bookpath = contentsPos == -1 ? selectedBooks[i].bookicon : selectedBooks[i].bookicon.Substring(contentsPos)
                        });
                    }
                }

                AppComm.getResponse(new NewRequest(new L01Header(goalBooks)), (NewHeader res) => {
                    if (res is L01Header) {
                        for (int i = 0; i < selectedBooks.Count; i++) {
                            for (int j = 0; j < stuidxes.Count; j++) {
                                // Local goals are added only for pairs not already present, with
                                // rate 0 and status ING, so the lists update without reloading.
                                if (goals.FindIndex(goal => goal.stuidx == stuidxes[j] && goal.bookidx == selectedBooks[i].bookidx) == -1) {
                                    goals.Add(new Goal(stuidxes[j], GameData.getMember() == null ? 0 : GameData.getMember().Value, selectedBooks[i].bookidx, selectedBooks[i].bookname
                                        , selectedBooks[i].bookicon, "", goalDate, 0, 0, 0, 0, Goal.STATUS.ING));
                                }
                            }
                        }
                        Scenegleton<Dialog2>.Instance.OK("알림", "학습목표가 설정되었습니다.", "확인", afterSetupGoal);
                    }
                });
            }
        }
    }

    /// <summary>
    /// After the OK dialog, the back handling closes any open overlay or pops the AddGoal state.
    /// </summary>
    private void afterSetupGoal() {
        onBackPressed();
    }

    #endregion

    /// <summary>
    /// MyStudy fills the students label with the user's own nick. The educator flow fills it from
    /// checkedIDs only when a goal is being edited.
    /// </summary>
    private void DoGameAddGoal(bool show) {
        AddGoal.SetActive(show);

        if (show) {
            if (CurrState == State.MyStudy) {
                SetAddStudents(Scenegleton<ProfileDialog>.Instance.MyNick);
            } else if (CurrState == State.EducatorStudy) {
                // 수정 상황
                if (modifyGoal != null) {
                    // The edited goal's learner is added to checkedIDs, and names come from
                    // showUsers; ids not found there give an empty name.
                    checkedIDs.Add(modifyGoal.stuidx);
                    SetAddStudents(string.Join(", ", checkedIDs.ConvertAll(
                        (id) => {
                            var idx = showUsers.FindIndex(user => user.idx == id);
                            if (idx != -1) {
                                return showUsers[idx].nick;
                            } else {
                                return "";
                            }
                        }).ToArray()));
                }
            }

            // Editing seeds the book list and date from the goal and clears modifyGoal, so the
            // next AddGoal opens empty with the default date.
            if (modifyGoal != null) {
                selectedBooks.Add(new BeforeGoal(modifyGoal.bookidx, modifyGoal.bookname, modifyGoal.bookicon));
                int total = Mathf.CeilToInt((float)selectedBooks.Count / 6);
                BookList.Init(total);
                BookList.curPage = total - 1;
                BookList.Refresh();
                SelectDate(modifyGoal.enddate);
                modifyGoal = null;

                SetAddBookButton();
            } else { // 수정 상황이 아닐 때.
                // A new goal defaults to an end date 14 days from now.
                SelectDate(DateTime.Now.AddDays(14));
            }
        }
    }

    #region Screen EducatorStudy(부모님/선생님 학습관리) - OnAddLearner, 인기척 할때 쓰는 메서드

    /// <summary>
    /// Types with no entry in typeString give an empty string.
    /// </summary>
    public string GetTypeString(User.TYPE usertype) {
        if (!typeString.ContainsKey(usertype)) {
            return "";
        }

        return typeString[usertype];
    }

    private readonly Dictionary<User.TYPE, string> typeString = new Dictionary<User.TYPE, string>() {
        {User.TYPE.TCH, "선생님/부모님"},
        {User.TYPE.STU, "학습자"} };

    // 선생님/부모님 학습관리의 학습자 추가 버튼 클릭시.
    public void OnAddLearner() {
        // The check list works on a copy, so closing it without accepting leaves checkedIDs
        // unchanged.
        checkingIDs = new List<int>(checkedIDs);
        if (checkingIDs.Count > 0) {
            CheckedStudents.text = string.Join(",", checkingIDs.ConvertAll(
                (id) => {
                    var idx = showUsers.FindIndex(user => user.idx == id);
                    if (idx != -1) {
                        return showUsers[idx].nick;
                    } else {
                        return "";
                    }
                }).ToArray());
        } else {
            CheckedStudents.text = "";
        }

        DoGameAddGoalAddLearner(true);
    }
    #endregion

    /// <summary>
    /// 부모/선생님 목록 - 추가화면에서의 ADD 버튼
    /// </summary>
    public void OnAddEducator() {
        // While a slide is running the fields are read-only and taps are ignored. Update calls
        // this method again when the slide down ends.
        if (InputID.readOnly || InputNick.readOnly) {
            return;
        }

        bool isError = false;
        if (string.IsNullOrEmpty(InputID.text)) {
            InputIDNotice.transform.parent.gameObject.SetActive(true);
            InputIDNotice.text = "아이디를 입력해 주세요";
            isError = true;
        } else {
            InputIDNotice.transform.parent.gameObject.SetActive(false);
            InputIDNotice.text = "";
        }
        if (string.IsNullOrEmpty(InputNick.text)) {
            InputNickNotice.transform.parent.gameObject.SetActive(true);
            InputNickNotice.text = "닉네임을 입력해 주세요";
            isError = true;
        } else {
            InputNickNotice.transform.parent.gameObject.SetActive(false);
            InputNickNotice.text = "";
        }

        if (isError) {
            return;
        }

        // On mobile with the panel up, the first valid tap only starts the slide down. In any
        // other state the ID is looked up and the link request is sent.
        switch (adducatorState) {
            case AdducatorState.UpScrolled:
                adducatorState = AdducatorState.DownScrolling;
                scrollTime = 0;
                InputID.readOnly = InputNick.readOnly = true;
                break;
            default:
                // The ID is looked up first; a null uid shows the server message, or a default
                // text when none is sent. Only a known ID leads to the link request, and success
                // clears the inputs and reloads the list.
                AppComm.getResponse(new NewRequest(new A03Header(User.TYPE.TCH, InputID.text)), (uid, message) => {
                    if (uid == null) {
                        InputIDNotice.transform.parent.gameObject.SetActive(true);
                        InputIDNotice.text = string.IsNullOrEmpty(message) ? "입력하신 ID를 연결할 수 없습니다. 리도보카에 가입한 후 연결하셔야 합니다." : message;
                    } else {
                        AppComm.getResponse2(new NewRequest(new A04Header(User.TYPE.TCH, A04Header.EDITMODE.NEW, InputID.text, InputNick.text)), result => {
                            if (result) {
                                Scenegleton<Dialog2>.Instance.OK("알림", InputNick.text + "님이 " + GetTypeString(User.TYPE.TCH) + "으로 추가 되었습니다.", "확인", () => {
                                    InputID.text = "";
                                    InputNick.text = "";
                                    AfterAddLearner();
                                });
                            }
                        });
                    }
                }, true);
                break;
        }
    }
    #region DoGameAddGoal, DoGameAddGoalAddLearner 펑션.

    /// <summary>
    /// The check list shows every linked user of any type. Closing it drops the working copy and
    /// rebuilds the students label from checkedIDs, or resets it when none are checked.
    /// </summary>
    private void DoGameAddGoalAddLearner(bool show) {
        CheckedStudents.transform.parent.parent.gameObject.SetActive(show);
        if (show) {
            showUsers = users.FindAll(user => user.waitmode == User.WAITMODE.DONE);
            // This is ceil(count/4) in integers: 9 users give 2 + 1 = 3 rows.
            LearnerCheckList.ItemCount = (showUsers.Count / 4) + (showUsers.Count % 4 == 0 ? 0 : 1);
        } else {
            checkingIDs.Clear();
            if (checkedIDs.Count > 0) {
                SetAddStudents(string.Join(", ", checkedIDs.ConvertAll(
                    (id) => {
                        var idx = showUsers.FindIndex(user => user.idx == id);
                        if (idx != -1) {
                            return showUsers[idx].nick;
                        } else {
                            return "";
                        }
                    }).ToArray()));
            } else {
                SetAddStudents();
            }
        }
    }

    // 학습자 추가 하기 중 '추가'
    public void OnAddStudentsAccept() {
        // Accept commits the working copy before the list closes, so the label is rebuilt from the
        // new selection.
        checkedIDs = new List<int>(checkingIDs);
        DoGameAddGoalAddLearner(false);
    }

    // 학습자 추가 하기 중 'X'
    public void OnCloseLearnerList() {
        DoGameAddGoalAddLearner(false);
    }

    private void SetRank(RectTransform obj, int realIndex, int objIndex) {

    }

    private void SetCheckList(RectTransform line, int realIndex, int objIndex) {
        // togglable is false while isOn is set, so OnCheckStudent ignores toggle events fired by
        // that assignment.
        togglable = false;

        for (int childId = 0; childId < line.childCount; childId++) {
            int index = realIndex * 4 + childId;
            Transform childObj = line.GetChild(childId);
            if (index < showUsers.Count) {
                // The cell is named after its index into showUsers, not the user idx;
                // OnCheckStudent reads it back as that index.
                childObj.name = index.ToString();
                childObj.gameObject.SetActive(true);
                childObj.GetComponent<Toggle>().isOn = checkedIDs.Contains(showUsers[index].idx);
                childObj.Find("Label").GetComponent<Text>().text = showUsers[index].nick;
            } else {
                childObj.gameObject.SetActive(false);
            }
        }

        togglable = true;
    }
    #endregion

    #region checks show users ID

    bool togglable = true;

    public void OnCheckStudent(Toggle toggle) {
        if (!togglable)
            return;

        int index = -1;

        try {
            // A name that does not parse leaves index -1, and the toggle change is ignored.
            index = Convert.ToInt32(toggle.name);
        } catch { }

        // The working list gains or loses the user's idx, and the label is rebuilt from the
        // remaining ids in order.
        if (index >= 0 && index < showUsers.Count) {
            if (toggle.isOn) {
                checkingIDs.Add(showUsers[index].idx);
            } else {
                checkingIDs.Remove(showUsers[index].idx);
            }
            if (checkingIDs.Count > 0) {
                CheckedStudents.text = string.Join(", ", checkingIDs.ConvertAll((id) => {
                    var id2 = showUsers.FindIndex(user => user.idx == id);
                    if (id2 != -1) {
                        return showUsers[id2].nick;
                    } else {
                        return "";
                    }
                }).ToArray());
            } else {
                CheckedStudents.text = "";
            }
        }
    }
    #endregion

    #region Screen EducatorRecord(부모님/선생님 학습기록) - OnEducationRecord, DoGameEducatorStudy, DoGameEducatorRecord, _기타

    public void OnEducatorRecord() {
        PushState(State.EducatorRecord);
    }

    /// <summary>
    /// Showing the educator study also refreshes whichever learner tab is on.
    /// </summary>
    private void DoGameEducatorStudy(bool show = true) {
        SubBG.SetActive(show);
        EducatorStudy.SetActive(show);

        if (show) {
            if (ToggleLearnerList.isOn) { // 학습자 리스트일 경우: 클릭된 OBJ는 목록내용만 변경
                OnLearnerList(true);
            } else if (ToggleWaitingList.isOn) {
                OnWaitList(true);
            }
        }
    }

    /// <summary>
    /// Loads the monthly records for the educator. On reply it resets the learner filter to all,
    /// reopens the day or goal view, and rebuilds the filter list.
    /// </summary>
    private void DoGameEducatorRecord(bool show = true) {
        if (show) {
            // 학습 기록
            AppComm.getResponse(new NewRequest(new L06Header(ListHeader.REQ.YES, User.TYPE.TCH, 0, 0
                , StatHeader.FIELD_NAME.MONTH, ListHeader.ORDER.DESC)), header => {
                    recordsByMonth.Clear();
                    if (header is L06Header) {
                        L06Header h = header as L06Header;

                        if (h.StudySummaryNode != null) {
                            var dayAfterSttdt = h.GetStringValue(h.StudySummaryNode, "days_after_stddt");
                            EduRecByMonPeriod.text = h.GetStringValue(h.StudySummaryNode, "months_after_stddt") + "개월";

                            var stucnt = h.GetIntegerValue(h.StudySummaryNode, "stu_cnt");
                            EduRecByMonStuCount.text = (stucnt == null ? 0 : stucnt).ToString() + "명";

                            var bookCount = h.GetIntegerValue(h.StudySummaryNode, "book_cnt");
                            EduRecByMonBookCount.text = (bookCount == null ? 0 : bookCount).ToString() + "권";

                            bookCount = h.GetIntegerValue(h.StudySummaryNode, "word_cnt");
                            EduRecByMonWordCount.text = (bookCount == null ? 0 : bookCount).ToString() + "단어";

                            bookCount = h.GetIntegerValue(h.StudySummaryNode, "studymin_sum");
                            TimeSpan time = new TimeSpan(0, bookCount == null ? 0 : bookCount.Value, 0);
                            EduRecByMonLearnTime.text = GetTimeString(time);
                        }

                        if (h.MonthNodeList != null) {
                            for (int i = 0; i < h.MonthNodeList.Count; i++) {
                                XmlNode record = h.GetChildNode(h.MonthNodeList, i);
                                var r = new Record();
                                r.type = Record.Type.Closed;
                                r.month = h.GetStringValue(record, "month_name");
                                r.monthText = h.GetStringValue(record, "month_name_string");

                                var stuCount = h.GetIntegerValue(record, "stu_cnt");
                                r.students = (stuCount == null ? 0 : stuCount).Value;
                                var bookCount = h.GetIntegerValue(record, "book_cnt");
                                r.booksCount = (bookCount == null ? 0 : bookCount).Value;
                                bookCount = h.GetIntegerValue(record, "word_cnt");
                                r.wordsCount = (bookCount == null ? 0 : bookCount).Value;
                                bookCount = h.GetIntegerValue(record, "studymin_sum");
                                r.learnTime = (bookCount == null ? 0 : bookCount).Value;
                                recordsByMonth.Add(r);
                            }
                        }
                    }

                    EducatorRecord.SetActive(true);
                    // Every load starts unfiltered, to match the label "전체 학습자" set below.
                    filterIdx = 0;
                    if (ToggleEducatorRecordByDay.isOn) {
                        OnEducatorByDay(true);
                    } else {
                        OnEducatorByGoal();
                    }

                    showUsers = users.FindAll(user => user.usertype == User.TYPE.STU && user.waitmode == User.WAITMODE.DONE);
                    // Row 0 of the filter list is "all learners", so the count is one more than
                    // the linked learners.
                    StudentFilterList.ItemCount = showUsers.Count + 1;
                    StudentFilterList.gameObject.SetActive(false);

                    FilteredNick.text = "전체 학습자";
                });
        } else {
            EducatorRecord.SetActive(false);
        }
    }

    /// <summary>
    /// With filterIdx 0 all goals are shown; otherwise only goals of that learner, newest end date
    /// first.
    /// </summary>
    public void OnEducatorByDay(bool on) {
        if (on) {
            showGoals = filterIdx == 0 ? new List<Goal>(goals) : goals.FindAll(goal => goal.stuidx == filterIdx);
            showGoals.Sort((a, b) => b.enddate.CompareTo(a.enddate));
            RecordListByDay.ItemCount = showGoals.Count;
            EducatorRecordByDay.SetActive(true);
        } else {
            EducatorRecordByDay.SetActive(false);
        }
    }

    /// <summary>
    /// The row name is the index into recordsByMonth written by SetRecordListByMonth. A name that
    /// does not parse leaves -1 and no request is made.
    /// </summary>
    private void OnRecordMonthDetail(GameObject obj) {
        int index = -1;
        try {
            index = Convert.ToInt32(obj.name);
        } catch { }

        if (index != -1) {
            // The detail request names the month and sorts by student name. Its rows reuse Record
            // with the student name in monthText and stuidx in students.
            AppComm.getResponse(new NewRequest(new L07Header(recordsByMonth[index].month, 0, 0, StatHeader.FIELD_NAME.STUNAME, ListHeader.ORDER.ASC)), header => {
                if (header is L07Header) {
                    L07Header h = header as L07Header;

                    recordsByMonthDetail.Clear();
                    for (int i = 0; i < h.MonthNodeList.Count; i++) {
                        var record = h.GetChildNode(h.MonthNodeList, i);
                        var r = new Record();
                        r.type = Record.Type.Closed;
                        r.monthText = h.GetStringValue(record, "stuname");
                        var stus = h.GetIntegerValue(record, "stuidx");
                        r.students = (stus == null ? 0 : stus).Value;
                        var bookCount = h.GetIntegerValue(record, "book_cnt");
                        r.booksCount = (bookCount == null ? 0 : bookCount).Value;
                        bookCount = h.GetIntegerValue(record, "word_cnt");
                        r.wordsCount = (bookCount == null ? 0 : bookCount).Value;
                        bookCount = h.GetIntegerValue(record, "studymin_sum");
                        r.learnTime = (bookCount == null ? 0 : bookCount).Value;
                        recordsByMonthDetail.Add(r);
                    }

                    RecordListByMonth.gameObject.SetActive(false);
                    DetailRecordListByMonth.gameObject.SetActive(true);
                    // The header repeats the month's summary from the row that was tapped.
                    MonthDetailTop.Find("ByMonth/ByMonth").GetComponent<Text>().text = recordsByMonth[index].monthText;
                    MonthDetailTop.Find("Student/Student").GetComponent<Text>().text = recordsByMonth[index].students.ToString();
                    MonthDetailTop.Find("BooksCount/BooksCount").GetComponent<Text>().text = recordsByMonth[index].booksCount.ToString();
                    MonthDetailTop.Find("WordsCount/WordsCount").GetComponent<Text>().text = recordsByMonth[index].wordsCount.ToString();
                    MonthDetailTop.Find("LearnTime/LearnTime").GetComponent<Text>().text = recordsByMonth[index].learnTime.ToString();

                    // The current learner filter is applied at once, so opening a month while
                    // filtered shows only that learner.
                    showMonthDetail =filterIdx == 0 ? new List<Record>(recordsByMonthDetail) : recordsByMonthDetail.FindAll(record => record.students == filterIdx);
                    DetailRecordListByMonth.ItemCount = showMonthDetail.Count;
                }
            });
        }
    }

    /// <summary>
    /// The nick from users is preferred, trimmed to 10 characters, and the server's student name is
    /// the fallback.
    /// </summary>
    private void SetDetailRecordListByMonth(RectTransform obj, int realIndex, int objIndex) {
        var studentIndex = users.FindIndex(user => user.idx == showMonthDetail[realIndex].students);
        obj.Find("Name/Content").GetComponent<Text>().text = StringUtils.Strimit(studentIndex == -1 ? showMonthDetail[realIndex].monthText : users[studentIndex].nick, 10, "...");
        obj.Find("BooksCount/Content").GetComponent<Text>().text = showMonthDetail[realIndex].booksCount.ToString();
        obj.Find("WordsCount/Content").GetComponent<Text>().text = showMonthDetail[realIndex].wordsCount.ToString();
        obj.Find("LearnTime/Content").GetComponent<Text>().text = showMonthDetail[realIndex].learnTime.ToString();
    }

    /// <summary>
    /// Goes back from a month's detail to the month list; the detail rows stay in memory for the
    /// filter.
    /// </summary>
    public void OnUnfoldDeatilMonthList() {
        DetailRecordListByMonth.gameObject.SetActive(false);
        RecordListByMonth.gameObject.SetActive(true);
    }

    /// <summary>
    /// The row name is set to its index so the detail button added in Start can find the month.
    /// </summary>
    private void SetRecordListByMonth(RectTransform obj, int realIndex, int objIndex) {
        obj.name = realIndex.ToString();
        obj.Find("ByMonth/ByMonth").GetComponent<Text>().text = recordsByMonth[realIndex].monthText;
        obj.Find("Student/Student").GetComponent<Text>().text = recordsByMonth[realIndex].students.ToString();
        obj.Find("BooksCount/BooksCount").GetComponent<Text>().text = recordsByMonth[realIndex].booksCount.ToString();
        obj.Find("WordsCount/WordsCount").GetComponent<Text>().text = recordsByMonth[realIndex].wordsCount.ToString();
        obj.Find("LearnTime/LearnTime").GetComponent<Text>().text = recordsByMonth[realIndex].learnTime.ToString();
    }

    /// <summary>
    /// The third argument is the page. The Nick child exists only in the educator layout, and the
    /// rate slider is hidden for goals with rate 0.
    /// </summary>
    private void SetMyRecordListByGoal(RectTransform obj, int objIndex, int realIndex) {
        for (int childId = 0; childId < obj.childCount; childId++) {
            int index = realIndex * obj.childCount + childId;
            Transform childObj = obj.GetChild(childId);
            if (index < showGoals.Count) {
                childObj.gameObject.SetActive(true);
                childObj.GetComponent<RawebImage>().SetSprite(showGoals[index].bookicon);

                childObj.Find("Count/Count").GetComponent<Text>().text = showGoals[index].wordcnt.ToString();
                var name = childObj.Find("Name").GetComponent<Text>();
                name.text = showGoals[index].bookname;
                var info = childObj.Find("Info");
                var date = info.Find("NameDate/Text").GetComponent<Text>();
                date.text = showGoals[index].enddate.ToString("yy.MM.dd");
                var nick = name.transform.Find("Nick");
                Transform t;
                if (nick != null) { // 부모/선생님
                    var userIndex = users.FindIndex(user => user.idx == showGoals[index].stuidx);
                    nick.GetComponent<Text>().text = StringUtils.Strimit(userIndex == -1 ? "" : users[userIndex].nick, 9, "...");
                    if (userIndex != -1) {
                        nick.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = Scenegleton<ProfileDialog>.Instance.GetStudentIconWithNumber(users[userIndex].icon);
                    }
                }

                // A tchidx of 0 or less, or one equal to the member, counts as set by the user.
                // Otherwise the setter is named only when found in users.
                if (showGoals[index].tchidx <= 0 || GameData.getMember() == showGoals[index].tchidx) {
                    date.text += "\nby me";
                } else {
                    var userIndex = users.FindIndex(user => user.idx == showGoals[index].tchidx);
                    date.text += userIndex == -1 ? "" : "\nby " + StringUtils.Strimit(users[userIndex].nick, 9, "...");
                }

                t = info.Find("Rate/Slider");
                if (t != null) {
                    if (showGoals[index].rate == 0) {
                        t.gameObject.SetActive(false);
                    } else {
                        t.gameObject.SetActive(true);
                        t.GetComponent<Slider>().value = showGoals[index].rate / 100f;
                    }
                }
                t = childObj.Find("Complete");
                if (t != null) {
                    t.gameObject.SetActive(false);
                }
            } else {
                childObj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Used by the personal and the educator day lists. Every field except Student needs its
    /// "Name/Content" child; Student is filled only when the child exists and the learner is in
    /// users.
    /// </summary>
    private void SetMyRecordListByDay(RectTransform obj, int realIndex, int objIndex) {
        for (DayRankField field = DayRankField.ByDay; field < DayRankField.Count; field++) {
            Transform t = obj.Find(field.ToString() + "/Content");
            switch (field) {
                case DayRankField.ByDay:
                    t.GetComponent<Text>().text = showGoals[realIndex].enddate.ToString("yy년 MM월 dd일");
                    break;
                case DayRankField.Student:
                    if (t != null) {
                        var userIndex = users.FindIndex(user => user.idx == showGoals[realIndex].stuidx);
                        if (userIndex != -1) {
                            t.GetComponent<Text>().text = StringUtils.Strimit(users[userIndex].nick, 9, "...");
                        }
                    }
                    break;
                case DayRankField.BookTitle:
                    t.GetComponent<Text>().text = showGoals[realIndex].bookname;
                    break;
                case DayRankField.WordsCount:
                    t.GetComponent<Text>().text = showGoals[realIndex].studywordcnt.ToString();
                    break;
                case DayRankField.LearnTime:
                    t.GetComponent<Text>().text = showGoals[realIndex].studymin.ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// Student is skipped, so the personal month row shows month, books, words and minutes.
    /// </summary>
    private void SetMyRecordListByMonth(RectTransform obj, int realIndex, int objIndex) {
        for (MonthRankField field = MonthRankField.ByMonth; field < MonthRankField.Count; field++) {
            if (field != MonthRankField.Student) {
                Text text = obj.Find(field.ToString() + "/Content").GetComponent<Text>();
                switch (field) {
                    case MonthRankField.ByMonth:
                        text.text = recordsByMonth[realIndex].monthText;
                        break;
                    case MonthRankField.BooksCount:
                        text.text = recordsByMonth[realIndex].booksCount.ToString();
                        break;
                    case MonthRankField.WordsCount:
                        text.text = recordsByMonth[realIndex].wordsCount.ToString();
                        break;
                    case MonthRankField.LearnTime:
                        text.text = recordsByMonth[realIndex].learnTime.ToString();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Works like the personal completed tab, with the learner filter also applied.
    /// </summary>
    public void OnEducatorRecordByGoalByFinish(bool on) {
        if (on) {
            if (onEducatorRecordByGoal) {
                educatorRecordByGoalState = (RecordByGoalState)(((int)educatorRecordByGoalState + 1) % (int)RecordByGoalState.Count);
                for (int i = 0; i < EducatorRecordByGoalTab.Length; i++) { // 선생님/부모님 달성도 / 목표별 - 소탭 설정
                    EducatorRecordByGoalTab[i].sprite = TabSprites[3 * i + (int)educatorRecordByGoalState];
                }
            } else {
                EducatorRecordByGoal.SetActive(on);
                onEducatorRecordByGoal = true;
            }

            // With a learner filter, only that learner's completed goals are listed.
            showGoals = filterIdx == 0 ? goals.FindAll(goal => goal.rate == 100) : goals.FindAll(goal => goal.stuidx == filterIdx && goal.rate == 100);
            switch (educatorRecordByGoalState) {
                case RecordByGoalState.Latest:
                    showGoals.Sort((a, b) => b.enddate.CompareTo(a.enddate));
                    break;
                case RecordByGoalState.First:
                    showGoals.Sort((a, b) => a.enddate.CompareTo(b.enddate));
                    break;
                case RecordByGoalState.Title:
                    showGoals.Sort((a, b) => a.bookname.CompareTo(b.bookname));
                    break;
            }
            EducatorRecordInfo.text = string.Format(summaryStr, showGoals.Count, "완료하였습니다.");
            SetRecordListByGoal(EducatorRecordListByGoal);
        } else {
            EducatorRecordByGoal.SetActive(on);
            onEducatorRecordByGoal = false;
        }
    }

    /// <summary>
    /// In-progress goals (rate 1 to 99), filtered by learner when set, newest end date first.
    /// </summary>
    public void OnEducatorRecordByGoalByLate(bool on) {
        EducatorRecordByGoal.SetActive(on);

        if (on) {
            showGoals = filterIdx == 0 ? goals.FindAll(goal => 0 < goal.rate && goal.rate < 100)
                : goals.FindAll(goal => goal.stuidx == filterIdx && 0 < goal.rate && goal.rate < 100);
            showGoals.Sort((a, b) => b.enddate.CompareTo(a.enddate));
            EducatorRecordInfo.text = string.Format(summaryStr, showGoals.Count, "하고 있습니다.");
            SetRecordListByGoal(EducatorRecordListByGoal);
        }
    }

    public void OnEducatorRecordByGoalByUnfinish(bool on) {
        if (on) {
            showGoals = filterIdx == 0 ? goals.FindAll(goal => goal.rate == 0) : goals.FindAll(goal => goal.stuidx == filterIdx && goal.rate == 0);
            // The unstarted summary uses the filtered list, so a learner filter changes this text.
            EducatorRecordInfo.text = string.Format(summaryStr, showGoals.Count, "학습전");
            EducatorRecordListByGoal.Init(Mathf.CeilToInt((float)showGoals.Count / 6));
            EducatorRecordListByGoal.Refresh();
        }
    }

    /// <summary>
    /// Opens whichever goal sub-tab is on, checking completed, then in progress, then not started.
    /// </summary>
    public void OnEducatorByGoal() {
        if (ToggleEducatorRecordByGoalByFinish.isOn) {
            OnEducatorRecordByGoalByFinish(true);
        } else if (ToggleEducatorRecordByGoalByLate.isOn) {
            OnEducatorRecordByGoalByLate(true);
        } else if (ToggleEducatorRecordByGoalByUnfinish.isOn) {
            OnEducatorRecordByGoalByUnfinish(true);
        }
    }

    /// <summary>
    /// Showing the month view also closes the learner filter list.
    /// </summary>
    public void OnEducatorByMonth(bool on) {
        if (on) {
            RecordListByMonth.ItemCount = recordsByMonth.Count;
            EducatorRecordByMonth.SetActive(true);
            StudentFilterList.gameObject.SetActive(false); // 학습자 필터 끄기
        } else {
            EducatorRecordByMonth.SetActive(false);
        }
    }
    #endregion

    #region AddGoal - DDay, SelectedDate

    /// <summary>
    /// The calendar opens on the current goal date. A pick returns through SelectDate.
    /// </summary>
    public void OnDDay() {
        CalendarObj.SelectDate = goalDate;
        CalendarObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// Picking a date hides the open-calendar button and shows the date with a modify button.
    /// OnSetupGoal reads goalDate later.
    /// </summary>
    private void SelectDate(DateTime selectDate) {
        BtnOpenCalendar.SetActive(false);
        GoalDateText.gameObject.SetActive(true);
        goalDate = selectDate;
        GoalDateText.text = goalDate.ToString(
            "yy. MM. dd (ddd)", System.Globalization.CultureInfo.CreateSpecificCulture("ko-KR")
            ) + " 까지";
        BtnModifyDate.SetActive(true);
    }
    #endregion
    #region Records(Student Filter) - OnStudentFilter, OnSelectFilter, SetFilterStudent

    /// <summary>
    /// Opens or closes the learner filter list.
    /// </summary>
    public void OnStudentFilter() {
        StudentFilterList.gameObject.SetActive(!StudentFilterList.gameObject.activeSelf);
    }

    public void OnSelectFilter(GameObject obj) {
        StudentFilterList.gameObject.SetActive(false);

        try {
            // A name that does not parse keeps the previous filter.
            filterIdx = Convert.ToInt32(obj.name);
        } catch { }

        if (filterIdx == 0) {
            FilteredNick.text = "전체 학습자";
            if (ToggleEducatorRecordByDay.isOn) {
                OnEducatorByDay(true);
            } else {
                // With the day toggle off, the month detail is refiltered when it is showing.
                // Otherwise the goal tab is reopened.
                if (DetailRecordListByMonth.gameObject.activeSelf) {
                    showMonthDetail = new List<Record>(recordsByMonthDetail);
                    DetailRecordListByMonth.ItemCount = showMonthDetail.Count;
                } else {
                    // Clearing the flag first makes OnEducatorByGoal only refilter the completed
                    // tab instead of advancing its sort.
                    onEducatorRecordByGoal = false;
                    OnEducatorByGoal();
                }
            }
        } else {
            // A learner not in showUsers leaves the label and lists unchanged, though filterIdx
            // already holds the new value.
            var filterByUser = showUsers.FindIndex(user => user.idx == filterIdx);
            if (filterByUser != -1) {
                FilteredNick.text = StringUtils.Strimit(showUsers[filterByUser].nick, 12, "...");
                if (ToggleEducatorRecordByDay.isOn) {
                    OnEducatorByDay(true);
                } else {
                    if (DetailRecordListByMonth.gameObject.activeSelf) {
                        showMonthDetail = recordsByMonthDetail.FindAll(record => record.students == filterIdx);
                        DetailRecordListByMonth.ItemCount = showMonthDetail.Count;
                    } else {
                        onEducatorRecordByGoal = false;
                        OnEducatorByGoal();
                    }
                }
            }
        }
        // The refresh redraws the filter rows so the chosen one is highlighted.
        StudentFilterList.Refresh();
    }

    /// <summary>
    /// Row 0 stands for all learners with filter 0, and row n is showUsers[n-1]. The row whose
    /// filter equals filterIdx is bold with a tinted border.
    /// </summary>
    private void SetFilterStudent(RectTransform obj, int realIndex, int objIndex) {
        int newFilterIdx = 0;
        var nick = obj.Find("Nick").GetComponent<Text>();

        if (realIndex == 0) {
            newFilterIdx = 0;
            nick.text = "전체 학습자";
        } else {
            // The row name carries the filter value that OnSelectFilter parses.
            newFilterIdx = showUsers[realIndex - 1].idx;
            nick.text = StringUtils.Strimit(showUsers[realIndex - 1].nick, 20, "...");
        }

        obj.name = newFilterIdx.ToString();
        if (filterIdx == newFilterIdx) {
            nick.fontStyle = FontStyle.Bold;
            obj.Find("Border").GetComponent<RawImage>().color = new Color(0.9764706f, 0.8980392f, 0.6823530f);
        } else {
            nick.fontStyle = FontStyle.Normal;
            obj.Find("Border").GetComponent<RawImage>().color = Color.white;
        }
    }
    #endregion
    public void OnInput() {
        print("INPUT");
    }

    /// <summary>
    /// The profile dialog calls SetProfile when it closes, so the nick and icon here are redrawn.
    /// </summary>
    public void OnModifyProfile() {
        Scenegleton<ProfileDialog>.Instance.Popup(Scenegleton<ProfileDialog>.Instance.MyNick, SetProfile);
    }
}
