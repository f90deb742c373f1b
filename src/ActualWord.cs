/*
 * Holds one test word: its entry data, pronunciation list, wrong English answer options, a
 * nullable test-type code and a private image URL. The getters tolerate a null entryInfos or a
 * null list and return "", 0 or null instead. The test-type checks compare testType against the
 * two constants.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActualWord
{
    public const int TESTTYPE_IMAGE = 1;
    public const int TESTYTYPE_NOIMAGE = 2;
    
    public EntryInfos entryInfos = new EntryInfos();
    public List<Pronunciation> pronunciation_List = new List<Pronunciation>();
    public WrongAnswers wrongAnswers = new WrongAnswers();
    /// <summary>
    /// When null, isTestImage and isTestNoimage both return false.
    /// </summary>
    public int? testType;
   
    private string imgUrl;

    public string toString()
    {
        return entryInfos?.ToString() + ":testType=" + testType;
    }

    public string getEntry()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_text;
    }

    /// <summary>
    /// With no entryInfos the result is 0. With entryInfos present but ENT_idx unset, the result is
    /// null.
    /// </summary>
    public int? getEntryidx()
    {
        if (entryInfos == null) return 0;
        return entryInfos.ENT_idx;
    }

    public string getMeaning()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_meaning;
    }

    public int getPronunciationSize()
    {
        if (pronunciation_List == null) return 0;
        return pronunciation_List.Count;
    }

    public bool hasPronunciation()
    {
        return getPronunciationSize() > 0;
    }

    public void add(Pronunciation obj)
    {
        pronunciation_List.Add(obj);
    }

    public int getWrongCnt()
    {
        if (wrongAnswers.WENs == null) return 0;
        return wrongAnswers.WENs.Count;
    }

    /// <summary>
    /// Returns null when WENs is missing or has no element at idx; for example, with three wrong
    /// answers, idx 3 gives null and idx 2 gives the third.
    /// </summary>
    public string getWrong(int idx)
    {
        if (wrongAnswers.WENs != null && wrongAnswers.WENs.Count > idx)
        {
            return wrongAnswers.WENs[idx];
        }
        return null;
    }

    public bool isTestNoimage()
    {
        return testType != null && testType == TESTYTYPE_NOIMAGE;
    }

    public bool isTestImage()
    {
        return testType != null && testType == TESTTYPE_IMAGE;
    }

    public bool hasImgUrl()
    {
        return imgUrl != null;
    }

    public string getImgUrl()
    {
        return imgUrl;
    }

    public void setImgUrl(string imgUrl)
    {
        this.imgUrl = imgUrl;
    }

    /// <summary>
    /// The stored URL is handed to FlashXmlFunc.forService even when it is null, and that result is
    /// returned as is.
    /// </summary>
    public string getImgUrl_forService()
    {
        return FlashXmlFunc.forService(imgUrl);
    }
}
