/*
 * Turns one XML response string into objects: a service error code and message, a study status,
 * and three word lists for the review, extra-check and actual-test sections. The constructor does
 * all the parsing in one pass through a SimpleXMLReader. It reads the XmlResponse header first,
 * then the Deeper element, then its Review, ExtraCheck and ActualTest sections, and hands each
 * word node to a matching process method that fills a newly made word object. The extra-check path
 * fans out further into helpers for sentences, antonyms, synonyms, multi-meanings, irregular verbs
 * and nouns, wise sayings, humors and stories, each returning null or a result for the caller to
 * attach. After construction, the find methods search the public lists by entry text and index,
 * and isSucc, getCode and getMessage report the parsed service error.
 */
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Results are exposed as public fields that callers read directly. Every list starts empty, so a
/// response with no Deeper element still yields empty lists rather than nulls.
/// </summary>
public class DeeperXml
{
    /// <summary>
    /// Private and filled only by the constructor, from the ServiceError element; getCode,
    /// getMessage and isSucc read it. Without that element it keeps whatever a new ServiceError
    /// holds.
    /// </summary>
    private ServiceError serviceError = new ServiceError();

    /// <summary>
    /// Filled field by field only when XmlResponse contains a StudyStatus element; otherwise it is
    /// left exactly as constructed here.
    /// </summary>
    public StudyStatus studyStatus = new StudyStatus();

    /// <summary>
    /// Words from the Deeper Review section, in document order; findReviewWord searches this list.
    /// </summary>
    public List<ReviewWord> reviewWord_List = new List<ReviewWord>();

    /// <summary>
    /// Words from the Deeper ExtraCheck section, in document order, each with its parsed contents;
    /// findExtraCheckWord searches this list.
    /// </summary>
    public List<ExtraCheckWord> extraCheckWord_List = new List<ExtraCheckWord>();

    /// <summary>
    /// Words from the Deeper ActualTest section, in document order; findActualWord searches this
    /// list.
    /// </summary>
    public List<ActualWord> actualWord_List = new List<ActualWord>();

    /// <summary>
    /// The trimmed input, or null when null was passed; it is the exact text given to the reader.
    /// </summary>
    public string xml;

