/*
 * Parses a trimmed XML response string into an in-memory model: a service error, a study status,
 * configuration flags and a de-duplicated list of BasicWord entries, each filled with the study
 * content its type calls for. The string constructor drives parsing through SimpleXMLReader. It
 * hands every word node to makeBasis, then to at most one type-specific builder, then to the
 * etymology, whoami and collocation builders. Each builder has a twin that reads largely the same
 * structure from ComplexXMLReader elements. After parsing, the query, removal and resource-listing
 * methods share the words list, and the two text-scanning resource methods read the raw xml string
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// Holds one parsed response. Instances are built from text by the string constructor or load, and
/// duplicated by the copy constructor or clone. The parsed parts are public fields that callers
/// read directly; after construction, this class changes only the words list, through removeWord.
/// </summary>
public class BasicXml
{
    /// <summary>
    /// The response text as passed to the constructor, trimmed when not null.
    /// getResourcesFromContents and its 2org variant scan this string rather than the parsed model.
    /// removeWord changes only words, so those scans still list paths belonging to removed words.
    /// </summary>
    public string xml;

    /// <summary>
    /// Returns the message read from the ServiceError element, or null when there is no error
    /// object. Without a ServiceError element, the message keeps whatever value a new ServiceError
    /// starts with.
    /// </summary>
    public string getMessage()
    {
        if (serviceError == null)
        {
            return null;
        }
        return serviceError.message;
    }

    /// <summary>
    /// Returns the error code as read; isSucc compares this same value against "0".
    /// </summary>
    public string getCode()
    {
        if (serviceError == null)
        {
            return null;
        }
        return serviceError.code;
    }

    /// <summary>
    /// Success needs all three: an error object, a non-null code, and a code equal to the exact
    /// string "0". Values such as "00" or " 0" give false, because the code is compared with string
    /// Equals and is neither trimmed nor parsed as a number.
    /// </summary>
    public bool isSucc()
    {
        return serviceError != null && serviceError.code != null && serviceError.code.Equals("0");
    }

    /// <summary>
    /// Created eagerly so the parsing code can assign code and message without creating an object
    /// first. The copy constructor shares this same object with the source instance.
    /// </summary>
    private ServiceError serviceError = new ServiceError();
    /// <summary>
    /// Filled only when the response is wrapped in XmlResponse and contains a StudyStatus element;
    /// otherwise it stays as newly constructed.
    /// </summary>
    public StudyStatus studyStatus = new StudyStatus();
    /// <summary>
    /// Flags and dialog settings read from Basic/Conf. Without a Conf element the flags keep their
    /// initial values.
    /// </summary>
    public Conf conf = new Conf();
    /// <summary>
    /// Parsed words in document order, with later duplicates dropped (see exists). getResources,
    /// the entry lookups and removeWord all work on this list.
    /// </summary>
    public List<BasicWord> words = new List<BasicWord>();

    /// <summary>
    /// Parses the text in a fixed order: ServiceError and StudyStatus under XmlResponse, then
    /// Basic/Conf, then the word nodes under Basic/Words. Each part is looked up separately and
    /// filled only when found. A document without a Basic element therefore yields an empty word
    /// list.
    /// </summary>
    public BasicXml(string xml)
    {
        if (xml != null)
        {
            // Trimming happens before both storing and parsing, so this.xml and the parsed tree
            // start from the same text.
            xml = xml.Trim();
        }
        this.xml = xml;
        SimpleXMLReader reader = new SimpleXMLReader(this.xml);
        // The XmlResponse envelope is optional. When it is present, ServiceError, StudyStatus and
        // Basic are all looked up as its children.
        XmlNode nodeXmlResponse = reader.getNode("XmlResponse");
        if (nodeXmlResponse != null)
        {
            // Without this element, serviceError keeps its initial field values, and those values
            // then decide isSucc.
            XmlNode nodeServiceError = reader.getSubNode(nodeXmlResponse, "ServiceError");
            if (nodeServiceError != null)
            {
                serviceError.code = reader.getString(nodeServiceError, "code");
                serviceError.message = reader.getString(nodeServiceError, "message");
            }
            // StudyStatus is only looked for inside the envelope, so a bare Basic document leaves
            // studyStatus at its initial values.
            XmlNode nodeStudyStatus = reader.getSubNode(nodeXmlResponse, "StudyStatus");
            if (nodeStudyStatus != null)
            {
                // Lesson and part fields, the level and the points are all read from child
                // elements of StudyStatus; indexes and counts go through getInteger, titles and
                // URLs through getString.
                studyStatus.lessonIDX = reader.getInteger(nodeStudyStatus, "lessonIDX");
                studyStatus.lessonTitle = reader.getString(nodeStudyStatus, "lessonTitle");
                studyStatus.lessonSoundURL = reader.getString(nodeStudyStatus, "lessonSoundURL");
                studyStatus.partIDX = reader.getInteger(nodeStudyStatus, "partIDX");
                studyStatus.partTitle = reader.getString(nodeStudyStatus, "partTitle");
                studyStatus.partSoundURL = reader.getString(nodeStudyStatus, "partSoundURL");
                studyStatus.userLevel = reader.getInteger(nodeStudyStatus, "userLevel");
                studyStatus.achievementPoint = reader.getInteger(nodeStudyStatus, "achievementPoint");
            }
        }
        // Basic is searched under XmlResponse when the envelope exists and by getNode otherwise,
        // so both a wrapped response and a bare Basic document are accepted.
        XmlNode nodeBasic = nodeXmlResponse != null ? reader.getSubNode(nodeXmlResponse, "Basic") : reader.getNode("Basic");
        if (nodeBasic != null)
        {
            // Conf is read as a child of Basic, and each of its boolean flags comes from a child
            // element of the same name via getBoolean.
            XmlNode nodeConf = reader.getSubNode(nodeBasic, "Conf");
            if (nodeConf != null)
            {
                conf.isVirtualKeyboard = reader.getBoolean(nodeConf, "isVirtualKeyboard");
                conf.isShortAnswer = reader.getBoolean(nodeConf, "isShortAnswer");
				// MWSRC-265 - "선택 4지선다 문제 > 서버에서 선택 틀릴 경우 미리 선택하여 특정 값을 내려줌"
				conf.precheck_choice = reader.getBoolean(nodeConf, "precheck_choice");
                // MWSRC-412 - [2016_02_01 개발회의 안건]
                conf.is_my_wordset = reader.getBoolean(nodeConf, "is_my_wordset");
            }
            // The dialog is set from three Conf children together. dialogText and dialogURL are
            // passed on exactly as read, even if null, as long as dialogType was found.
            string dialogType = reader.getString(nodeConf, "dialogType");
            if (dialogType != null)
            {
                conf.setDialog(dialogType, reader.getString(nodeConf, "dialogText"), reader.getString(nodeConf, "dialogURL"));
            }
            // Word nodes are read from the Words container under Basic and handled in document
            // order, which is the order they keep in words.
            XmlNodeList nodeWords = reader.getSubNodeList(nodeBasic, "Words", "word");
            if (nodeWords != null)
            {
                for (int i = 0; i < nodeWords.Count; i++)
                {
                    XmlNode nodeWord = nodeWords[i];
                    BasicWord word = new BasicWord();
                    // makeBasis runs before the duplicate check because isSameWord compares the
                    // candidate after its basic fields are filled.
                    this.makeBasis(reader, word, nodeWord);
                    // Only the first occurrence of a word, as judged by BasicWord.isSameWord, is
                    // kept. A later duplicate goes through makeBasis and is then discarded without
                    // its type-specific content being read. For example, three word nodes where
                    // the first and third are the same word yield two entries.
                    if (!this.exists(word) == true)
                    {
                        // The type checks form one else-if chain, so at most one type-specific
                        // builder runs per word. Sentences are read when isBasicSnt1 or
                        // isBasicOnecut is true; otherwise images, situated learning or the
                        // eng2eng block are read, in that order of priority. A word matching none
                        // of these gets no type-specific content.
                        if (word.isBasicSnt1() || word.isBasicOnecut())
                        {
                            this.makeSnt(reader, word, nodeWord);
                        }
                        else if (word.isBasicImage())
                        {
                            this.makeImage(reader, word, nodeWord);
                        }
                        else if (word.isBasicSituation())
                        {
                            this.makeSit(reader, word, nodeWord);
                        }
                        else if (word.isBasicEng2eng())
                        {
                            this.makeEng2eng(reader, word, nodeWord);
                        }
                        // Etymology, whoami and collocation content is read for every kept word,
                        // whatever its type. Each of these builders does nothing when its element
                        // is absent.
                        this.makeEtymology(reader, word, nodeWord);
                        this.makeWhoami(reader, word, nodeWord);
                        this.makeCollocation(reader, word, nodeWord);
                        // The word enters the list only after all builders have finished. If a
                        // builder throws, the word is left out and the rest of the constructor is
                        // aborted.
                        this.words.Add(word);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search with FindIndex, stopping at the first kept word that isSameWord matches.
    /// Because it runs once per parsed word, parsing n words costs up to about n²/2 comparisons.
    /// </summary>
    private bool exists(BasicWord basicWord)
    {
        if (words.FindIndex(word => word.isSameWord(basicWord)) == -1)
            return false;

        return true;
    }

    /// <summary>
    /// Shallow copy. serviceError, studyStatus and conf are the same objects as in the source, and
    /// the new words list holds the same BasicWord objects. Adding or removing words on the copy
    /// leaves the source's list alone, but editing a word, the conf or the status through either
    /// instance is seen by both.
    /// </summary>
    public BasicXml(BasicXml basicXml)
    {
        serviceError = basicXml.serviceError;
        studyStatus = basicXml.studyStatus;
        conf = basicXml.conf;
        // Because the list itself is new, removing one of three words from a copy still leaves the
        // source with three.
        words = new List<BasicWord>();
        foreach (BasicWord word in basicXml.words)
        {
            words.Add(word);
        }
        this.xml = basicXml.xml;
    }

    /// <summary>
    /// Fills the fields common to every word type: the isReview, studyType, precheck_selected and
    /// spelling attributes, then the entryInfos child, the pronunciation list and the wrong-answer
    /// strings. Collections on the word are appended to, not replaced.
    /// </summary>
    private void makeBasis(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        word.isReview = reader.getAttributeBoolean(nodeWord, "isReview");
        word.studyType = reader.getAttributeInteger(nodeWord, "studyType");
        // MWSRC-265 - "선택 4지선다 문제 > 서버에서 선택 틀릴 경우 미리 선택하여 특정 값을 내려줌"
        word.precheck_selected = reader.getAttributeBoolean(nodeWord, "precheck_selected"); 
        /**
         * 필수 : spelling(Boolean)="true" (Spelling타입)
         * 필수 아님 : spelling(Boolean)="false" (일반 단어)
         */
        word.spelling = reader.getAttributeBoolean(nodeWord, "spelling");
        // entryInfos is written field by field into the object the word already holds. Without
        // this element, that object keeps its initial values, and those are what removeWord,
        // hasEntry and findBasicWord then test against.
        XmlNode nodeEntryinfos = reader.getSubNode(nodeWord, "entryInfos");
        if (nodeEntryinfos != null)
        {
            word.entryInfos.ENT_idx = reader.getInteger(nodeEntryinfos, "ENT_idx");
            word.entryInfos.ENT_text = reader.getString(nodeEntryinfos, "ENT_text");
            word.entryInfos.ENT_meaning = reader.getString(nodeEntryinfos, "ENT_meaning");
            word.entryInfos.ENT_description = reader.getString(nodeEntryinfos, "ENT_description");
            word.entryInfos.ENT_shortMeaning = reader.getString(nodeEntryinfos, "ENT_shortMeaning");
        }
        // Each pronunciation child yields one Pronunciation built from PRO_idx and PRO_url, kept
        // in document order.
        XmlNodeList nodePronunciations = reader.getSubNodeList(nodeWord, "pronunciations", "pronunciation");
        if (nodePronunciations != null)
        {
            for (int i = 0; i < nodePronunciations.Count; i++)
            {
                XmlNode node = nodePronunciations[i];
                Pronunciation pronunciation = new Pronunciation(reader.getInteger(node, "PRO_idx"), reader.getString(node, "PRO_url"));
                word.pronunciations.Add(pronunciation);
            }
        }
        // The WEN and WKO string lists are read independently from the same wrongAnswers element,
        // so either one may be missing without affecting the other.
        XmlNode wrongAnswers = reader.getSubNode(nodeWord, "wrongAnswers");
        if (wrongAnswers != null)
        {
            List<string> WENs = reader.getStringList(wrongAnswers, "WEN");
            if (WENs != null)
            {
                word.wrongAnswers.WENs.AddRange(WENs);
            }
            List<string> WKOs = reader.getStringList(wrongAnswers, "WKO");
            if (WKOs != null)
            {
                word.wrongAnswers.WKOs.AddRange(WKOs);
            }
        }
    }

    /// <summary>
    /// Reads the same fields as the XmlNode overload, through ComplexXMLReader elements, except
    /// that precheck_selected is not read here and keeps the BasicWord default.
    /// </summary>
    private void makeBasis(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        word.isReview = reader.getAttributeBoolean(nodeWord, "isReview");
        word.studyType = reader.getAttributeInteger(nodeWord, "studyType");
        /**
         * 필수 : spelling(Boolean)="true" (Spelling타입)
         * 필수 아님 : spelling(Boolean)="false" (일반 단어)
         */
        word.spelling = reader.getAttributeBoolean(nodeWord, "spelling");
        ComplexXMLReader.Element nodeEntryinfos = reader.getSubNode(nodeWord, "entryInfos");
        if (nodeEntryinfos != null)
        {
            word.entryInfos.ENT_idx = reader.getInteger(nodeEntryinfos, "ENT_idx");
            word.entryInfos.ENT_text = reader.getString(nodeEntryinfos, "ENT_text");
            word.entryInfos.ENT_meaning = reader.getString(nodeEntryinfos, "ENT_meaning");
            word.entryInfos.ENT_description = reader.getString(nodeEntryinfos, "ENT_description");
            word.entryInfos.ENT_shortMeaning = reader.getString(nodeEntryinfos, "ENT_shortMeaning");
        }
        List<ComplexXMLReader.Element> nodePronunciations = reader.getSubNodeList(nodeWord, "pronunciations", "pronunciation");
        if (nodePronunciations != null)
        {
            for (int i = 0; i < nodePronunciations.Count; i++)
            {
                ComplexXMLReader.Element node = nodePronunciations[i];
                Pronunciation pronunciation = new Pronunciation(reader.getInteger(node, "PRO_idx"), reader.getString(node, "PRO_url"));
                word.pronunciations.Add(pronunciation);
            }
        }
        ComplexXMLReader.Element wrongAnswers = reader.getSubNode(nodeWord, "wrongAnswers");
        if (wrongAnswers != null)
        {
            List<string> WENs = reader.getStringList(wrongAnswers, "WEN");
            if (WENs != null)
            {
                word.wrongAnswers.WENs.AddRange(WENs);
            }
            List<string> WKOs = reader.getStringList(wrongAnswers, "WKO");
            if (WKOs != null)
            {
                word.wrongAnswers.WKOs.AddRange(WKOs);
            }
        }
    }

    /// <summary>
    /// Builds one Image per images/image child from IMG_idx, IMG_seq and IMG_url, appended in
    /// document order. IMG_seq is stored as read and is not used to reorder the list.
    /// </summary>
    private void makeImage(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        XmlNodeList nodeImages = reader.getSubNodeList(nodeWord, "images", "image");
        if (nodeImages != null)
        {
            for (int i = 0; i < nodeImages.Count; i++)
            {
                XmlNode node = nodeImages[i];
                Image image = new Image(reader.getInteger(node, "IMG_idx"), reader.getInteger(node, "IMG_seq"), reader.getString(node, "IMG_url"));
                word.images.Add(image);
            }
        }
    }

    /// <summary>
    /// ComplexXMLReader twin of makeImage, using the same element names and the same document
    /// ordering.
    /// </summary>
    private void makeImage(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        List<ComplexXMLReader.Element> nodeImages = reader.getSubNodeList(nodeWord, "images", "image");
        if (nodeImages != null)
        {
            for (int i = 0; i < nodeImages.Count; i++)
            {
                ComplexXMLReader.Element node = nodeImages[i];
                Image image = new Image(reader.getInteger(node, "IMG_idx"), reader.getInteger(node, "IMG_seq"), reader.getString(node, "IMG_url"));
                word.images.Add(image);
            }
        }
    }

    /// <summary>
    /// Each situatedLearning child becomes a SituatedLearning built from SIT_idx, SIT_url and
    /// IMG_url, appended to the word in document order.
    /// </summary>
    private void makeSit(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        XmlNodeList nodeSituatedLearnings = reader.getSubNodeList(nodeWord, "situatedLearnings", "situatedLearning");
        if (nodeSituatedLearnings != null)
        {
            for (int i = 0; i < nodeSituatedLearnings.Count; i++)
            {
                XmlNode node = nodeSituatedLearnings[i];
                SituatedLearning situatedLearning = new SituatedLearning(reader.getInteger(node, "SIT_idx"), reader.getString(node, "SIT_url"), reader.getString(node, "IMG_url"));
                word.situatedLearnings.Add(situatedLearning);
            }
        }
    }

    /// <summary>
    /// ComplexXMLReader twin of makeSit, with the same element names.
    /// </summary>
    private void makeSit(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        List<ComplexXMLReader.Element> nodeSituatedLearnings = reader.getSubNodeList(nodeWord, "situatedLearnings", "situatedLearning");
        if (nodeSituatedLearnings != null)
        {
            for (int i = 0; i < nodeSituatedLearnings.Count; i++)
            {
                ComplexXMLReader.Element node = nodeSituatedLearnings[i];
                SituatedLearning situatedLearning = new SituatedLearning(reader.getInteger(node, "SIT_idx"), reader.getString(node, "SIT_url"), reader.getString(node, "IMG_url"));
                word.situatedLearnings.Add(situatedLearning);
            }
        }
    }

    /// <summary>
    /// Reads the sentences/sentence children. The optional SNT_sounds and SNT_IMGs containers each
    /// add one entry per child. makeWhoami and makeCollocation repeat this same per-sentence
    /// layout.
    /// </summary>
    private void makeSnt(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        XmlNodeList nodeSentences = reader.getSubNodeList(nodeWord, "sentences", "sentence");
        if (nodeSentences != null)
        {
            for (int i = 0; i < nodeSentences.Count; i++)
            {
                XmlNode node = nodeSentences[i];
                Sentence sentence = new Sentence();
                // SNT_type is an attribute on the sentence element rather than a child element,
                // which is why it is read with getAttributeInteger while the other fields use
                // getInteger and getString.
                sentence.SNT_type = reader.getAttributeInteger(node, "SNT_type");
                sentence.SNT_idx = reader.getInteger(node, "SNT_idx");
                sentence.SNT_text = reader.getString(node, "SNT_text");
                sentence.SNT_meaning = reader.getString(node, "SNT_meaning");
                // A sentence can carry several sounds and images. A missing container leaves the
                // matching list as the new Sentence created it.
                var SNT_sounds = reader.getSubNodeList(node, "SNT_sounds", "SNT_sound");
                if (SNT_sounds != null)
                {
                    for (int ii = 0; ii < SNT_sounds.Count; ii++)
                    {
                        XmlNode nodeSNT_sound = SNT_sounds[ii];
                        sentence.SNT_sounds.Add(new SNT_sound(reader.getInteger(nodeSNT_sound, "SNT_sound_idx"),
                                                              reader.getString(nodeSNT_sound, "SNT_sound_url")));
                    }
                }
                var SNT_IMGs = reader.getSubNodeList(node, "SNT_IMGs", "SNT_IMG");
                if (SNT_IMGs != null)
                {
                    for (int ii = 0; ii < SNT_IMGs.Count; ii++)
                    {
                        XmlNode nodeSNT_IMG = SNT_IMGs[ii];
                        sentence.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSNT_IMG, "SNT_IMG_idx"),
                                                              reader.getString(nodeSNT_IMG, "SNT_IMG_url")));
                    }
                }
                word.sentences.Add(sentence);
            }
        }
    }

    /// <summary>
    /// ComplexXMLReader twin of makeSnt, reading the same attribute, child elements and sound and
    /// image containers.
    /// </summary>
    private void makeSnt(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        List<ComplexXMLReader.Element> nodeSentences = reader.getSubNodeList(nodeWord, "sentences", "sentence");
        if (nodeSentences != null)
        {
            for (int i = 0; i < nodeSentences.Count; i++)
            {
                ComplexXMLReader.Element node = nodeSentences[i];
                Sentence sentence = new Sentence();
                sentence.SNT_type = reader.getAttributeInteger(node, "SNT_type");
                sentence.SNT_idx = reader.getInteger(node, "SNT_idx");
                sentence.SNT_text = reader.getString(node, "SNT_text");
                sentence.SNT_meaning = reader.getString(node, "SNT_meaning");
                var SNT_sounds = reader.getSubNodeList(node, "SNT_sounds", "SNT_sound");
                if (SNT_sounds != null)
                {
                    for (int ii = 0; ii < SNT_sounds.Count; ii++)
                    {
                        ComplexXMLReader.Element nodeSNT_sound = SNT_sounds[ii];
                        sentence.SNT_sounds.Add(new SNT_sound(reader.getInteger(nodeSNT_sound, "SNT_sound_idx"),
                                                              reader.getString(nodeSNT_sound, "SNT_sound_url")));
                    }
                }
                var SNT_IMGs = reader.getSubNodeList(node, "SNT_IMGs", "SNT_IMG");
                if (SNT_IMGs != null)
                {
                    for (int ii = 0; ii < SNT_IMGs.Count; ii++)
                    {
                        ComplexXMLReader.Element nodeSNT_IMG = SNT_IMGs[ii];
                        sentence.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSNT_IMG, "SNT_IMG_idx"),
                                                              reader.getString(nodeSNT_IMG, "SNT_IMG_url")));
                    }
                }
                word.sentences.Add(sentence);
            }
        }
    }

    /// <summary>
    /// Builds an Etymology only when an etymology element exists; otherwise word.etymology is left
    /// untouched. Each ETY_part can hold four optional pieces: ETY_infos, one ETY_chinese with its
    /// narration, an ETY_multi, and a list of ETY_sibling entries. ETY_summary is read from the
    /// etymology element itself.
    /// </summary>
    private void makeEtymology(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        XmlNode nodeEtymology = reader.getSubNode(nodeWord, "etymology");
        if (nodeEtymology != null)
        {
            Etymology etymology = new Etymology();
            XmlNodeList nodeETY_parts = reader.getSubNodeList(nodeWord, "ETY_parts", "ETY_part");
            if (nodeETY_parts != null)
            {
                for (int i = 0; i < nodeETY_parts.Count; i++)
                {
                    XmlNode nodeETY_part = nodeETY_parts[i];
                    ETY_part etyPart = new ETY_part();
                    XmlNode nodeETY_infos = reader.getSubNode(nodeETY_part, "ETY_infos");
                    if (nodeETY_infos != null)
                    {
                        etyPart.ety_infos = new ETY_infos(reader.getString(nodeETY_infos, "ETY_text"),
                                                          reader.getString(nodeETY_infos, "ETY_meaning"),
                                                          reader.getString(nodeETY_infos, "ETY_narration_url"),
                                                          reader.getInteger(nodeETY_infos, "ETY_narration_duration"));
                    }
                    XmlNode nodeETY_chineses = reader.getSubNode(nodeETY_part, "ETY_chineses");
                    if (nodeETY_chineses != null)
                    {
                        // Only the ETY_chinese element that getSubNode returns is read. The
                        // narration fields on ETY_chineses are kept only when that element exists,
                        // so an ETY_chineses without an ETY_chinese child leaves ety_chineses
                        // unset.
                        XmlNode ety_chinese = reader.getSubNode(nodeETY_chineses, "ETY_chinese");
                        if (ety_chinese != null)
                        {
                            ETY_chinese etyChinese = new ETY_chinese(reader.getInteger(ety_chinese, "ETY_chinese_idx"),
                                                                      reader.getString(ety_chinese, "ETY_chinese_text"),
                                                                      reader.getString(ety_chinese, "ETY_chinese_meaning"));
                            etyPart.ety_chineses = new ETY_chineses(etyChinese,
                                                                    reader.getString(nodeETY_chineses, "ETY_chinese_narration"),
                                                                    reader.getString(nodeETY_chineses, "ETY_chinese_narration_url"),
                                                                    reader.getInteger(nodeETY_chineses, "ETY_chinese_narration_duration"));
                        }
                    }
                    XmlNode nodeETY_multi = reader.getSubNode(nodeETY_part, "ETY_multi");
                    if (nodeETY_multi != null)
                    {
                        // type is an attribute of ETY_multi. ETY_img_bgm_duration is read as a
                        // string, unlike the narration durations, which go through getInteger.
                        etyPart.ety_multi = new ETY_multi(reader.getAttributeString(nodeETY_multi, "type"),
                                                          reader.getString(nodeETY_multi, "ETY_img_url"),
                                                          reader.getString(nodeETY_multi, "ETY_img_bgm_duration"));
                    }
                    // Siblings are appended to the part's ety_siblings list, one per ETY_sibling
                    // child, in document order.
                    XmlNodeList nodeETY_siblinges = reader.getSubNodeList(nodeETY_part, "ETY_siblinges", "ETY_sibling");
                    if (nodeETY_siblinges != null)
                    {
                        for (int ii = 0; ii < nodeETY_siblinges.Count; ii++)
                        {
                            XmlNode nodeETY_sibling = nodeETY_siblinges[ii];
                            etyPart.ety_siblings.Add(new ETY_sibling(reader.getInteger(nodeETY_sibling, "ETY_sibling_idx"), reader.getString(nodeETY_sibling, "ETY_sibling_text"),
                                                                        reader.getString(nodeETY_sibling, "ETY_sibling_meaning"), reader.getString(nodeETY_sibling, "ETY_sibling_sound_url")));
                        }
                    }
                    // Each part is added even when none of its sub-elements were found, so the
                    // number of parts equals the number of ETY_part nodes returned.
                    etymology.ety_parts.Add(etyPart);
                }
            }
            XmlNode nodeETY_summary = reader.getSubNode(nodeEtymology, "ETY_summary");
            if (nodeETY_summary != null)
            {
                etymology.ety_summary = new ETY_summary(reader.getString(nodeETY_summary, "ETY_summary_meaning"),
                                                        reader.getString(nodeETY_summary, "ETY_summary_narration_url"));
            }
            // Assigned only after all parts and the summary have been read, so a builder failure
            // part-way never leaves a half-filled etymology on the word.
            word.etymology = etymology;
        }
    }

    /// <summary>
    /// ComplexXMLReader twin of makeEtymology, with the same per-part pieces and summary handling.
    /// </summary>
    private void makeEtymology(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        ComplexXMLReader.Element nodeEtymology = reader.getSubNode(nodeWord, "etymology");
        if (nodeEtymology != null)
        {
            Etymology etymology = new Etymology();
            List<ComplexXMLReader.Element> nodeETY_parts = reader.getSubNodeList(nodeEtymology, "ETY_parts", "ETY_part");
            if (nodeETY_parts != null)
            {
                for (int i = 0; i < nodeETY_parts.Count; i++)
                {
                    ComplexXMLReader.Element nodeETY_part = nodeETY_parts[i];
                    ETY_part etyPart = new ETY_part();
                    ComplexXMLReader.Element nodeETY_infos = reader.getSubNode(nodeETY_part, "ETY_infos");
                    if (nodeETY_infos != null)
                    {
                        etyPart.ety_infos = new ETY_infos(reader.getString(nodeETY_infos, "ETY_text"),
                                                          reader.getString(nodeETY_infos, "ETY_meaning"),
                                                          reader.getString(nodeETY_infos, "ETY_narration_url"),
                                                          reader.getInteger(nodeETY_infos, "ETY_narration_duration"));
                    }
                    ComplexXMLReader.Element nodeETY_chineses = reader.getSubNode(nodeETY_part, "ETY_chineses");
                    if (nodeETY_chineses != null)
                    {
                        ComplexXMLReader.Element ety_chinese = reader.getSubNode(nodeETY_chineses, "ETY_chinese");
                        if (ety_chinese != null)
                        {
                            ETY_chinese etyChinese = new ETY_chinese(reader.getInteger(ety_chinese, "ETY_chinese_idx"),
                                                                      reader.getString(ety_chinese, "ETY_chinese_text"),
                                                                      reader.getString(ety_chinese, "ETY_chinese_meaning"));
                            etyPart.ety_chineses = new ETY_chineses(etyChinese,
                                                                    reader.getString(nodeETY_chineses, "ETY_chinese_narration"),
                                                                    reader.getString(nodeETY_chineses, "ETY_chinese_narration_url"),
                                                                    reader.getInteger(nodeETY_chineses, "ETY_chinese_narration_duration"));
                        }
                    }
                    ComplexXMLReader.Element nodeETY_multi = reader.getSubNode(nodeETY_part, "ETY_multi");
                    if (nodeETY_multi != null)
                    {
                        etyPart.ety_multi = new ETY_multi(reader.getAttributeString(nodeETY_multi, "type"),
                                                          reader.getString(nodeETY_multi, "ETY_img_url"),
                                                          reader.getString(nodeETY_multi, "ETY_img_bgm_duration"));
                    }
                    List<ComplexXMLReader.Element> nodeETY_siblinges = reader.getSubNodeList(nodeETY_part, "ETY_siblinges", "ETY_sibling");
                    if (nodeETY_siblinges != null)
                    {
                        for (int ii = 0; ii < nodeETY_siblinges.Count; ii++)
                        {
                            ComplexXMLReader.Element nodeETY_sibling = nodeETY_siblinges[ii];
                            etyPart.ety_siblings.Add(new ETY_sibling(reader.getInteger(nodeETY_sibling, "ETY_sibling_idx"), reader.getString(nodeETY_sibling, "ETY_sibling_text"),
                                                                        reader.getString(nodeETY_sibling, "ETY_sibling_meaning"), reader.getString(nodeETY_sibling, "ETY_sibling_sound_url")));
                        }
                    }
                    etymology.ety_parts.Add(etyPart);
                }
            }
            ComplexXMLReader.Element nodeETY_summary = reader.getSubNode(nodeEtymology, "ETY_summary");
            if (nodeETY_summary != null)
            {
                etymology.ety_summary = new ETY_summary(reader.getString(nodeETY_summary, "ETY_summary_meaning"),
                                                        reader.getString(nodeETY_summary, "ETY_summary_narration_url"));
            }
            word.etymology = etymology;
        }
    }

    /// <summary>
    /// Always replaces word.eng2eng with a new Eng2eng, so a word of this type has a non-null
    /// eng2eng even without an eng2engStudy element. When the element is present, it reads the
    /// definition, synonyms, image fields, sound list and one example sentence.
    /// </summary>
    private void makeEng2eng(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        XmlNode nodeEng2eng = reader.getSubNode(nodeWord, "eng2engStudy");
        word.eng2eng = new Eng2eng();

        if (nodeEng2eng != null)
        {
            word.eng2eng.definition = reader.getString(nodeEng2eng, "definition");
            word.eng2eng.synonyms = reader.getString(nodeEng2eng, "synonyms");
            // The image is filled in place on the object held by the new Eng2eng rather than being
            // assigned a new Image.
            word.eng2eng.image.IMG_idx = reader.getInteger(nodeEng2eng, "IMG_idx");
            word.eng2eng.image.IMG_url = reader.getString(nodeEng2eng, "IMG_url");

            var listSntSound = reader.getSubNodeList(nodeEng2eng, "sounds", "SNT_sound");
            // The null test sits in the loop condition, so a missing sounds container means zero
            // iterations. Each stored sound is the Value of the SNT_sound element's first child,
            // which is the element's text when it holds plain text, rather than an index and URL
            // pair.
            for(int i = 0; listSntSound != null && i < listSntSound.Count; i++)
            {
                word.eng2eng.sounds.Add(listSntSound.Item(i).FirstChild.Value);
            }

            var nodeSentence = reader.getSubNode(nodeEng2eng, "sentence");
            Sentence theSnt = new Sentence();
            // Exactly one SNT_IMG is added, built from SNT_IMG_idx and SNT_IMG_url taken directly
            // from the sentence element, whether or not those elements exist.
            theSnt.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSentence, "SNT_IMG_idx"), reader.getString(nodeSentence, "SNT_IMG_url")));

            theSnt.SNT_text = reader.getString(nodeSentence, "SNT_text");
            theSnt.SNT_meaning = reader.getString(nodeSentence, "SNT_meaning");

            var snt = reader.getSubNode(nodeSentence, "SNT_sound");
            if (snt != null)
            {
                // The single sentence sound has no index; its URL is the text held by the
                // SNT_sound element.
                theSnt.SNT_sounds.Add(new SNT_sound(null, snt.FirstChild.Value));
            }
            word.eng2eng.sentence = theSnt;
        }
    }

    /// <summary>
    /// ComplexXMLReader twin of makeEng2eng. It takes sound strings from each element's Value
    /// instead of from a first child node.
    /// </summary>
    private void makeEng2eng(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        ComplexXMLReader.Element nodeEng2eng = reader.getSubNode(nodeWord, "eng2engStudy");
        word.eng2eng = new Eng2eng();

        if (nodeEng2eng != null)
        {
            word.eng2eng.definition = reader.getString(nodeEng2eng, "definition");
            word.eng2eng.synonyms = reader.getString(nodeEng2eng, "synonyms");
            word.eng2eng.image.IMG_idx = reader.getInteger(nodeEng2eng, "IMG_idx");
            word.eng2eng.image.IMG_url = reader.getString(nodeEng2eng, "IMG_url");

            var listSntSound = reader.getSubNodeList(nodeEng2eng, "sounds", "SNT_sound");
            if (listSntSound != null)
            {
                for (int i = 0; i < listSntSound.Count; i++)
                {
                    word.eng2eng.sounds.Add(listSntSound[i].Value);
                }
            }
                

            var nodeSentence = reader.getSubNode(nodeEng2eng, "sentence");
            Sentence theSnt = new Sentence();
            theSnt.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSentence, "SNT_IMG_idx"), reader.getString(nodeSentence, "SNT_IMG_url")));

            theSnt.SNT_text = reader.getString(nodeSentence, "SNT_text");
            theSnt.SNT_meaning = reader.getString(nodeSentence, "SNT_meaning");

            var snt = reader.getSubNode(nodeSentence, "SNT_sound");
            if (snt != null)
            {
                theSnt.SNT_sounds.Add(new SNT_sound(null, snt.Value));
            }
            word.eng2eng.sentence = theSnt;
        }
    }

    /// <summary>
    /// Creates a Whoami only when the element exists; otherwise word.whoami keeps whatever
    /// BasicWord starts with. Its sentences follow the makeSnt layout and its images the makeImage
    /// layout, but both are stored on the Whoami object rather than on the word.
    /// </summary>
    private void makeWhoami(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        XmlNode nodeWhoami = reader.getSubNode(nodeWord, "whoami");

        if (nodeWhoami != null)
        {
            word.whoami = new Whoami();
            /* for sentences */
            XmlNodeList nodeSentences = reader.getSubNodeList(nodeWhoami, "sentences", "sentence");
            if (nodeSentences != null)
            {
                for (int i = 0; i < nodeSentences.Count; i++)
                {
                    XmlNode node = nodeSentences[i];
                    Sentence sentence = new Sentence();
                    sentence.SNT_type = reader.getAttributeInteger(node, "SNT_type");
                    sentence.SNT_idx = reader.getInteger(node, "SNT_idx");
                    sentence.SNT_text = reader.getString(node, "SNT_text");
                    sentence.SNT_meaning = reader.getString(node, "SNT_meaning");
                    var SNT_sounds = reader.getSubNodeList(node, "SNT_sounds", "SNT_sound");
                    if (SNT_sounds != null)
                    {
                        for (int ii = 0; ii < SNT_sounds.Count; ii++)
                        {
                            XmlNode nodeSNT_sound = SNT_sounds[ii];
                            sentence.SNT_sounds.Add(new SNT_sound(reader.getInteger(nodeSNT_sound, "SNT_sound_idx"),
                                                                  reader.getString(nodeSNT_sound, "SNT_sound_url")));
                        }
                    }
                    var SNT_IMGs = reader.getSubNodeList(node, "SNT_IMGs", "SNT_IMG");
                    if (SNT_IMGs != null)
                    {
                        for (int ii = 0; ii < SNT_IMGs.Count; ii++)
                        {
                            XmlNode nodeSNT_IMG = SNT_IMGs[ii];
                            sentence.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSNT_IMG, "SNT_IMG_idx"),
                                                                  reader.getString(nodeSNT_IMG, "SNT_IMG_url")));
                        }
                    }
                    word.whoami.sentences.Add(sentence);
                }
            }

            /* for images */
            XmlNodeList nodeImages = reader.getSubNodeList(nodeWhoami, "images", "image");
            if (nodeImages != null)
            {
                for (int i = 0; i < nodeImages.Count; i++)
                {
                    XmlNode node = nodeImages[i];
                    Image image = new Image(reader.getInteger(node, "IMG_idx"), reader.getInteger(node, "IMG_seq"), reader.getString(node, "IMG_url"));
                    word.whoami.getImages().Add(image);
                }
            }
        }
    }

    /// <summary>
    /// ComplexXMLReader twin of makeWhoami, storing sentences and images on the new Whoami in the
    /// same way.
    /// </summary>
    private void makeWhoami(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        ComplexXMLReader.Element nodeWhoami = reader.getSubNode(nodeWord, "whoami");
        if (nodeWhoami != null)
        {
            word.whoami = new Whoami();
            /* for sentences */
            List<ComplexXMLReader.Element> nodeSentences = reader.getSubNodeList(nodeWhoami, "sentences", "sentence");
            if (nodeSentences != null)
            {
                for (int i = 0; i < nodeSentences.Count; i++)
                {
                    ComplexXMLReader.Element node = nodeSentences[i];
                    Sentence sentence = new Sentence();
                    sentence.SNT_type = reader.getAttributeInteger(node, "SNT_type");
                    sentence.SNT_idx = reader.getInteger(node, "SNT_idx");
                    sentence.SNT_text = reader.getString(node, "SNT_text");
                    sentence.SNT_meaning = reader.getString(node, "SNT_meaning");
                    var SNT_sounds = reader.getSubNodeList(node, "SNT_sounds", "SNT_sound");
                    if (SNT_sounds != null)
                    {
                        for (int ii = 0; ii < SNT_sounds.Count; ii++)
                        {
                            ComplexXMLReader.Element nodeSNT_sound = SNT_sounds[ii];
                            sentence.SNT_sounds.Add(new SNT_sound(reader.getInteger(nodeSNT_sound, "SNT_sound_idx"),
                                                                  reader.getString(nodeSNT_sound, "SNT_sound_url")));
                        }
                    }
                    var SNT_IMGs = reader.getSubNodeList(node, "SNT_IMGs", "SNT_IMG");
                    if (SNT_IMGs != null)
                    {
                        for (int ii = 0; ii < SNT_IMGs.Count; ii++)
                        {
                            ComplexXMLReader.Element nodeSNT_IMG = SNT_IMGs[ii];
                            sentence.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSNT_IMG, "SNT_IMG_idx"),
                                                                  reader.getString(nodeSNT_IMG, "SNT_IMG_url")));
                        }
                    }
                    word.whoami.sentences.Add(sentence);
                }
            }

            /* for images */
            List<ComplexXMLReader.Element> nodeImages = reader.getSubNodeList(nodeWhoami, "images", "image");
            if (nodeImages != null)
            {
                for (int i = 0; i < nodeImages.Count; i++)
                {
                    ComplexXMLReader.Element node = nodeImages[i];
                    Image image = new Image(reader.getInteger(node, "IMG_idx"), reader.getInteger(node, "IMG_seq"), reader.getString(node, "IMG_url"));
                    word.whoami.getImages().Add(image);
                }
            }
        }
    }

    /// <summary>
    /// Reads the collocations/collocation children into Collocation objects with the same fields as
    /// a sentence: the SNT_type attribute, SNT_idx, SNT_text, SNT_meaning, and optional sound and
    /// image lists. Runs for every word type, and each collocation is appended in document order.
    /// </summary>
    private void makeCollocation(SimpleXMLReader reader, BasicWord word, XmlNode nodeWord)
    {
        XmlNodeList nodeCollocation = reader.getSubNodeList(nodeWord, "collocations", "collocation");
        if (nodeCollocation != null)
        {
            for (int i = 0; i < nodeCollocation.Count; i++)
            {
                XmlNode node = nodeCollocation[i];
                Collocation collocation = new Collocation();
                collocation.SNT_type = reader.getAttributeInteger(node, "SNT_type");
                collocation.SNT_idx = reader.getInteger(node, "SNT_idx");
                collocation.SNT_text = reader.getString(node, "SNT_text");
                collocation.SNT_meaning = reader.getString(node, "SNT_meaning");
                var SNT_sounds = reader.getSubNodeList(node, "SNT_sounds", "SNT_sound");
                if (SNT_sounds != null)
                {
                    for (int ii = 0; ii < SNT_sounds.Count; ii++)
                    {
                        XmlNode nodeSNT_sound = SNT_sounds[ii];
                        collocation.SNT_sounds.Add(new SNT_sound(reader.getInteger(nodeSNT_sound, "SNT_sound_idx"),
                                                              reader.getString(nodeSNT_sound, "SNT_sound_url")));
                    }
                }
                var SNT_IMGs = reader.getSubNodeList(node, "SNT_IMGs", "SNT_IMG");
                if (SNT_IMGs != null)
                {
                    for (int ii = 0; ii < SNT_IMGs.Count; ii++)
                    {
                        XmlNode nodeSNT_IMG = SNT_IMGs[ii];
                        collocation.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSNT_IMG, "SNT_IMG_idx"),
                                                              reader.getString(nodeSNT_IMG, "SNT_IMG_url")));
                    }
                }

                word.collocations.Add(collocation);
            }
        }
    }

    /// <summary>
    /// ComplexXMLReader twin of makeCollocation, with identical fields and ordering.
    /// </summary>
    private void makeCollocation(ComplexXMLReader reader, BasicWord word, ComplexXMLReader.Element nodeWord)
    {
        List<ComplexXMLReader.Element> nodeCollocation = reader.getSubNodeList(nodeWord, "collocations", "collocation");
        if (nodeCollocation != null)
        {
            for (int i = 0; i < nodeCollocation.Count; i++)
            {
                ComplexXMLReader.Element node = nodeCollocation[i];
                Collocation collocation = new Collocation();
                collocation.SNT_type = reader.getAttributeInteger(node, "SNT_type");
                collocation.SNT_idx = reader.getInteger(node, "SNT_idx");
                collocation.SNT_text = reader.getString(node, "SNT_text");
                collocation.SNT_meaning = reader.getString(node, "SNT_meaning");
                var SNT_sounds = reader.getSubNodeList(node, "SNT_sounds", "SNT_sound");
                if (SNT_sounds != null)
                {
                    for (int ii = 0; ii < SNT_sounds.Count; ii++)
                    {
                        ComplexXMLReader.Element nodeSNT_sound = SNT_sounds[ii];
                        collocation.SNT_sounds.Add(new SNT_sound(reader.getInteger(nodeSNT_sound, "SNT_sound_idx"),
                                                              reader.getString(nodeSNT_sound, "SNT_sound_url")));
                    }
                }
                var SNT_IMGs = reader.getSubNodeList(node, "SNT_IMGs", "SNT_IMG");
                if (SNT_IMGs != null)
                {
                    for (int ii = 0; ii < SNT_IMGs.Count; ii++)
                    {
                        ComplexXMLReader.Element nodeSNT_IMG = SNT_IMGs[ii];
                        collocation.SNT_IMGs.Add(new SNT_IMG(reader.getInteger(nodeSNT_IMG, "SNT_IMG_idx"),
                                                              reader.getString(nodeSNT_IMG, "SNT_IMG_url")));
                    }
                }

                word.collocations.Add(collocation);
            }
        }
    }

    /// <summary>
    /// Delegates to the copy constructor, so the result has its own word list but shares every
    /// other object with this instance.
    /// </summary>
    public BasicXml clone()
    {
        return new BasicXml(this);
    }

    /// <summary>
    /// Static factory that behaves exactly like the string constructor.
    /// </summary>
    public static BasicXml load(string xml)
    {
        return new BasicXml(xml);
    }

    /// <summary>
    /// Joins code and message with one space. A null part concatenates as an empty string, so code
    /// "0" with no message gives "0 ", and a message with no code gets a leading space.
    /// </summary>
    public string getErrorInfo()
    {
        if (serviceError == null)
        {
            return "No Error Message.";
        }

        return serviceError.code + " " + serviceError.message;
    }

    public string toString()
    {
        return (new StringBuilder()).ToString();
    }

    /// <summary>
    /// Concatenates each kept word's own resource list in word order, keeping duplicates across
    /// words. Unlike getResourcesFromContents, this works from the parsed model, so it reflects
    /// removeWord.
    /// </summary>
    public List<string> getResources()
    {
        List<string> resources = new List<string>();
        foreach (BasicWord word in this.words)
        {
            resources.AddRange(word.getResources());
        }
        return resources;
    }
    /**
     * @return List<String> a contents's list into the current Basic-XML.
    */
    public List<string> getResourcesFromContents()
    {
        // Scans the raw xml text rather than the parsed tree. It collects every path that starts
        // at a /CONTENTS or /contents marker after the first literal "<Basic>" tag and runs up to
        // the next '<'. A Basic tag carrying attributes is not matched, and the list is then
        // empty. Example: "<Basic><u>/CONTENTS/a/b.mp3</u>" yields "/CONTENTS/a/b.mp3".
        List<string> resources = new List<string>();
        int start = 0; // xml String의 위치
        int pos = 0; // 단어를 구분하기 위한 pos 변수
        pos = xml.IndexOf("<Basic>", start);
        if (pos >= 0) {
            start = pos + "<Basic>".Length;
            while (true)
            {
                // The uppercase marker is searched first; the lowercase one is searched only when
                // no uppercase marker remains after start.
                pos = xml.IndexOf("/CONTENTS", start);
                if (pos < 0)
                {
                    pos = xml.IndexOf("/contents", start);
                }
                if (pos < 0)
                {
                    break;
                }
                // A path ends at the next '<', normally its closing tag. A marker with no '<'
                // after it ends the scan without being added.
                var endPos = xml.IndexOf("<", pos);
                if (endPos < 0)
                {
                    break;
                }
                var resource = xml.Substring(pos, endPos - pos);
                resources.Add(resource);
                // Resuming one character past that '<' moves the search beyond the current path,
                // so the same match is not found again and the loop can end.
                start = endPos + 1;
            }
        }
        return resources;
    }

    /// <summary>
    /// Maps each path from getResourcesFromContents to its original form. Paths under image_resized
    /// are rewritten to /CONTENTS/image/, every other path is passed through unchanged, and the
    /// order is kept.
    /// </summary>
    public List<string> getResourcesFromContents2org()
    {
        var oResources = getResourcesFromContents();
        List<string> resources = new List<string>();
        foreach (var o in oResources)
        {
            if (o.StartsWith ("/CONTENTS/image_resized/") || o.StartsWith ("/contents/image_resized/"))
            {
                // The name is taken between the last '/' and the first '_' after it. A resized
                // path whose file name has no '_' is dropped rather than copied.
                var last1 = o.LastIndexOf("/");
                if (last1 >= 0)
                {
                    var last2 = o.IndexOf("_", last1);
                    if (last2 >= 0)
                    {
                        var img_seq = o.Substring(last1 + 1, last2 - last1 - 1);
                        // Names longer than six characters get a folder made of their first six
                        // characters plus "x". Example: /CONTENTS/image_resized/1234567_200.jpg
                        // gives img_seq 1234567, prefix 123456x, and
                        // /CONTENTS/image/123456x/1234567.jpg. By contrast,
                        // /contents/image_resized/12345_200.png gives /CONTENTS/image/12345.png.
                        var img_prefix = img_seq.Length > 6 ? img_seq.Substring(0, 6) + "x" : null;
                        // The extension is everything from the last '.', and the output always
                        // starts with uppercase /CONTENTS, even when the input was lowercase.
                        resources.Add("/CONTENTS/image/" + (img_prefix != null ? img_prefix + "/" : "") + img_seq + o.Substring (o.LastIndexOf ("."))) ;
                    }
                }
            }
            else
            {
                resources.Add(o);
            }
        }
        return resources;
    }

    /// <summary>
    /// Removes only the first word whose entry index equals entryidx, returning true if one was
    /// found. Returning immediately after Remove is needed because continuing a foreach over a
    /// List&lt;T&gt; after changing it throws InvalidOperationException. The xml string is left
    /// unchanged.
    /// </summary>
    public bool removeWord(int entryidx)
    {
        foreach (var word in this.words)
        {
            if (word.entryInfos != null && word.entryInfos.ENT_idx != null && word.entryInfos.ENT_idx.Equals(entryidx))
            {
                this.words.Remove(word);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same match rule as removeWord but removes nothing. Words with no entry info or a
    /// null index never match.
    /// </summary>
    public bool hasEntry(int entryidx)
    {
        foreach (var word in this.words)
        {
            if (word.entryInfos != null && word.entryInfos.ENT_idx != null && word.entryInfos.ENT_idx.Equals(entryidx))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches on entry text using Equals, so the text must be identical to the stored ENT_text.
    /// Words with no entry info or null text are skipped.
    /// </summary>
    public bool hasEntry(string entry)
    {
        foreach (var word in this.words)
        {
            if (word.entryInfos != null && word.entryInfos.ENT_text != null && word.entryInfos.ENT_text.Equals(entry))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first word whose entry text equals word and whose entry index equals wordidx;
    /// both must match. Words whose index is null are skipped. Returns null when nothing matches or
    /// when the list is null.
    /// </summary>
    public BasicWord findBasicWord(string word, int wordidx)
    {
        if (this.words == null)
            return null;
        foreach(var w in this.words)
        {
            if( w.getEntry() != null && w.getEntry().Equals(word))
            {
                if (w.getEntryidx() != null)
                {
                    if (w.getEntryidx().Equals(wordidx))
                    {
                        return w;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Collects the entry info of each word in list order, skipping null words and words without
    /// entry info, so the result can be shorter than words.
    /// </summary>
    public List<EntryInfos> getEntryInfoList()
    {
        var list = new List<EntryInfos>();
        
        foreach(var w in this.words)
        {
            if(w != null && w.entryInfos != null)
            {
                list.Add(w.entryInfos);
            }
        }
        return list;
    }

    /// <summary>
    /// False for a null or empty list. Right after parsing, it is true once at least one word has
    /// survived de-duplication.
    /// </summary>
    public bool hasWords()
    {
        return this.words != null && this.words.Count > 0;
    }
}
