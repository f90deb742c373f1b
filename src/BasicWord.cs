/*
 * Models one studied word: entry text and meanings, pronunciations, Korean and English wrong
 * answers, and media-bearing content (sentences, images, situations, collocations, etymology,
 * English definitions, whoami). getResources walks these parts and gathers the raw media URLs it
 * finds into one flat list. The per-index getters first branch on studyType, so the same idx reads
 * from a different collection for each study type. isSameWord compares two words by entry index
 * and text, and a value missing on either side does not count as a difference.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasicWord
{
    public const int STUDYTYPE_SITUATION = 1;
    public const int STUDYTYPE_IMAGE = 2;
    public const int STUDYTYPE_ONECUT = 3;
    public const int STUDYTYPE_SNT1 = 4;
    public const int STUDYTYPE_ETY = 5;
    public const int STUDYTYPE_ENG2ENG = 6;

    /// <summary>
    /// The list fields start as empty lists, so the size getters return their Count unless a field
    /// has been set to null.
    /// </summary>
    public EntryInfos entryInfos = new EntryInfos();
    public List<Pronunciation> pronunciations = new List<Pronunciation>();
    public WrongAnswers wrongAnswers = new WrongAnswers();
    public List<Sentence> sentences = new List<Sentence>();
    public List<Image> images = new List<Image>();
    public List<SituatedLearning> situatedLearnings = new List<SituatedLearning>();
    public List<Collocation> collocations = new List<Collocation>();
    public bool? isReview;
    // 1:상황, 2:이미지, 3:원컷, 4:snt1, 5:에티몰로지, 6:영영풀이
    public int? studyType;
    public bool? precheck_selected;
    public bool? spelling;

    /// <summary>
    /// These three start null; getResources and the type-specific getters skip them when absent.
    /// </summary>
    public Etymology etymology;
    public Eng2eng eng2eng;
    public Whoami whoami;

    public string toString()
    {
        return entryInfos?.ToString() + ":studyType=" + studyType;
    }

    /// <summary>
    /// URLs are appended in a fixed order: pronunciations, sentence images then sounds, images,
    /// situation image then movie, etymology parts then summary, eng2eng, whoami, collocations.
    /// Duplicates are kept, URLs are not passed through forService, and the result is an empty list
    /// rather than null when nothing is found.
    /// </summary>
    public List<string> getResources()
    {
        List<string> resources = new List<string>();
        if (pronunciations != null && pronunciations.Count > 0)
        {
            foreach (Pronunciation p in pronunciations)
            {
                // Null entries and entries whose URL is null are skipped, here and in the loops
                // below.
                if (p != null && p.getProUrl() != null)
                {
                    resources.Add(p.getProUrl());
                }
            }
        }
        if (sentences != null && sentences.Count > 0)
        {
            foreach (Sentence s in sentences)
            {
                if (s != null && s.SNT_IMGs != null && s.SNT_IMGs.Count > 0)
                {
                    foreach (SNT_IMG imgs in s.SNT_IMGs)
                    {
                        if (imgs != null && imgs.getImgUrl() != null)
                        {
                            resources.Add(imgs.getImgUrl());
                        }
                    }
                }
                if (s != null && s.SNT_sounds != null && s.SNT_sounds.Count > 0)
                {
                    foreach (SNT_sound sound in s.SNT_sounds)
                    {
                        if (sound != null && sound.getUrl() != null)
                        {
                            resources.Add(sound.getUrl());
                        }
                    }
                }
            }
        }
        if (images != null && images.Count > 0)
        {
            foreach (Image i in images)
            {
                if (i != null && i.getImgUrl() != null)
                {
                    resources.Add(i.getImgUrl());
                }
            }
        }
        if (situatedLearnings != null && situatedLearnings.Count > 0)
        {
            foreach (SituatedLearning s in situatedLearnings)
            {
                if (s != null && s.getImageUrl() != null)
                {
                    resources.Add(s.getImageUrl());
                }
                if (s != null && s.getMovieUrl() != null)
                {
                    resources.Add(s.getMovieUrl());
                }
            }
        }
        if (etymology != null)
        {
            List<ETY_part> parts = etymology.ety_parts;
            if (parts != null && parts.Count > 0)
            {
                // Each part can add up to three URLs (info narration, multi image, chinese
                // narration) plus one sound URL per sibling.
                foreach (ETY_part part in parts)
                {
                    if (part.ety_infos != null && part.ety_infos.getNarrationUrl() != null)
                    {
                        resources.Add(part.ety_infos.getNarrationUrl());
                    }
                    if (part.ety_multi != null && part.ety_multi.getImgUrl() != null)
                    {
                        resources.Add(part.ety_multi.getImgUrl());
                    }
                    if (part.ety_chineses != null && part.ety_chineses.getNarrationUrl() != null)
                    {
                        resources.Add(part.ety_chineses.getNarrationUrl());
                    }
                    if (part.ety_siblings != null && part.ety_siblings.Count > 0)
                    {
                        foreach (ETY_sibling sibling in part.ety_siblings)
                        {
                            // Siblings are filtered with hasSoundUrl rather than a null check on
                            // getSoundUrl.
                            if (sibling != null && sibling.hasSoundUrl())
                            {
                                resources.Add(sibling.getSoundUrl());
                            }
                        }
                    }
                }
            }
            if (etymology.ety_summary != null)
            {
                resources.Add(etymology.ety_summary.getNarrationUrl());
            }
        }
        if (eng2eng != null)
        {
            if (eng2eng.image != null)
            {
                resources.Add(eng2eng.image.getImgUrl());
            }
            if (eng2eng.sounds != null)
            {
                // eng2eng sounds are already plain URL strings and are added directly.
                foreach (string s in eng2eng.sounds)
                {
                    resources.Add(s);
                }
            }
            if (eng2eng.sentence != null && eng2eng.sentence.SNT_IMGs != null && eng2eng.sentence.SNT_IMGs.Count > 0)
            {
                foreach (SNT_IMG imgs in eng2eng.sentence.SNT_IMGs)
                {
                    if (imgs != null && imgs.getImgUrl() != null)
                    {
                        resources.Add(imgs.getImgUrl());
                    }
                }
            }
            if (eng2eng.sentence != null && eng2eng.sentence.SNT_sounds != null && eng2eng.sentence.SNT_sounds.Count > 0)
            {
                foreach (SNT_sound sound in eng2eng.sentence.SNT_sounds)
                {
                    if (sound != null && sound.getUrl() != null)
                    {
                        resources.Add(sound.getUrl());
                    }
                }
            }
        }

        if (whoami != null)
        {
            if (whoami.sentences != null && whoami.sentences.Count > 0)
            {
                foreach (Sentence s in whoami.sentences)
                {
                    if (s != null && s.SNT_IMGs != null && s.SNT_IMGs.Count > 0)
                    {
                        foreach (SNT_IMG imgs in s.SNT_IMGs)
                        {
                            if (imgs != null && imgs.getImgUrl() != null)
                            {
                                resources.Add(imgs.getImgUrl());
                            }
                        }
                    }
                    if (s != null && s.SNT_sounds != null && s.SNT_sounds.Count > 0)
                    {
                        foreach (SNT_sound sound in s.SNT_sounds)
                        {
                            if (sound != null && sound.getUrl() != null)
                            {
                                resources.Add(sound.getUrl());
                            }
                        }
                    }
                }
            }
            // whoami images are read through getImages(), which is called for the check and again
            // for the loop.
            if (whoami.getImages() != null && whoami.getImages().Count > 0)
            {
                foreach (Image i in whoami.getImages())
                {
                    if (i != null && i.getImgUrl() != null)
                    {
                        resources.Add(i.getImgUrl());
                    }
                }
            }
        }
        if (collocations != null && collocations.Count > 0)
        {
            foreach (Collocation s in collocations)
            {
                if (s != null && s.SNT_IMGs != null && s.SNT_IMGs.Count > 0)
                {
                    foreach (SNT_IMG imgs in s.SNT_IMGs)
                    {
                        if (imgs != null && imgs.getImgUrl() != null)
                        {
                            resources.Add(imgs.getImgUrl());
                        }
                    }
                }
                if (s != null && s.SNT_sounds != null && s.SNT_sounds.Count > 0)
                {
                    foreach (SNT_sound sound in s.SNT_sounds)
                    {
                        if (sound != null && sound.getUrl() != null)
                        {
                            resources.Add(sound.getUrl());
                        }
                    }
                }
            }
        }
        return resources;
    }

    public string getEntry()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_text;
    }

    /// <summary>
    /// With no entryInfos the result is 0, and isSameWord compares that 0 as a real index.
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

    public string getShortmeaning()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_shortMeaning;
    }

    public string getDescription()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_description;
    }

    public int getPronunciationSize()
    {
        if (pronunciations == null) return 0;
        return pronunciations.Count;
    }

    public bool hasPronunciations()
    {
        return getPronunciationSize() > 0;
    }

    /// <summary>
    /// Same condition as isValidWhoami: whoami must exist and have at least one sentence.
    /// </summary>
    public bool hasWhoami()
    {
        return whoami != null && whoami.sentences != null && whoami.sentences.Count > 0;
    }

    public int getImageSize()
    {
        if (images == null) return 0;
        return images.Count;
    }

    public int getSentenceSize()
    {
        if (sentences == null) return 0;
        return sentences.Count;
    }

    public int getCollocationSize()
    {
        if (collocations == null) return 0;
        return collocations.Count;
    }

    public int getSituationSize()
    {
        if (situatedLearnings == null) return 0;
        return situatedLearnings.Count;
    }

    /// <summary>
    /// isKorean selects WKOs (true) or WENs (false); the WRONG_KOERAN and WRONG_ENGLISH constants
    /// name these two values for callers.
    /// </summary>
    public int getWrongCnt(bool isKorean)
    {
        if (isKorean)
        {
            if (wrongAnswers.WKOs == null) return 0;
            return wrongAnswers.WKOs.Count;
        }
        else {
            if (wrongAnswers.WENs == null) return 0;
            return wrongAnswers.WENs.Count;
        }
    }

    public const bool WRONG_KOERAN = true;
    public const bool WRONG_ENGLISH = false;

    /// <summary>
    /// Returns null when the chosen list is missing or idx is at or past its Count. There is no
    /// fallback to the other language: isKorean true with two WKOs and idx 2 gives null even if
    /// WENs is longer.
    /// </summary>
    public string getWrong(int idx, bool isKorean)
    {
        if (isKorean && wrongAnswers.WKOs != null && wrongAnswers.WKOs.Count > idx)
        {
            return wrongAnswers.WKOs[idx];
        }
        else if (!isKorean && wrongAnswers.WENs != null && wrongAnswers.WENs.Count > idx)
        {
            return wrongAnswers.WENs[idx];
        }
        return null;
    }

    /// <summary>
    /// With studyType null, every isBasic* check is false, because comparing a null int? with a
    /// constant yields false.
    /// </summary>
    public bool isBasicImage()
    {
        return studyType == STUDYTYPE_IMAGE;
    }
    public bool isBasicOnecut()
    {
        return studyType == STUDYTYPE_ONECUT;
    }
    public bool isBasicSituation()
    {
        return studyType == STUDYTYPE_SITUATION;
    }
    public bool isBasicSnt1()
    {
        return studyType == STUDYTYPE_SNT1;
    }
    public bool isBasicEng2eng()
    {
        return studyType == STUDYTYPE_ENG2ENG;
    }

    public bool isBasicEty()
    {
        return studyType == STUDYTYPE_ETY;
    }

    /// <summary>
    /// How idx is read depends on the study type. Image uses images[idx]. Onecut uses the first
    /// image of sentences[idx]. Situation uses situatedLearnings[idx]. Eng2eng uses idx 0 for its
    /// image and idx 1 for its sentence's first image. Ety uses ety_parts[idx].ety_multi. Any other
    /// type, or no match, gives null. Example: onecut, idx 1, two sentences, so the result comes
    /// from sentences[1].SNT_IMGs[0].
    /// </summary>
    public string getImageUrl_forService (int idx)
    {
        if (isBasicImage())
        {
            if (getImageSize() > idx)
            {
                return images[idx].getImgUrl_forService();
            }
        }
        else if (isBasicOnecut())
        {
            if (getSentenceSize() > idx)
            {
                if (sentences[idx].SNT_IMGs != null && sentences[idx].SNT_IMGs.Count > 0)
                {
                    // The raw URL is checked for null before conversion, so null is returned
                    // instead of forService(null).
                    if (sentences[idx].SNT_IMGs[0].getImgUrl() != null)
                    {
                        return sentences[idx].SNT_IMGs[0].getImgUrl_forService();
                    }
                }
            }
        }
        else if (isBasicSituation())
        {
            if (getSituationSize() > idx)
            {
                if (situatedLearnings[idx].getImageUrl() != null)
                {
                    return situatedLearnings[idx].getImageUrl_forService();
                }
            }
        }
        else if (isBasicEng2eng())
        {
            // Eng2eng has a single image and a single sentence, so only idx 0 and 1 can yield a
            // URL; any other idx gives null.
            if (idx == 0)
            {
                if (eng2eng != null && eng2eng.image != null && eng2eng.image.getImgUrl() != null)
                {
                    return eng2eng.image.getImgUrl_forService();
                }         
            }
            else if (idx == 1)
            {
                if (eng2eng != null && eng2eng.sentence != null && eng2eng.sentence.getFirstImageUrl_forService() != null)
                {
                    return eng2eng.sentence.getFirstImageUrl_forService();
                }
            }
        }
        else if (isBasicEty())
        {
            if (etymology != null && etymology.ety_parts != null && etymology.ety_parts.Count > idx)
            {
                if (etymology.ety_parts[idx].ety_multi != null && etymology.ety_parts[idx].ety_multi.getImgUrl() != null)
                {
                    return etymology.ety_parts[idx].ety_multi.getImgUrl_forService();
                }
            }
        }
        return null;
    }

    /// <summary>
    /// For snt1 and onecut, idx selects a sentence. For eng2eng, idx is ignored and the single
    /// eng2eng sentence text is returned. Other types give null.
    /// </summary>
    public string getSentence(int idx)
    {
        if (isBasicSnt1() || isBasicOnecut())
        {
            if (getSentenceSize() > idx)
            {
                return sentences[idx].SNT_text;
            }
        }
        else if (isBasicEng2eng())
        {
            if (eng2eng != null && eng2eng.sentence != null && eng2eng.sentence.SNT_text != null)
            {
                return eng2eng.sentence.SNT_text;
            }
        }
        return null;
    }

    /// <summary>
    /// Same branching as getSentence, but returns SNT_meaning.
    /// </summary>
    public string getTranslation(int idx)
    {
        if (isBasicSnt1() || isBasicOnecut())
        {
            if (getSentenceSize() > idx)
            {     
                return sentences[idx].SNT_meaning;
            }
        }
        else if (isBasicEng2eng())
        {
            if (eng2eng != null && eng2eng.sentence != null && eng2eng.sentence.SNT_meaning != null)
            {
                return eng2eng.sentence.SNT_meaning;
            }
        }
        return null;
    }

    /// <summary>
    /// For snt1 and onecut, assumes sentences[0] and its SNT_sounds exist and throws otherwise. For
    /// eng2eng, a missing sentence or sentence sound list gives an empty list.
    /// </summary>
    public List<string> getSentenceSoundList_forService ()
    {
        // Study types other than snt1, onecut and eng2eng return this list empty.
        List<string> sentenceSoundList = new List<string>();
        if (isBasicSnt1() || isBasicOnecut())
        {
            for (int i = 0; i < sentences[0].SNT_sounds.Count; i++)
            {
                sentenceSoundList.Add(sentences[0].SNT_sounds[i].getUrlForService());
            }
        }
        else if (isBasicEng2eng())
        {
            if (eng2eng != null && eng2eng.sentence != null && eng2eng.sentence.SNT_sounds != null)
            {
                for (int i = 0; i < eng2eng.sentence.SNT_sounds.Count; i++)
                {
                    sentenceSoundList.Add(eng2eng.sentence.SNT_sounds[i].getUrlForService());
                }
            }
        }
        return sentenceSoundList;
    }

    /// <summary>
    /// A field blocks a match only when both sides have it and the values differ. Example: indexes
    /// 5 and null with texts "run" and "run" gives true. Indexes 5 and 7 gives false. A word
    /// without entryInfos compares as index 0 and text "".
    /// </summary>
    public bool isSameWord (BasicWord basicWord)
    {
        if (basicWord == null)
        {
            return false;
        }

        if (diffValue(this.getEntryidx(), basicWord.getEntryidx()))
        {
            return false;
        }

        if (diffValue(this.getEntry(), basicWord.getEntry()))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A null on either side counts as "not different"; otherwise int? equality is by value.
    /// </summary>
    private bool diffValue(int? idx1, int? idx2)
    {
        return idx1 != null && idx2 != null && !idx1.Equals(idx2);
    }

    private bool diffValue(string idx1, string idx2)
    {
        // string.Equals here is ordinal and case-sensitive, so "Run" and "run" differ.
        return idx1 != null && idx2 != null && !idx1.Equals(idx2);
    }

    public bool isValidWhoami()
    {
        if (whoami == null || whoami.sentences == null || whoami.sentences.Count == 0) return false;
        return true;
    }

    /// <summary>
    /// Needs a summary and at least two parts; a single-part etymology is treated as invalid.
    /// </summary>
    public bool isValidEtymology()
    {
        if (etymology == null || etymology.ety_parts == null || etymology.ety_parts.Count < 2 ||
                                 etymology.ety_summary == null) return false;
        return true;
    }

    public bool isValidCollocation()
    {
        if (collocations == null || collocations.Count == 0) return false;
        return true;
    }

    /// <summary>
    /// Returns null when etymology, its parts or the part's ety_infos are missing, or when idx is
    /// at or past the part count.
    /// </summary>
    public string getEtyMorMeaning(int idx)
    {
        if (etymology == null || etymology.ety_parts == null || etymology.ety_parts.Count <= idx ||
            etymology.ety_parts[idx].ety_infos == null) return null;
        return etymology.ety_parts[idx].ety_infos.ety_meaning;
    }
}