    /// <summary>
    /// All parsing happens eagerly in this constructor. No exception is caught here, so anything
    /// the reader throws escapes from the constructor, and from load, which only calls it.
    /// </summary>
    public DeeperXml(string xml)
    {
        // Trimming removes leading and trailing whitespace before the reader sees the text. A null
        // input skips the trim and is passed on unchanged as null.
        if (xml != null)
        {
            xml = xml.Trim();
        }
        this.xml = xml;

        var reader = new SimpleXMLReader(this.xml);

        // The response header is optional. Without XmlResponse, both serviceError and studyStatus
        // keep their initial values, and parsing still goes on to look for Deeper.
        XmlNode xmlResponse = reader.getNode("XmlResponse");
        if (xmlResponse != null)
        {
            // This local serviceError shadows the field of the same name, which is why the two
            // assignments below reach the field through this.
            XmlNode serviceError = reader.getSubNode(xmlResponse, "ServiceError");
            if (serviceError != null)
            {
                this.serviceError.code = reader.getString(serviceError, "code");
                this.serviceError.message = reader.getString(serviceError, "message");
            }
            // The local is named StudyStatus like its type; the lower-case field studyStatus is
            // the one being filled.
            XmlNode StudyStatus = reader.getSubNode(xmlResponse, "StudyStatus");
            if (StudyStatus != null)
            {
                // Each field is read with its own call, so an absent child element does not stop
                // the remaining fields from being read.
                studyStatus.lessonIDX = reader.getInteger(StudyStatus, "lessonIDX");
                studyStatus.lessonTitle = reader.getString(StudyStatus, "lessonTitle");
                studyStatus.lessonSoundURL = reader.getString(StudyStatus, "lessonSoundURL");
                studyStatus.partIDX = reader.getInteger(StudyStatus, "partIDX");
                studyStatus.partTitle = reader.getString(StudyStatus, "partTitle");
                studyStatus.partSoundURL = reader.getString(StudyStatus, "partSoundURL");
                studyStatus.userLevel = reader.getInteger(StudyStatus, "userLevel");
                studyStatus.achievementPoint = reader.getInteger(StudyStatus, "achievementPoint");
            }
        }

        // Deeper is looked up under XmlResponse when that header exists, and through getNode only
        // when it doesn't. When XmlResponse is present, getNode is not tried as a fallback.
        XmlNode deeperNode = xmlResponse != null ? reader.getSubNode(xmlResponse, "Deeper") : reader.getNode("Deeper");
        // With no Deeper element the three word lists stay empty, which every find method then
        // reports as no match.
        if (deeperNode == null)
        {
            return;
        }

        #region < review >

        // Each section is optional and independent of the others. A missing Review, ExtraCheck or
        // ActualTest element leaves only its own list empty.
        XmlNode reviewWordsNode = reader.getSubNode(deeperNode, "Review");
        if (reviewWordsNode != null)
        {
            // The call passes the Words container name and the word item name. Each item becomes a
            // fresh object that is filled in place before being added, so list order follows
            // document order.
            XmlNodeList xmlNodeList = reader.getSubNodeList(reviewWordsNode, "Words", "word");
            if (xmlNodeList != null)
            {
                for (int i = 0; i < xmlNodeList.Count; ++i)
                {
                    XmlNode nodeWord = xmlNodeList.Item(i);
                    ReviewWord word = new ReviewWord();
                    processReviewWord(reader, word, nodeWord);
                    reviewWord_List.Add(word);
                }
            }
        }
        #endregion
        #region < extra >
        // Extra-check words carry the richest data, because processExtraCheckWord also walks their
        // contents subtree.
        XmlNode extraCheckWordsNode = reader.getSubNode(deeperNode, "ExtraCheck");
        if (extraCheckWordsNode != null)
        {
            XmlNodeList xmlNodeList = reader.getSubNodeList(extraCheckWordsNode, "Words", "word");
            if (xmlNodeList != null)
            {
                for (int i = 0; i < xmlNodeList.Count; ++i)
                {
                    XmlNode nodeWord = xmlNodeList.Item(i);
                    ExtraCheckWord word = new ExtraCheckWord();
                    processExtraCheckWord(reader, word, nodeWord);
                    extraCheckWord_List.Add(word);
                }
            }
        }
        #endregion
        #region < actual >
        // Actual-test words are read from the ActualTest element, and each one also picks up a
        // testType attribute, wrong answers and an image URL.
        XmlNode actualWordsNode = reader.getSubNode(deeperNode, "ActualTest");
        if (actualWordsNode != null)
        {
            XmlNodeList xmlNodeList = reader.getSubNodeList(actualWordsNode, "Words", "word");
            if (xmlNodeList != null)
            {
                for (int i = 0; i < xmlNodeList.Count; ++i)
                {
                    XmlNode nodeWord = xmlNodeList.Item(i);
                    ActualWord word = new ActualWord();
                    processActualWord(reader, word, nodeWord);
                    actualWord_List.Add(word);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Fills a ReviewWord in place rather than returning one. word.entryInfos and
    /// word.pronunciation_List are written without null checks, so ReviewWord must already provide
    /// both. Only the index, text and short meaning come from entryInfos; a missing entryInfos
    /// element leaves them as constructed.
    /// </summary>
    private void processReviewWord(SimpleXMLReader reader, ReviewWord word, XmlNode nodeWord)
    {
        XmlNode entryInfo = reader.getSubNode(nodeWord, "entryInfos");
        if (entryInfo != null)
        {
            word.entryInfos.ENT_idx = reader.getInteger(entryInfo, "ENT_idx");
            word.entryInfos.ENT_text = reader.getString(entryInfo, "ENT_text");
            word.entryInfos.ENT_shortMeaning = reader.getString(entryInfo, "ENT_shortMeaning");
        }
        // Pronunciations are appended in document order, one Pronunciation per item built from
        // PRO_idx and PRO_url.
        XmlNodeList pronunciationNodeList = reader.getSubNodeList(nodeWord, "pronunciations", "pronunciation");
        if (pronunciationNodeList != null)
        {
            for (int i = 0; i < pronunciationNodeList.Count; ++i)
            {
                XmlNode pronunciationNode = pronunciationNodeList.Item(i);
                Pronunciation pronunciation = new Pronunciation(reader.getInteger(pronunciationNode, "PRO_idx"), reader.getString(pronunciationNode, "PRO_url"));
                word.pronunciation_List.Add(pronunciation);
            }
        }
    }

    /// <summary>
    /// Works like processReviewWord, but also reads ENT_meaning and ENT_description and then, if a
    /// contents element exists, hands each kind of content to its own helper. Every list helper
    /// returns null for an absent or empty source. A result is attached only when it is non-null
    /// and, for lists, non-empty, so absent content leaves that field of word.contents as
    /// ExtraCheckWord created it.
    /// </summary>
    private void processExtraCheckWord(SimpleXMLReader reader, ExtraCheckWord word, XmlNode nodeWord)
    {
        XmlNode entryInfo = reader.getSubNode(nodeWord, "entryInfos");
        if (entryInfo != null)
        {
            word.entryInfos.ENT_idx = reader.getInteger(entryInfo, "ENT_idx");
            word.entryInfos.ENT_text = reader.getString(entryInfo, "ENT_text");
            word.entryInfos.ENT_meaning = reader.getString(entryInfo, "ENT_meaning");
            word.entryInfos.ENT_description = reader.getString(entryInfo, "ENT_description");
            word.entryInfos.ENT_shortMeaning = reader.getString(entryInfo, "ENT_shortMeaning");
        }
        XmlNodeList pronunciationNodeList = reader.getSubNodeList(nodeWord, "pronunciations", "pronunciation");
        if (pronunciationNodeList != null)
        {
            for (int i = 0; i < pronunciationNodeList.Count; ++i)
            {
                XmlNode pronunciationNode = pronunciationNodeList.Item(i);
                Pronunciation pronunciation = new Pronunciation(reader.getInteger(pronunciationNode, "PRO_idx"), reader.getString(pronunciationNode, "PRO_url"));
                word.pronunciation_List.Add(pronunciation);
            }
        }
        // Everything below is skipped when contents is missing, and in that case word.contents is
        // never touched.
        XmlNode contentsNode = reader.getSubNode(nodeWord, "contents");
        if (contentsNode != null)
        {
            // Sentences are fetched by a single element name under contents, unlike the
            // pronunciations above, which pass both a container and an item name.
            XmlNodeList sentenceNodeList = reader.getSubNodeList(contentsNode, "sentence");
            List<DeeperSentence> sentences = processSentences(reader, sentenceNodeList);
            if (sentences != null && sentences.Count > 0)
            {
                // A new list replaces whatever sentence_List held and then receives the helper's
                // items. The resulting list object is not the one the helper returned.
                word.contents.sentence_List = new List<DeeperSentence>();
                word.contents.sentence_List.AddRange(sentences);
            }

            // Antonyms and synonyms follow the same pattern as sentences: one element per group
            // directly under contents, each group holding its own list of words.
            XmlNodeList antonymNodeList = reader.getSubNodeList(contentsNode, "antonyms");
            List<Antonyms> antonymsList = processAntonyms(reader, antonymNodeList);
            if (antonymsList != null && antonymsList.Count > 0)
            {
                word.contents.antonyms_List = new List<Antonyms>();
                word.contents.antonyms_List.AddRange(antonymsList);
            }

            XmlNodeList synonymNodeList = reader.getSubNodeList(contentsNode, "synonyms");
            List<Synonyms> synonymsList = processSynonyms(reader, synonymNodeList);
            if (synonymsList != null && synonymsList.Count > 0)
            {
                word.contents.synonyms_List = new List<Synonyms>();
                word.contents.synonyms_List.AddRange(synonymsList);
            }

            // multiMeanings, irregularVerbs and irregularNouns are single elements, not lists.
            // Their helpers return null when the element is absent, and the existing field is then
            // kept.
            XmlNode multiMeanings = reader.getSubNode(contentsNode, "multiMeanings");
            MultiMeanings mmeanings = processMultiMeanings(reader, multiMeanings);
            if (mmeanings != null)
            {
                word.contents.multiMeanings = mmeanings;
            }

            XmlNode irregularVerbs = reader.getSubNode(contentsNode, "irregularVerbs");
            IrregularVerbs irregulars = processIrregularVerbs(reader, irregularVerbs);
            if (irregulars != null)
            {
                word.contents.irregularVerbs = irregulars;
            }

            XmlNode irregularNouns = reader.getSubNode(contentsNode, "irregularNouns");
            IrregularNouns irregularn = processIrregularNouns(reader, irregularNouns);
            if (irregularn != null)
            {
                word.contents.irregularNouns = irregularn;
            }

            // Wise sayings are fetched by element name directly under contents, the same way
            // sentences are.
            XmlNodeList ws = reader.getSubNodeList(contentsNode, "wiseSaying");
            List<WiseSaying> wsList = processWiseSayings(reader, ws);
            if (wsList != null && wsList.Count > 0)
            {
                word.contents.wiseSaying_List = new List<WiseSaying>();
                word.contents.wiseSaying_List.AddRange(wsList);
            }

            // Unlike the lists above, the humor and story lists are put straight into a new
            // wrapper object without copying. The wrapper therefore holds the helper's own list
            // instance.
            XmlNodeList humorNodeList = reader.getSubNodeList(contentsNode, "humors", "humor");
            List<Humor> humorList = processHumors(reader, humorNodeList);
            if (humorList != null && humorList.Count > 0)
            {
                word.contents.humors = new Humors();
                word.contents.humors.humor_List = humorList;
            }

            // Stories use a stories2 container with story2 items, which processStories2 turns into
            // Story2 objects with episodes.
            XmlNodeList story2NodeList = reader.getSubNodeList(contentsNode, "stories2", "story2");
            List<Story2> story2List = processStories2(reader, story2NodeList);
            if (story2List != null && story2List.Count > 0)
            {
                word.contents.stories2 = new Stories2();
                word.contents.stories2.story_List = story2List;
            }
        }
    }

    /// <summary>
    /// Returns null, not an empty list, when there is nothing to parse; the caller checks for both.
    /// Null items are skipped, so the result can be shorter than the node list.
    /// </summary>
    private List<DeeperSentence> processSentences(SimpleXMLReader reader, XmlNodeList nodeList)
    {
        if (nodeList == null || nodeList.Count == 0)
        {
            return null;
        }
        List<DeeperSentence> sentences = new List<DeeperSentence>();
        // Declared once but assigned a new object on every pass, so no two list entries share an
        // instance.
        DeeperSentence sentence = null;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode sentenceNode = nodeList.Item(i);
            if (sentenceNode == null)
            {
                continue;
            }

            sentence = new DeeperSentence();
            // isReview is read as an attribute on the sentence element, while every other field
            // comes from a child element.
            sentence.isReview = reader.getAttributeBoolean(sentenceNode, "isReview");
            sentence.SNT_idx = reader.getInteger(sentenceNode, "SNT_idx");
            sentence.sentence_idx = reader.getInteger(sentenceNode, "sentence_idx");
            sentence.SNT_text = reader.getString(sentenceNode, "SNT_text");
            sentence.SNT_meaning = reader.getString(sentenceNode, "SNT_meaning");
            // Sounds are appended to SNT_sound_List, which is not created here, so DeeperSentence
            // must already provide it.
            XmlNodeList soundNodeList = reader.getSubNodeList(sentenceNode, "SNT_sounds", "SNT_sound");
            if (soundNodeList != null)
            {
                for (int j = 0; j < soundNodeList.Count; j++)
                {
                    XmlNode soundNode = soundNodeList.Item(j);
                    DeeperSentence_sound sound = new DeeperSentence_sound(reader.getInteger(soundNode, "SNT_sound_idx"), reader.getString(soundNode, "SNT_sound_url"));
                    sentence.SNT_sound_List.Add(sound);
                }
            }

            // pointUpChance stays as DeeperSentence constructs it unless the element exists. When
            // it does exist, only blankNum is read.
            XmlNode pointUpChanceNode = reader.getSubNode(sentenceNode, "pointUpChance");
            if (pointUpChanceNode != null)
            {
                sentence.pointUpChance = new DeeperSentencePointUpChance();
                sentence.pointUpChance.blankNum = reader.getInteger(pointUpChanceNode, "blankNum");
            }
            sentences.Add(sentence);
        }
        return sentences;
    }

    /// <summary>
    /// Builds one Antonyms group per non-null node, with its isReview flag, index, antonym words
    /// and optional quiz data. Returns null for a null or empty node list.
    /// </summary>
    private List<Antonyms> processAntonyms(SimpleXMLReader reader, XmlNodeList nodeList)
    {
        if (nodeList == null || nodeList.Count == 0)
        {
            return null;
        }
        List<Antonyms> antonymsList = new List<Antonyms>();
        Antonyms antomyms = null;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode antonymNode = nodeList.Item(i);
            if (antonymNode == null)
            {
                continue;
            }
            antomyms = new Antonyms();
            antomyms.isReview = reader.getAttributeBoolean(antonymNode, "isReview");
            antomyms.antonyms_idx = reader.getInteger(antonymNode, "antonyms_idx");

            // antonym_List is created whenever the reader returns a list, even an empty one, so a
            // group with no antonym children ends up holding an empty list.
            XmlNodeList antonymDetailNodeList = reader.getSubNodeList(antonymNode, "antonym");
            if (antonymDetailNodeList != null)
            {
                antomyms.antonym_List = new List<SynOrAnt>();
                for (int j = 0; j < antonymDetailNodeList.Count; j++)
                {
                    XmlNode anNode = antonymDetailNodeList.Item(j);
                    if (anNode == null)
                    {
                        continue;
                    }
                    // Each word gets an index, text and meaning. Its pronunciations are then
                    // appended to SNA_prounciation_List, which SynOrAnt must already provide.
                    SynOrAnt antonym = new SynOrAnt();
                    antonym.SNA_idx = reader.getInteger(anNode, "SNA_idx");
                    antonym.SNA_text = reader.getString(anNode, "SNA_text");
                    antonym.SNA_meaning = reader.getString(anNode, "SNA_meaning");
                    XmlNodeList pronunciationList = reader.getSubNodeList(anNode, "SNA_pronunciations", "SNA_pronunciation");
                    if (pronunciationList != null)
                    {
                        for (int k = 0; k < pronunciationList.Count; k++)
                        {
                            XmlNode pnNode = pronunciationList.Item(k);
                            SNA_pronunciation pronunciation = new SNA_pronunciation(reader.getInteger(pnNode, "SNA_PRO_idx"), reader.getString(pnNode, "SNA_PRO_url"));
                            antonym.SNA_prounciation_List.Add(pronunciation);
                        }
                    }
                    // The presence of an SNA_sentence child only decides whether this block runs.
                    // antonym.SNA_sentence is written into, not created, so SynOrAnt must supply
                    // it along with its sound list.
                    XmlNode sentenceNode = reader.getSubNode(anNode, "SNA_sentence");
                    if (sentenceNode != null)
                    {
                        antonym.SNA_sentence.SNA_SNT_text = reader.getString(anNode, "SNA_SNT_text");
                        antonym.SNA_sentence.SNA_SNT_meaning = reader.getString(anNode, "SNA_SNT_meaning");
                        XmlNodeList soundNodeList = reader.getSubNodeList(anNode, "SNA_SNT_sounds", "SNA_SNT_sound");
                        if (soundNodeList != null)
                        {
                            for (int l = 0; l < soundNodeList.Count; l++)
                            {
                                XmlNode soundNode = soundNodeList.Item(l);
                                SNA_SNT_sound sound = new SNA_SNT_sound(reader.getInteger(soundNode, "SNA_SNT_sound_idx"), reader.getString(soundNode, "SNA_SNT_sound_url"));
                                antonym.SNA_sentence.SNA_SNT_sound_List.Add(sound);
                            }
                        }
                    }
                    antomyms.antonym_List.Add(antonym);
                }
            }
            // The quiz data holds one rightAnswer string and, when a wrongAnswers element exists,
            // the WEN strings wrapped in an OnlyWrongAnswers object.
            XmlNode pointUpChanceNode = reader.getSubNode(antonymNode, "pointUpChance");
            if (pointUpChanceNode != null)
            {
                antomyms.pointUpChance = new SNA_PointUpChance();
                antomyms.pointUpChance.rightAnswer = reader.getString(pointUpChanceNode, "rightAnswer");
                XmlNode wrongAnswerList = reader.getSubNode(pointUpChanceNode, "wrongAnswers");
                if (wrongAnswerList != null)
                {
                    antomyms.pointUpChance.wrongAnswers = new OnlyWrongAnswers();
                    antomyms.pointUpChance.wrongAnswers.WENs = reader.getStringList(wrongAnswerList, "WEN");
                }
            }
            antonymsList.Add(antomyms);
        }
        return antonymsList;
    }

    /// <summary>
    /// Mirrors processAntonyms element for element, reading synonym groups into synonym_List. Both
    /// fill SynOrAnt and SNA_PointUpChance the same way, so a change to one usually needs the same
    /// change in the other.
    /// </summary>
    private List<Synonyms> processSynonyms(SimpleXMLReader reader, XmlNodeList nodeList)
    {
        if (nodeList == null || nodeList.Count == 0)
        {
            return null;
        }
        List<Synonyms> synonymsList = new List<Synonyms>();
        Synonyms synomyms = null;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode synonymNode = nodeList.Item(i);
            if (synonymNode == null)
            {
                continue;
            }
            synomyms = new Synonyms();
            synomyms.isReview = reader.getAttributeBoolean(synonymNode, "isReview");
            synomyms.synonyms_idx = reader.getInteger(synonymNode, "synonyms_idx");

            XmlNodeList synonymDetailNodeList = reader.getSubNodeList(synonymNode, "synonym");
            if (synonymDetailNodeList != null)
            {
                synomyms.synonym_List = new List<SynOrAnt>();
                for (int j = 0; j < synonymDetailNodeList.Count; j++)
                {
                    XmlNode syNode = synonymDetailNodeList.Item(j);
                    if (syNode == null)
                    {
                        continue;
                    }
                    SynOrAnt synonym = new SynOrAnt();
                    synonym.SNA_idx = reader.getInteger(syNode, "SNA_idx");
                    synonym.SNA_text = reader.getString(syNode, "SNA_text");
                    synonym.SNA_meaning = reader.getString(syNode, "SNA_meaning");
                    XmlNodeList pronunciationList = reader.getSubNodeList(syNode, "SNA_pronunciations", "SNA_pronunciation");
                    if (pronunciationList != null)
                    {
                        for (int k = 0; k < pronunciationList.Count; k++)
                        {
                            XmlNode pnNode = pronunciationList.Item(k);
                            SNA_pronunciation pronunciation = new SNA_pronunciation(reader.getInteger(pnNode, "SNA_PRO_idx"), reader.getString(pnNode, "SNA_PRO_url"));
                            synonym.SNA_prounciation_List.Add(pronunciation);
                        }
                    }
                    XmlNode sentenceNode = reader.getSubNode(syNode, "SNA_sentence");
                    if (sentenceNode != null)
                    {
                        synonym.SNA_sentence.SNA_SNT_text = reader.getString(syNode, "SNA_SNT_text");
                        synonym.SNA_sentence.SNA_SNT_meaning = reader.getString(syNode, "SNA_SNT_meaning");
                        XmlNodeList soundNodeList = reader.getSubNodeList(syNode, "SNA_SNT_sounds", "SNA_SNT_sound");
                        if (soundNodeList != null)
                        {
                            for (int l = 0; l < soundNodeList.Count; l++)
                            {
                                XmlNode soundNode = soundNodeList.Item(l);
                                SNA_SNT_sound sound = new SNA_SNT_sound(reader.getInteger(soundNode, "SNA_SNT_sound_idx"), reader.getString(soundNode, "SNA_SNT_sound_url"));
                                synonym.SNA_sentence.SNA_SNT_sound_List.Add(sound);
                            }
                        }
                    }
                    synomyms.synonym_List.Add(synonym);
                }
            }
            XmlNode pointUpChanceNode = reader.getSubNode(synonymNode, "pointUpChance");
            if (pointUpChanceNode != null)
            {
                synomyms.pointUpChance = new SNA_PointUpChance();
                synomyms.pointUpChance.rightAnswer = reader.getString(pointUpChanceNode, "rightAnswer");
                XmlNode wrongAnswerList = reader.getSubNode(pointUpChanceNode, "wrongAnswers");
                if (wrongAnswerList != null)
                {
                    synomyms.pointUpChance.wrongAnswers = new OnlyWrongAnswers();
                    synomyms.pointUpChance.wrongAnswers.WENs = reader.getStringList(wrongAnswerList, "WEN");
                }
            }
            synonymsList.Add(synomyms);
        }
        return synonymsList;
    }

    /// <summary>
    /// Returns null when the element is absent. Otherwise it returns one MultiMeanings holding the
    /// isReview flag, root data, a type string, the numbered meanings and optional quiz data.
    /// </summary>
    private MultiMeanings processMultiMeanings(SimpleXMLReader reader, XmlNode nodeMultiMeanings)
    {
        if (nodeMultiMeanings == null)
        {
            return null;
        }
        MultiMeanings mm = new MultiMeanings();

        mm.isReview = reader.getAttributeBoolean(nodeMultiMeanings, "isReview");
        mm.multiMeanings_idx = reader.getInteger(nodeMultiMeanings, "multiMeanings_idx");
        mm.root_idx = reader.getInteger(nodeMultiMeanings, "root_idx");
        mm.root_meaning = reader.getString(nodeMultiMeanings, "root_meaning");
        mm.root_detail = reader.getString(nodeMultiMeanings, "root_detail");
        mm.root_nar = reader.getString(nodeMultiMeanings, "root_nar");
        mm.type = reader.getString(nodeMultiMeanings, "type");

        XmlNodeList nodeList = reader.getSubNodeList(nodeMultiMeanings, "multiMeaning");
        if (nodeList != null)
        {
            mm.multiMeaning_List = new List<MultiMeaning>();
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                MultiMeaning m = new MultiMeaning();

                // MUM_no and MUM_idx are both read from child elements; neither is derived from
                // the item's position in the list.
                m.MUM_no = reader.getInteger(node, "MUM_no");
                m.MUM_idx = reader.getInteger(node, "MUM_idx");
                m.MUM_meaning = reader.getString(node, "MUM_meaning");
                m.MUM_explanation = reader.getString(node, "MUM_explanation");

                // MUM_sentence is created only when its element exists; otherwise it is left as
                // MultiMeaning constructed it. Its sound list is likewise created only when the
                // reader returns the sounds list, and null sound items are skipped.
                XmlNode MUM_sentenceNode = reader.getSubNode(node, "MUM_sentence");
                if (MUM_sentenceNode != null)
                {
                    m.MUM_sentence = new MUM_sentence();
                    m.MUM_sentence.MUM_SNT_text = reader.getString(MUM_sentenceNode, "MUM_SNT_text");
                    m.MUM_sentence.MUM_SNT_meaning = reader.getString(MUM_sentenceNode, "MUM_SNT_meaning");

                    XmlNodeList sentenceNodeList = reader.getSubNodeList(MUM_sentenceNode, "MUM_SNT_sounds", "MUM_SNT_sound");
                    if (sentenceNodeList != null)
                    {
                        m.MUM_sentence.MUM_SNT_sound_List = new List<MUM_SNT_sound>();
                        for (int j = 0; j < sentenceNodeList.Count; j++)
                        {
                            XmlNode sentenceNode = sentenceNodeList.Item(j);
                            if (sentenceNode != null)
                            {
                                MUM_SNT_sound sound = new MUM_SNT_sound(reader.getInteger(sentenceNode, "MUM_SNT_sound_idx"), reader.getString(sentenceNode, "MUM_SNT_sound_url"));
                                m.MUM_sentence.MUM_SNT_sound_List.Add(sound);
                            }
                        }
                    }
                }
                // The image and narration URLs sit on the multiMeaning element itself, outside
                // MUM_sentence, so they are read whether or not a sentence exists.
                m.MUM_image_url = reader.getString(node, "MUM_image_url");
                m.MUM_narration_url = reader.getString(node, "MUM_narration_url");

                mm.multiMeaning_List.Add(m);
            }
        }

        // The quiz data here is two plain string lists read through getSubStringList: questions
        // under questions and question, and wrong answers under wrongAnswers and WEN. There is no
        // rightAnswer, unlike the antonym and synonym form.
        XmlNode pointUpChanceNode = reader.getSubNode(nodeMultiMeanings, "pointUpChance");
        if (pointUpChanceNode != null)
        {
            mm.pointUpChance = new MultiPointUpChance();
            mm.pointUpChance.questions = reader.getSubStringList(pointUpChanceNode, "questions", "question");
            mm.pointUpChance.wrongAnswers = reader.getSubStringList(pointUpChanceNode, "wrongAnswers", "WEN");
        }

        return mm;
    }

