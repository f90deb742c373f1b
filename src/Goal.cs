/*
 * Plain data holders with no logic beyond constructors. User carries a connected user's index,
 * email, nick, icon, role and wait state. BeforeGoal holds a book's index, name and icon. Goal
 * extends it with student and teacher indexes, word and study counters, an end date, a rate and a
 * status, and nothing here validates or derives these values.
 */
using System;
using UnityEngine;

public class User
{
    public enum TYPE
    {
        NONE = 0,
        TCH = 1,
        STU = 2,
    };

    public enum WAITMODE
    {
        WAIT = 0,
        DONE = 1,
    };

    //접속자 정보
    public int idx;
    public string email;
    public string nick;
    public string icon;
    /// <summary>
    /// Fields start at NONE and WAIT until assigned.
    /// </summary>
    public TYPE usertype = TYPE.NONE;
    public WAITMODE waitmode = WAITMODE.WAIT;
}

//이전 목표책 목표 리스트 출력 정보
public class BeforeGoal
{
    public int bookidx;
    public string bookname;
    public string bookicon;

    public BeforeGoal(int bookidx, string bookname, string bookicon)
    {
        this.bookidx = bookidx;
        this.bookname = bookname;
        this.bookicon = bookicon;
    }
}

//목표책 정보
public class Goal : BeforeGoal
{
    public enum STATUS
    {
        ING = 0,//진행중
        DONE = 1,//성공
        LATE = 2,//기간 넘김 진행중
        PASS = 3,//기간 넘김 단어학습 완료
        NOT_ING = 4,//진행 안함
        ALL = 5,
    };

    public int stuidx;
    public int tchidx;

    public int wordcnt;
    public int studywordcnt;
    public int studymin;

    public string tchnick;

    public DateTime enddate;
    /// <summary>
    /// Stored exactly as passed in, with no range enforced.
    /// </summary>
    public float rate;
    public STATUS gstatus;

    /// <summary>
    /// Book index, name and icon come third to fifth and go to BeforeGoal. The counters follow rate
    /// in the order wordcnt, studywordcnt, studymin, which differs from the field order above.
    /// </summary>
    public Goal(int stuidx, int tchidx, int bookidx, string bookname, string bookicon, string tchnick, DateTime enddate, float rate, int wordcnt, int studywordcnt, int studymin, Goal.STATUS gstatus)
        : base(bookidx, bookname, bookicon)
    {
        this.stuidx = stuidx;
        this.tchidx = tchidx;
        this.wordcnt = wordcnt;
        this.studymin = studymin;
        this.studywordcnt = studywordcnt;

        this.tchnick = tchnick;
        this.enddate = enddate;
        this.rate = rate;
        this.gstatus = gstatus;
    }
}