    /// <summary>
    /// Returns null when the element is absent. Each irregularVerb element yields a type from the
    /// irvType attribute, an index, a meaning and the three texts IRV_INF_text, IRV_PAS_text and
    /// IRV_PAP_text.
    /// </summary>
    private IrregularVerbs processIrregularVerbs(SimpleXMLReader reader, XmlNode nodeIrregularVerbs)
    {
        if (nodeIrregularVerbs == null)
        {
            return null;
        }
        IrregularVerbs irregulars = new IrregularVerbs();

        irregulars.isReview = reader.getAttributeBoolean(nodeIrregularVerbs, "isReview");
        irregulars.irregularVerbs_idx = reader.getInteger(nodeIrregularVerbs, "irregularVerbs_idx");

        XmlNodeList nodeList = reader.getSubNodeList(nodeIrregularVerbs, "irregularVerb");
        if (nodeList != null)
        {
            irregulars.irregularVerb_List = new List<IrregularVerb>();
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode nodeVerb = nodeList.Item(i);
                IrregularVerb verb = new IrregularVerb();

                verb.irvType = reader.getAttributeString(nodeVerb, "irvType");
                verb.IRV_idx = reader.getInteger(nodeVerb, "IRV_idx");
                verb.IRV_meaning = reader.getString(nodeVerb, "IRV_meaning");
                verb.IRV_INF_text = reader.getString(nodeVerb, "IRV_INF_text");
                verb.IRV_PAS_text = reader.getString(nodeVerb, "IRV_PAS_text");
                verb.IRV_PAP_text = reader.getString(nodeVerb, "IRV_PAP_text");

                // The pronunciation holder is created only when the reader returns a list. It is
                // filled through its own add method rather than through a List.
                XmlNodeList nodeListPronun = reader.getSubNodeList(nodeVerb, "IRV_pronunciations", "IRV_pronunciation");
                if (nodeListPronun != null)
                {
                    verb.IRV_pronunciations = new IRV_pronunciations();
                    for (int j = 0; j < nodeListPronun.Count; j++)
                    {
                        XmlNode nodePron = nodeListPronun.Item(j);
                        IRV_pronunciation p = new IRV_pronunciation();
                        p.IRV_PRO_idx = reader.getInteger(nodePron, "IRV_PRO_idx");
                        p.IRV_PRO_url = reader.getString(nodePron, "IRV_PRO_url");

                        verb.IRV_pronunciations.add(p);
                    }
                }

                irregulars.irregularVerb_List.Add(verb);
            }
        }

        return irregulars;
    }

    /// <summary>
    /// Same structure as processIrregularVerbs but without a type attribute. The loop variable
    /// nodeVerb holds each irregularNoun element, and the noun's pronunciations go into an
    /// IRN_pronunciations holder.
    /// </summary>
    private IrregularNouns processIrregularNouns(SimpleXMLReader reader, XmlNode nodeIrregularNouns)
    {
        if (nodeIrregularNouns == null)
        {
            return null;
        }
        IrregularNouns irregulars = new IrregularNouns();

        irregulars.isReview = reader.getAttributeBoolean(nodeIrregularNouns, "isReview");
        irregulars.irregularNouns_idx = reader.getInteger(nodeIrregularNouns, "irregularNouns_idx");

        XmlNodeList nodeList = reader.getSubNodeList(nodeIrregularNouns, "irregularNoun");
        if (nodeList != null)
        {
            irregulars.irregularNoun_List = new List<IrregularNoun>();
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode nodeVerb = nodeList.Item(i);
                IrregularNoun noun = new IrregularNoun();

                noun.IRN_idx = reader.getInteger(nodeVerb, "IRN_idx");
                noun.IRN_INF_text = reader.getString(nodeVerb, "IRN_INF_text");
                noun.IRN_text = reader.getString(nodeVerb, "IRN_text");
                noun.IRN_meaning = reader.getString(nodeVerb, "IRN_meaning");

                XmlNodeList nodeListPronun = reader.getSubNodeList(nodeVerb, "IRN_pronunciations", "IRN_pronunciation");
                if (nodeListPronun != null)
                {
                    noun.IRN_pronunciations = new IRN_pronunciations();
                    for (int j = 0; j < nodeListPronun.Count; j++)
                    {
                        XmlNode nodePron = nodeListPronun.Item(j);
                        IRN_pronunciation p = new IRN_pronunciation();
                        p.IRN_PRO_idx = reader.getInteger(nodePron, "IRN_PRO_idx");
                        p.IRN_PRO_url = reader.getString(nodePron, "IRN_PRO_url");

                        noun.IRN_pronunciations.add(p);
                    }
                }

                irregulars.irregularNoun_List.Add(noun);
            }
        }

        return irregulars;
    }

    /// <summary>
    /// Returns null for a null or empty list and skips null items. For each saying it reads the
    /// flag, index, text, meaning, sounds, an optional source, the explanation, the image URL and
    /// optional wrong answers.
    /// </summary>
    private List<WiseSaying> processWiseSayings(SimpleXMLReader reader, XmlNodeList nodeList)
    {
        if (nodeList == null || nodeList.Count == 0)
        {
            return null;
        }
        List<WiseSaying> wsList = new List<WiseSaying>();
        WiseSaying ws = null;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode wsNode = nodeList.Item(i);
            if (wsNode == null)
            {
                continue;
            }
            ws = new WiseSaying();
            ws.isReview = reader.getAttributeBoolean(wsNode, "isReview");
            ws.wiseSaying_idx = reader.getInteger(wsNode, "wiseSaying_idx");
            ws.WIS_text = reader.getString(wsNode, "WIS_text");
            ws.WIS_meaning = reader.getString(wsNode, "WIS_meaning");

            XmlNodeList soundNodeList = reader.getSubNodeList(wsNode, "WIS_sounds", "WIS_sound");
            if (soundNodeList != null)
            {
                for (int j = 0; j < soundNodeList.Count; j++)
                {
                    XmlNode soundNode = soundNodeList.Item(j);
                    WIS_sound sound = new WIS_sound(reader.getInteger(soundNode, "WIS_sound_idx"), reader.getString(soundNode, "WIS_sound_url"));
                    ws.WIS_sound_List.Add(sound);
                }
            }

            // WIS_source is created only when its element exists. The explanation and image URL
            // are read from the saying element either way.
            XmlNode sourceNode = reader.getSubNode(wsNode, "WIS_source");
            if (sourceNode != null)
            {
                ws.WIS_source = new WIS_source();
                ws.WIS_source.WIS_source_text = reader.getString(sourceNode, "WIS_source_text");
                ws.WIS_source.WIS_source_detail = reader.getString(sourceNode, "WIS_source_detail");
            }
            ws.WIS_explanation = reader.getString(wsNode, "WIS_explanation");
            ws.WIS_image_url = reader.getString(wsNode, "WIS_image_url");
            // WisePointUpChance keeps its wrong answers as the string list assigned straight from
            // getStringList, not wrapped as it is for antonyms. Without a wrongAnswers element the
            // field stays as constructed.
            XmlNode pointUpChanceNode = reader.getSubNode(wsNode, "pointUpChance");
            if (pointUpChanceNode != null)
            {
                ws.pointUpChance = new WisePointUpChance();
                XmlNode wrongAnswerList = reader.getSubNode(pointUpChanceNode, "wrongAnswers");
                if (wrongAnswerList != null)
                {
                    ws.pointUpChance.wrongAnswers = reader.getStringList(wrongAnswerList, "WEN");
                }
            }
            wsList.Add(ws);
        }
        return wsList;
    }

    /// <summary>
    /// Returns null for a null or empty list. Each humor gets its flag, index and images, and each
    /// image carries an index, a layout number, a URL, a title and a background-music URL. Images
    /// are appended to humorImage_List, which Humor must provide.
    /// </summary>
    private List<Humor> processHumors(SimpleXMLReader reader, XmlNodeList nodeList)
    {
        if (nodeList == null || nodeList.Count == 0)
        {
            return null;
        }
        List<Humor> humorList = new List<Humor>();
        Humor humor = null;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode humorNode = nodeList.Item(i);
            if (humorNode == null)
            {
                continue;
            }
            humor = new Humor();
            humor.isReview = reader.getAttributeBoolean(humorNode, "isReview");
            humor.humor_idx = reader.getInteger(humorNode, "humor_idx");
            XmlNodeList imageNodeList = reader.getSubNodeList(humorNode, "humor_images", "humor_image");
            if (imageNodeList != null)
            {
                for (int j = 0; j < imageNodeList.Count; j++)
                {
                    XmlNode imageNode = imageNodeList.Item(j);
                    Humor_image image = new Humor_image();
                    image.humor_image_idx = reader.getInteger(imageNode, "humor_image_idx");
                    image.humor_layout = reader.getInteger(imageNode, "humor_layout");
                    image.humor_image_url = reader.getString(imageNode, "humor_image_url");
                    image.humor_image_title = reader.getString(imageNode, "humor_image_title");
                    image.humor_bgm_url = reader.getString(imageNode, "humor_bgm_url");
                    humor.humorImage_List.Add(image);
                }
            }
            humorList.Add(humor);
        }
        return humorList;
    }

    /// <summary>
    /// Returns null for a null or empty list and skips null items. Each story gets its flag, index,
    /// title and layout string, plus episodes built by the two episode helpers.
    /// </summary>
    private List<Story2> processStories2(SimpleXMLReader reader, XmlNodeList nodeList)
    {
        if (nodeList == null || nodeList.Count == 0)
        {
            return null;
        }
        List<Story2> story2List = new List<Story2>();
        Story2 story2 = null;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode story2Node = nodeList.Item(i);
            if (story2Node == null) { continue; }
            story2 = new Story2();
            story2.isReview = reader.getAttributeBoolean(story2Node, "isReview");
            story2.story2_idx = reader.getInteger(story2Node, "story2_idx");
            story2.story2Title = reader.getString(story2Node, "story2Title");
            story2.story2Layout = reader.getString(story2Node, "story2Layout");
            XmlNodeList episodeNodeList = reader.getSubNodeList(story2Node, "episodes", "episode");
            if (episodeNodeList != null)
            {
                story2.episode_List = new List<Episode>();

                for (int j = 0; j < episodeNodeList.Count; j++)
                {
                    XmlNode episodeNode = episodeNodeList.Item(j);
                    // Both helpers return an empty list, not null, when an episode lacks entries
                    // or corners, and null only for a null node. An episode is kept if it has at
                    // least one entry or one corner. For example, 0 entries and 2 corners is kept,
                    // while 0 and 0 is dropped, so episode_List can be shorter than the number of
                    // episode elements.
                    List<Entry> entryList = processStories2_entry(reader, episodeNode);
                    List<Corner> cornerList = processStories2_corner(reader, episodeNode);
                    if ((entryList != null && entryList.Count > 0) || (cornerList != null && cornerList.Count > 0))
                    {
                        Episode episode = new Episode();
                        episode.entry_List = entryList;
                        episode.corner_List = cornerList;
                        if (episode != null)
                        {
                            story2.episode_List.Add(episode);
                        }
                    }
                }
            }
            story2List.Add(story2);
        }
        return story2List;
    }

    /// <summary>
    /// Returns null for a null episode, an empty list when there are no entries, and otherwise one
    /// Entry per non-null entry element. Unlike the word methods, it creates entryInfos and
    /// pronunciation_List itself, and only when their elements are present.
    /// </summary>
    private List<Entry> processStories2_entry(SimpleXMLReader reader, XmlNode nodeEpisode)
    {
        if (nodeEpisode == null)
        {
            return null;
        }
        List<Entry> entryList = new List<Entry>();
        Entry entry = null;
        XmlNodeList entryNodeList = reader.getSubNodeList(nodeEpisode, "entries", "entry");
        if (entryNodeList == null)
        {
            return entryList;
        }
        for (int j = 0; j < entryNodeList.Count; j++)
        {
            XmlNode entryNode = entryNodeList.Item(j);
            if (entryNode == null)
            {
                continue;
            }
            entry = new Entry();
            XmlNode entryInfosNode = reader.getSubNode(entryNode, "entryInfos");
            if (entryInfosNode != null)
            {
                entry.entryInfos = new EntryInfos();
                entry.entryInfos.ENT_idx = reader.getInteger(entryInfosNode, "ENT_idx");
                entry.entryInfos.ENT_text = reader.getString(entryInfosNode, "ENT_text");
                entry.entryInfos.ENT_shortMeaning = reader.getString(entryInfosNode, "ENT_shortMeaning");
            }
            XmlNodeList pronunciationNodeList = reader.getSubNodeList(entryNode, "pronunciations", "pronunciation");
            if (pronunciationNodeList != null)
            {
                entry.pronunciation_List = new List<Pronunciation>();
                for (int k = 0; k < pronunciationNodeList.Count; k++)
                {
                    XmlNode pro_Node = pronunciationNodeList.Item(k);
                    // Built with the parameterless constructor and then filled field by field,
                    // whereas the word methods use the two-argument constructor.
                    Pronunciation pron = new Pronunciation();
                    pron.PRO_idx = reader.getInteger(pro_Node, "PRO_idx");
                    pron.PRO_url = reader.getString(pro_Node, "PRO_url");
                    entry.pronunciation_List.Add(pron);
                }
            }
            entryList.Add(entry);
        }
        return entryList;
    }

    /// <summary>
    /// Follows the same empty-versus-null rule as processStories2_entry. Each corner gets an index,
    /// text, an optional COR_image with URL and title, and a background-music URL read from the
    /// corner element.
    /// </summary>
    private List<Corner> processStories2_corner(SimpleXMLReader reader, XmlNode nodeEpisode)
    {
        if (nodeEpisode == null)
        {
            return null;
        }
        List<Corner> cornerList = new List<Corner>();
        Corner corner = null;
        XmlNodeList cornerNodeList = reader.getSubNodeList(nodeEpisode, "corners", "corner");
        if (cornerNodeList == null)
        {
            return cornerList;
        }
        for (int j = 0; j < cornerNodeList.Count; j++)
        {
            XmlNode cornerNode = cornerNodeList.Item(j);
            if (cornerNode == null)
            {
                continue;
            }
            corner = new Corner();
            corner.COR_idx = reader.getInteger(cornerNode, "COR_idx");
            corner.COR_Text = reader.getString(cornerNode, "COR_Text");
            XmlNode cor_imageNode = reader.getSubNode(cornerNode, "COR_image");
            if (cor_imageNode != null)
            {
                corner.COR_image = new COR_image();
                corner.COR_image.COR_IMG_url = reader.getString(cor_imageNode, "COR_IMG_url");
                corner.COR_image.COR_IMG_title = reader.getString(cor_imageNode, "COR_IMG_title");
            }
            corner.COR_BGM_url = reader.getString(cornerNode, "COR_BGM_url");
            cornerList.Add(corner);
        }
        return cornerList;
    }

    /// <summary>
    /// Fills an ActualWord in place. testType comes from an attribute on the word element, and
    /// entryInfos supplies the index, text and full meaning rather than the short meaning used for
    /// review words.
    /// </summary>
    private void processActualWord(SimpleXMLReader reader, ActualWord word, XmlNode nodeWord)
    {
        word.testType = reader.getAttributeInteger(nodeWord, "testType");

        XmlNode entryInfo = reader.getSubNode(nodeWord, "entryInfos");
        if (entryInfo != null)
        {
            word.entryInfos.ENT_idx = reader.getInteger(entryInfo, "ENT_idx");
            word.entryInfos.ENT_text = reader.getString(entryInfo, "ENT_text");
            word.entryInfos.ENT_meaning = reader.getString(entryInfo, "ENT_meaning");
        }

        XmlNodeList pronunciationNodeList = reader.getSubNodeList(nodeWord, "pronunciations", "pronunciation");
        if (pronunciationNodeList != null)
        {
            for (int i = 0; i < pronunciationNodeList.Count; ++i)
            {
                XmlNode pronunciationNode = pronunciationNodeList.Item(i);
                Pronunciation pronunciation = new Pronunciation(reader.getInteger(pronunciationNode, "PRO_idx"), reader.getString(pronunciationNode, "PRO_url"));
                word.pronunciation_List.Add(pronunciation);
            }
        }

        // WEN strings are appended to the existing word.wrongAnswers.WENs list, so ActualWord must
        // create both objects. A missing wrongAnswers element, or a null list from the reader,
        // adds nothing.
        XmlNode wrongAnswers = reader.getSubNode(nodeWord, "wrongAnswers");
        if (wrongAnswers != null)
        {
            List<string> wenList = reader.getStringList(wrongAnswers, "WEN");
            if (wenList != null)
            {
                word.wrongAnswers.WENs.AddRange(wenList);
            }
        }

        // setImgUrl is called on every pass, so it also receives whatever getString yields when
        // IMG_url is absent.
        string img_url = reader.getString(nodeWord, "IMG_url");
        word.setImgUrl(img_url);
    }

    /// <summary>
    /// Linear search in list order that returns the first word whose entry text equals word and
    /// whose entry index equals wordidx, or null when none match. Both keys must match, so the same
    /// text under two indices yields two distinct words.
    /// </summary>
    public ExtraCheckWord findExtraCheckWord(string word, int wordidx)
    {
        // The list starts non-null, but as a public field a caller can set it to null; this guard
        // turns that case into a null result.
        if (extraCheckWord_List == null) { return null; }
        foreach (ExtraCheckWord ew in extraCheckWord_List)
        {
            // Words with a null entry text are passed over before Equals is called, so they never
            // match.
            if (ew.getEntry() != null && ew.getEntry().Equals(word))
            {
                if (ew.getEntryidx() != null)
                {
                    if (ew.getEntryidx().Equals(wordidx))
                    {
                        return ew;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as findExtraCheckWord, run over the review list: the first match on both text
    /// and index wins, and null is returned otherwise.
    /// </summary>
    public ReviewWord findReviewWord(string word, int wordidx)
    {
        if (reviewWord_List == null) { return null; }
        foreach (ReviewWord rw in reviewWord_List)
        {
            if (rw.getEntry() != null && rw.getEntry().Equals(word))
            {
                if (rw.getEntryidx() != null)
                {
                    if (rw.getEntryidx().Equals(wordidx))
                    {
                        return rw;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as findExtraCheckWord, run over the actual-test list: the first match on both
    /// text and index wins, and null is returned otherwise.
    /// </summary>
    public ActualWord findActualWord(string word, int wordidx)
    {
        if (actualWord_List == null) { return null; }
        foreach (ActualWord aw in actualWord_List)
        {
            if (aw.getEntry() != null && aw.getEntry().Equals(word))
            {
                if (aw.getEntryidx() != null)
                {
                    if (aw.getEntryidx().Equals(wordidx))
                    {
                        return aw;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the message parsed from ServiceError. Without that element the result is whatever a
    /// new ServiceError holds.
    /// </summary>
    public string getMessage()
    {
        return serviceError == null ? null : serviceError.message;
    }

    /// <summary>
    /// Returns the parsed code as text; isSucc compares this same value against the string "0".
    /// </summary>
    public string getCode()
    {
        return serviceError == null ? null : serviceError.code;
    }

    /// <summary>
    /// Success requires the code to be exactly the string "0". For example, "0" gives true, while
    /// "00", " 0" or a null code give false.
    /// </summary>
    public bool isSucc()
    {
        return serviceError != null && serviceError.code != null && serviceError.code.Equals("0");
    }

    /// <summary>
    /// Static shorthand for the constructor: it parses immediately and returns the filled object.
    /// </summary>
    public static DeeperXml load(string xml)
    {
        return new DeeperXml(xml);
    }

    public String toString()
    {
        return new System.Text.StringBuilder().ToString();
    }

}
