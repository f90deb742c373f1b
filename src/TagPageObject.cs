/*
 * Builds and manages the runtime objects for one page from that page's tag list. The constructor
 * keeps the page's config object and auto-pass page. loadTags then pairs a background sound with
 * an image, picks a layout from the page name, and turns each text, image and other tag into
 * objects in list. It also wires any record buttons into an AudioRecorder through a media-player
 * callback. sortAndReconfig reorders list by layer and rebuilds binds; pagingTo slides a group of
 * images, and onEffectStop then calls resetPaging to show or hide the arrows. Most mutators lock
 * lockObject, and the static etyTitle carries the title from an etymology first page to the pages
 * after it.
 */
using System;
using System.Collections.Generic;
using Libs;
using UnityEngine;

public class TagPageObject : JEffectListener
{
    /// <summary>
    /// Shared by every instance. It is written when an ETY_FIRST page lays out its first text, and
    /// read by later etymology pages in loadTags. No shown code clears it, so the last ETY_FIRST
    /// page loaded decides the title.
    /// </summary>
    private static Tag etyTitle;

    /// <summary>
    /// Chosen in loadTags from the exact page name; it selects the position, colour, size and box
    /// used for each text, and for ETY_LAST and ETY_IMAGE pages also the image offsets.
    /// </summary>
    private enum PAGE_TYPE
    {
        NORMAL,

        // basic
        TEXT_BG,

        // etymology
        ETY_FIRST, ETY_MEANING_0, ETY_CHINESE_0, ETY_IMAGE_0, ETY_SIMILAR_0, ETY_MEANING_1, ETY_CHINESE_1, ETY_IMAGE_1, ETY_SIMILAR_1, ETY_LAST
    }

    public const string TAG = "TagPageObj";
    /// <summary>
    /// Set in the constructor to the last TagConfigObject built from the page's TagConfig tags. It
    /// never goes into list, because loadTags skips TagConfig tags. release sets it to null.
    /// </summary>
    private TagConfigObject configObject;

    public TagPage page;
    private bool? next;
    /// <summary>
    /// Holds the last non-null value seen across the page's TagConfig tags; it stays null when no
    /// config gives one.
    /// </summary>
    private string autoPassPage;
    /// <summary>
    /// Taken once at construction and passed to every object this page creates, so all of them
    /// share one start time.
    /// </summary>
    private DateTime pageStartTime;
    /// <summary>
    /// Starts as the page name; add(TagPageObject) appends " &amp; name" for each auto-pile page
    /// merged in, e.g. "p1" then "p1 &amp; p2".
    /// </summary>
    private string title;

    /// <summary>
    /// Guards list in loadTags, the two processing helpers, sortAndReconfig, removeNotUsedTag, add,
    /// remove, release and clear. drawSprite, onStop and the lookups read list without taking it.
    /// </summary>
    private object lockObject = new object();
    /// <summary>
    /// Objects in creation order until sortAndReconfig reorders them by layer; drawSprite draws in
    /// this order. release sets it to null, which is why most methods check for null.
    /// </summary>
    private List<TagObject> list = new List<TagObject>();
    /// <summary>
    /// Assigned only inside the media-player callback in loadTags, and only when record buttons
    /// were found and a player arrived; otherwise it stays null.
    /// </summary>
    public AudioRecorder audioRecorder;

    public AudioRecorder getAudioRecorder()
    {
        return audioRecorder;
    }

    public String getName()
    {
        return page.getName();
    }

    public DateTime getPageStartTime()
    {
        return pageStartTime;
    }

    /// <summary>
    /// False when page is null; otherwise the page's own error flag.
    /// </summary>
    public bool isError()
    {
        return page != null && page.isError();
    }

    public bool isAutoPile()
    {
        return page != null && page.isAutoPile();
    }

    public List<TagObject> getList()
    {
        return list;
    }

    /// <summary>
    /// Lets drawSprite run onDrawFirst once, after the first draw, so the paging arrows match the
    /// starting positions.
    /// </summary>
    public bool isDrawFirst = true;

    /// <summary>
    /// Throws ArgumentException on a null page. Only TagConfig tags are turned into objects here;
    /// every other tag waits for loadTags. With several TagConfig tags, the last one wins.
    /// </summary>
    public TagPageObject(TagPage page, bool? next)
    {
        if (page == null)
        {
            throw new ArgumentException("page is null");
        }

        this.page = page;
        this.next = next;
        pageStartTime = DateTime.Now;
        title = this.page.getName();

        foreach (Tag tag in this.page.getList())
        {
            if (tag is TagConfig)
            {
                // makeInstance may give null or another TagObject type, so both checks are needed
                // before the cast.
                TagObject tagObject = TagObject.makeInstance(tag, page.getName(), pageStartTime);
                if (tagObject != null && tagObject is TagConfigObject)
                {
                    this.configObject = tagObject as TagConfigObject;

                    if (configObject.getAutoPassPage() != null)
                    {
                        autoPassPage = configObject.getAutoPassPage();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does the main build for the page and holds the lock throughout. processingTagText2 and
    /// processingTagImage take the same lock again, which C# lock allows on one thread. Each text
    /// and image object is appended in tag order, and the record buttons are picked up along the
    /// way.
    /// </summary>
    public void loadTags()
    {
        lock (lockObject)
        {
            // Each record slot takes the first image whose extension matches it; later matches of
            // the same kind fall through to the next check.
            TagImageObject btnRecordListen = null, btnRecordShadowing = null, btnRecordStart = null, btnRecordPlay = null, btnRecordSave = null, btnRecordFinal = null;
            String saveFileName = null, saveAllFileName = null;

            // 2017 07 15 백그라운드 이미지 / 사운드 페어링
            List<Tag> collection = this.page.getList() == null ? new List<Tag>() : new List<Tag>(this.page.getList());
            // The pairing works on a shallow copy, so removing entries leaves the page's list
            // intact, while the Tag objects themselves are shared. Only pages with at least five
            // tags and a TagConfig are considered.
            if (collection.Count >= 5)
            {
                int indexOfTagConfig = collection.FindIndex(tag => { return tag is TagConfig; });
                if (indexOfTagConfig >= 0)
                {
                    // Remove TagAutoNextPageObject
                    if (collection.RemoveAll(tag =>
                    {
                        if (tag is TagAutoNextPage)
                        {
                            return true;
                        }
                        if (tag is TagImage)
                        {
                            var imagePath = (tag as TagImage).getImagePath(0);
                            // Images under "sys_images/" whose path ends in "button.png" are
                            // dropped only from this count, not from the page.
                            if (imagePath != null && imagePath.getPath().StartsWith("sys_images/") && imagePath.getPath().EndsWith("button.png"))
                            {
                                return true;
                            }
                        }
                        return false;
                    }) > 0 && collection.Count == 4)
                    {
                        // The sound's randomly chosen URL must start with "/CONTENTS"; images
                        // below accept the path with or without the leading slash.
                        int indexOfSound = collection.FindIndex(tag =>
                        {
                            if (tag is TagSound)
                            {
                                var url = (tag as TagSound).getUrlRandom();
                                return url != null && url.StartsWith("/CONTENTS");
                            }
                            return false;
                        });
                        int indexOfImage = collection.FindIndex(tag =>
                        {
                            if (tag is TagImage)
                            {
                                var imagePath = (tag as TagImage).getImagePath(0);
                                return imagePath != null && (imagePath.getPath().StartsWith("/CONTENTS") || imagePath.getPath().StartsWith("CONTENTS"));
                            }
                            return false;
                        });

                        // Requires config, then sound, then image in that order. A missing sound
                        // or image gives -1 from FindIndex and fails the test; in the example
                        // above, indices 0 < 1 < 2 pass.
                        if (indexOfTagConfig >= 0 && indexOfTagConfig < indexOfSound && indexOfSound < indexOfImage)
                        {
                            TagSound tagSound = collection[indexOfSound] as TagSound;
                            TagImage tagImage = collection[indexOfImage] as TagImage;

                            // The two tags point at each other. These are the page's own Tag
                            // objects, so the pairing outlives this call.
                            tagSound.PairImage = tagImage;
                            tagImage.PairSound = tagSound;
                        }
                    }
                }
            }

            // pageType 확인...
            List<Tag> tagCollection = new List<Tag>(page.getList());
            // Names are compared exactly, including the closing "]". An etymology name with none
            // of the listed suffixes stays NORMAL but still gets the title inserted.
            string pageName = page.getName();
            PAGE_TYPE pageType = PAGE_TYPE.NORMAL;
            // Only these two exact names use TEXT_BG; any other name not starting with
            // "etymology.(" stays NORMAL.
            if (pageName == "basic]" || pageName == "basictest.end]")
            {
                pageType = PAGE_TYPE.TEXT_BG;
            }
            else if (pageName.StartsWith("etymology.("))
            {
                if (pageName.EndsWith(").first]"))
                {
                    pageType = PAGE_TYPE.ETY_FIRST;
                }
                else
                {
                    // On every etymology page except the first, the title text saved from the
                    // first page goes in front of the first text, once an ETY_FIRST page has been
                    // laid out. It goes into a copy of the page's list, so a page loaded again
                    // gets it once.
                    int idxText = tagCollection.FindIndex(tag => { return tag is TagText; });
                    if (idxText != -1 && etyTitle != null)
                    {
                        tagCollection.Insert(idxText, etyTitle);
                    }

                    // The suffixes are tried in this order and the first match wins.
                    if (pageName.EndsWith(").meaning.0]"))
                    {
                        pageType = PAGE_TYPE.ETY_MEANING_0;
                    }
                    else if (pageName.EndsWith(").chinese.0]"))
                    {
                        pageType = PAGE_TYPE.ETY_CHINESE_0;
                    }
                    else if (pageName.EndsWith(").image.0]"))
                    {
                        pageType = PAGE_TYPE.ETY_IMAGE_0;
                    }
                    else if (pageName.EndsWith(").similar.0]"))
                    {
                        pageType = PAGE_TYPE.ETY_SIMILAR_0;
                    }
                    else if (pageName.EndsWith(").meaning.1]"))
                    {
                        pageType = PAGE_TYPE.ETY_MEANING_1;
                    }
                    else if (pageName.EndsWith(").chinese.1]"))
                    {
                        pageType = PAGE_TYPE.ETY_CHINESE_1;
                    }
                    else if (pageName.EndsWith(").image.1]"))
                    {
                        pageType = PAGE_TYPE.ETY_IMAGE_1;
                    }
                    else if (pageName.EndsWith(").similar.1]"))
                    {
                        pageType = PAGE_TYPE.ETY_SIMILAR_1;
                    }
                    else if (pageName.EndsWith(").etymology last]"))
                    {
                        pageType = PAGE_TYPE.ETY_LAST;
                    }
                }
            }

            // Both counters are 1-based after their increment and count only texts and only
            // images. An inserted etyTitle counts as text 1, so it takes the first slot's layout
            // on later etymology pages.
            int idxTextCounter = 0;
            int idxImageCounter = 0;
            foreach (Tag tag in tagCollection)
            {
                // Config tags were already handled by the constructor.
                if (tag is TagConfig)
                {
                    continue;
                }
                else if (tag is TagText)
                {
                    idxTextCounter++;

                    switch (pageType)
                    {
                        case PAGE_TYPE.TEXT_BG:
                            // The first text is passed size 48 and the second gets a green box;
                            // every other text is passed size 0 and no box.
                            processingTagText2(tag as TagText, page.getName(), pageStartTime, idxTextCounter == 2 ? TagTextObject.BG_TYPE.GREEN_BOX : TagTextObject.BG_TYPE.NONE, fontSize: idxTextCounter == 1 ? 48 : 0);
                            break;
                        case PAGE_TYPE.ETY_FIRST:
                            if (idxTextCounter == 1)
                            {
                                // Stores the uncloned Tag. Later pages insert this same tag and
                                // lay it out with their own slot-1 settings: (0, -200) in white,
                                // or (0, -195) on ETY_LAST.
                                etyTitle = tag;
                                processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, -100));
                            }
                            else
                            {
                                // All texts move up by 100; the second is red and the third and
                                // later are green.
                                processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, -100), colorTag: idxTextCounter == 2 ? "#FE6666" : "#54FFC9");
                            }
                            break;
                        // The three _0 types lay out the same way except for text 3. On meaning
                        // pages it goes to (-188, -50); on chinese and image pages it goes to
                        // (132, 158.8).
                        case PAGE_TYPE.ETY_MEANING_0:
                        case PAGE_TYPE.ETY_CHINESE_0:
                        case PAGE_TYPE.ETY_IMAGE_0:
                            switch (idxTextCounter)
                            {
                                case 1:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, -200), fontColor: "white");
                                    break;
                                case 2:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(130.0f, 150), colorTag: "#FE6666");
                                    break;
                                case 3:
                                    if (pageType == PAGE_TYPE.ETY_MEANING_0)
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(-188, -50), colorTag: "#FE6666");
                                    }
                                    else
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(132, 158.8f), colorTag: "#FE6666");
                                    }
                                    break;
                                case 4:
                                case 5:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, 70));
                                    break;
                                default:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime);
                                    break;
                            }
                            break;
                        // Texts 4 and up alternate by parity. For example, text 4 is passed size
                        // 28 at offset (180, 55), and text 5 is passed size 24 at (100, 55), all
                        // red.
                        case PAGE_TYPE.ETY_SIMILAR_0:
                            switch (idxTextCounter)
                            {
                                case 1:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, -200), fontColor: "white");
                                    break;
                                case 2:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(130.0f, 150), colorTag: "#FE6666");
                                    break;
                                case 3:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(132, 158.8f), colorTag: "#FE6666");
                                    break;
                                default:
                                    if (idxTextCounter % 2 == 0)
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 28.0f, revisionPos: new Vector2(180.0f, 55), colorTag: "#FE6666");
                                    }
                                    else
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 24.0f, revisionPos: new Vector2(100.0f, 55), colorTag: "#FE6666");
                                    }
                                    break;
                            }
                            break;
                        // The _1 pages keep the red slots 1–3 and add a green pair at slots 4 and
                        // 5. Texts 6 and 7 move to +70; later texts get no offset.
                        case PAGE_TYPE.ETY_MEANING_1:
                        case PAGE_TYPE.ETY_CHINESE_1:
                        case PAGE_TYPE.ETY_IMAGE_1:
                            switch (idxTextCounter)
                            {
                                case 1:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, -200), fontColor: "white");
                                    break;
                                case 2:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(130.0f, 150), colorTag: "#FE6666");
                                    break;
                                case 3:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(132, 158.8f), colorTag: "#FE6666");
                                    break;
                                case 4:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(-130.0f, 150), colorTag: "#54FFC9");
                                    break;
                                case 5:
                                    // Text 5 goes to (188, -50) on meaning pages and to (-132,
                                    // 158.8) on chinese and image pages.
                                    if (pageType == PAGE_TYPE.ETY_MEANING_1)
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(188, -50), colorTag: "#54FFC9");
                                    }
                                    else
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(-132, 158.8f), colorTag: "#54FFC9");
                                    }
                                    break;
                                case 6:
                                case 7:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, 70));
                                    break;
                                default:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime);
                                    break;
                            }
                            break;
                        // Like ETY_SIMILAR_0 but with a green pair at slots 4 and 5, and green
                        // alternating texts from 6 on.
                        case PAGE_TYPE.ETY_SIMILAR_1:
                            switch (idxTextCounter)
                            {
                                case 1:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, -200), fontColor: "white");
                                    break;
                                case 2:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(130.0f, 150), colorTag: "#FE6666");
                                    break;
                                case 3:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(132, 158.8f), colorTag: "#FE6666");
                                    break;
                                case 4:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(-130.0f, 150), colorTag: "#54FFC9");
                                    break;
                                case 5:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 20.0f, revisionPos: new Vector2(-132, 158.8f), colorTag: "#54FFC9");
                                    break;
                                default:
                                    if (idxTextCounter % 2 == 0)
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 28.0f, revisionPos: new Vector2(180.0f, 55), colorTag: "#54FFC9");
                                    }
                                    else
                                    {
                                        processingTagText2(tag as TagText, page.getName(), pageStartTime, fontSize: 24.0f, revisionPos: new Vector2(100.0f, 55), colorTag: "#54FFC9");
                                    }
                                    break;
                            }
                            break;
                        // Text 2 sits in a red box and text 4 in a green box, each with a 20-point
                        // line beneath at y offset 155.
                        case PAGE_TYPE.ETY_LAST:
                            switch (idxTextCounter)
                            {
                                case 1:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, -195), fontColor: "white");
                                    break;
                                case 2:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(128.0f, 178.7f), colorTag: "#FE6666", textBG: TagTextObject.BG_TYPE.RED_BOX);
                                    break;
                                case 3:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(128.0f, 155), colorTag: "#FE6666", fontSize: 20);
                                    break;
                                case 4:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(-128.0f, 178.7f), colorTag: "#54FFC9", textBG: TagTextObject.BG_TYPE.GREEN_BOX);
                                    break;
                                case 5:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(-128.0f, 155), colorTag: "#54FFC9", fontSize: 20);
                                    break;
                                case 6:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime, revisionPos: new Vector2(0, 26.6f));
                                    break;
                                default:
                                    processingTagText2(tag as TagText, page.getName(), pageStartTime);
                                    break;
                            }
                            break;
                        default:
                            processingTagText2(tag as TagText, page.getName(), pageStartTime);
                            break;
                    }
                }
                else if (tag is TagImage)
                {
                    idxImageCounter++;
                    TagImage tagImage = tag as TagImage;
                    // These setters change the page's own TagImage, not a copy. The first image
                    // and any past the seventh keep their values. Image 3 turns the arrow on and
                    // image 6 turns it off.
                    if (pageType == PAGE_TYPE.ETY_LAST)
                    {
                        switch (idxImageCounter)
                        {
                            case 2:
                                tagImage.setRevisionPos(new Vector2(0, 14));
                                break;
                            case 3:
                                tagImage.setEtyArrow(true);
                                tagImage.setRevisionPos(new Vector2(0, 114));
                                break;
                            case 4:
                                tagImage.setRevisionPos(new Vector2(0, 88.2f));
                                break;
                            case 5:
                                tagImage.setRevisionPos(new Vector2(0, 57.4f));
                                break;
                            case 6:
                                tagImage.setEtyArrow(false);
                                tagImage.setRevisionPos(new Vector2(0, 26.6f));
                                break;
                            case 7:
                                tagImage.setRevisionPos(new Vector2(0, 26.6f));
                                break;
                        }
                    }

                    // On image pages only the third image is changed. Its position is scaled by
                    // 0.64, e.g. (500, 300) becomes (320, 192), and it gets a fixed (230.4, 215.6)
                    // offset.
                    if (pageType == PAGE_TYPE.ETY_IMAGE_0 || pageType == PAGE_TYPE.ETY_IMAGE_1)
                    {
                        if (idxImageCounter == 3)
                        {
                            if (tagImage.getPosition() != null)
                            {
                                tagImage.setPosition(tagImage.getPosition() * 0.64f);
                            }
                            tagImage.setRevisionPos(new Vector2(230.4f, 215.6f));
                        }
                    }

                    // The object is already in list here; the checks below only remember it as a
                    // record button.
                    TagImageObject imageObject = processingTagImage(tagImage, page.getName(), pageStartTime);
                    if (btnRecordListen == null && imageObject.IsExtensionRecordListen())
                    {
                        btnRecordListen = imageObject;
                    }
                    else if (btnRecordShadowing == null && imageObject.IsExtensionRecordShadowing())
                    {
                        btnRecordShadowing = imageObject;
                    }
                    else if (btnRecordStart == null && imageObject.IsExtensionRecordStart())
                    {
                        btnRecordStart = imageObject;
                    }
                    else if (btnRecordPlay == null && imageObject.IsExtensionRecordPlay())
                    {
                        btnRecordPlay = imageObject;
                    }
                    else if (btnRecordSave == null && imageObject.IsExtensionRecordSave())
                    {
                        // A save button's extension also gives the single-file name (parameter 1)
                        // and the all-files name (parameter 2) passed to the recorder.
                        btnRecordSave = imageObject;
                        if (imageObject.getTag() is TagImage)
                        {
                            var ext = (imageObject.getTag() as TagImage).getExtension();
                            if (ext != null)
                            {
                                saveFileName = ext.getParam(1);
                                saveAllFileName = ext.getParam(2);
                            }
                        }
                    }
                    else if (btnRecordFinal == null && imageObject.IsExtensionRecordFinal())
                    {
                        btnRecordFinal = imageObject;
                    }
                }
                else
                {
                    // Every tag that is not a config, text or image becomes a generic object, and
                    // a null result is skipped.
                    TagObject tagObject = TagObject.makeInstance(tag, page.getName(), pageStartTime);
                    if (tagObject != null)
                    {
                        list.Add(tagObject);
                    }
                }
            }

            // A recorder needs the listen, start and play buttons; shadowing, save, final and the
            // file names may be null. Its media is a random entry from the listen button's click
            // media, using Random.Range with an exclusive upper bound.
            if (btnRecordListen != null && btnRecordStart != null && btnRecordPlay != null)
            {
                var tagImage = btnRecordListen.getTagImage();
                Scenegleton<ResManager>.Instance.getMediaPlayerFromDynamic(tagImage.getClickMedia(UnityEngine.Random.Range(0, tagImage.getClickMediaSize())), false, getName(), DateTime.Now, mplayer =>
                {
                    if (mplayer != null)
                    {
                        // The prefab is instantiated under the learn screen's object root, and
                        // Init hands back the recorder that is stored.
                        audioRecorder = UnityEngine.Object.Instantiate(Resources.Load<AudioRecorder>("prefabs/TagPlayers/AudioRecorder"), Screenton<ScreenLearn>.Instance.LearnObjects).Init(btnRecordListen, btnRecordShadowing, btnRecordStart, btnRecordPlay, btnRecordSave, btnRecordFinal, saveFileName, saveAllFileName, mplayer);
                    }

                    if (audioRecorder != null)
                    {
                        var collection1 = page.getList();
                        foreach (Tag tag in collection1)
                        {
                            if (tag is TagSetVar)
                            {
                                TagSetVar setvar = tag as TagSetVar;
                                if (setvar != null && setvar.getVar().Equals("SHADOWING_INIT"))
                                {
                                    bool isTest = TagPlayer.getInstance().getAudioRecorder() != null;
                                }
                            }
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Called once by drawSprite after the first draw, with the default group.
    /// </summary>
    public void onDrawFirst()
    {
        resetPaging();
    }

    /// <summary>
    /// Counts the group's images lying outside the screen on each side and shows an arrow only if
    /// something is off that side. For example, 2 objects to the right and 0 to the left show the
    /// right arrow and hide the left one. A null group means "group1".
    /// </summary>
    private void resetPaging(string targetGroup = null)
    {
        int rightCount = 0;
        int leftCount = 0;

        Log.i("main", "resetPaging(" + targetGroup + ")");

        if (targetGroup == null)
        {
            targetGroup = "group1";
        }

        if (page != null)
        {
            foreach (TagObject tagObject in list)
            {
                if (tagObject is TagImageObject && ((TagImageObject) tagObject).isInGroup(targetGroup))
                {
                    if (tagObject.isOutsideRight())
                    {
                        rightCount++;
                    }

                    if (tagObject.isOutsideLeft())
                    {
                        leftCount++;
                    }
                }
            }
        }

        // Each arrow is the first image whose click page targets that page id within the group; a
        // missing arrow is skipped.
        TagObject paging_right = findTargetGroupObject("$PAGEID_PAGING_RIGHT$", targetGroup);
        if (paging_right != null)
        {
            paging_right.gameObject.SetActive((rightCount > 0));
        }

        TagObject paging_left = findTargetGroupObject("$PAGEID_PAGING_LEFT$", targetGroup);
        if (paging_left != null)
        {
            paging_left.gameObject.SetActive((leftCount > 0));
        }
    }

    /// <summary>
    /// Returns the first image object carrying the effect, or null. It throws ArgumentException
    /// when effect is null.
    /// </summary>
    private TagObject findEffectObject(string effectName, EffectType effect)
    {
        if (effect == null)
        {
            throw new ArgumentException("Effect is null");
        }

        if (list != null)
        {
            foreach (TagObject tagObject in list)
            {
                if (tagObject is TagImageObject)
                {
                    TagImageObject imageObject = tagObject as TagImageObject;
                    if (imageObject.hasEffect(effect))
                    {
                        return imageObject;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Throws ArgumentException on a null group. Images with no tagImage or no click page are
    /// passed over, and the first match in list order is returned.
    /// </summary>
    private TagObject findTargetGroupObject(string pageid, string targetGroup)
    {
        if (targetGroup == null)
        {
            throw new ArgumentException("GroupName is null");
        }

        if (list != null)
        {
            foreach (TagObject tagObject in list)
            {
                if (tagObject is TagImageObject)
                {
                    TagImageObject imageObject = tagObject as TagImageObject;
                    NextPage nexPage = imageObject.tagImage != null ? imageObject.tagImage.getClickPage() : null;
                    if (nexPage != null && nexPage.isTargetGroup(pageid, targetGroup))
                    {
                        return imageObject;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Slides every image in the group one full screen over 0.15 s. RIGHT moves left by the screen
    /// width, e.g. x 100 with width 1280 becomes -1180; UP and DOWN shift y by the screen height.
    /// </summary>
    public void pagingTo(PagingDirection pagingDirection, string groupName)
    {
        Log.d("main", "pagingTo.. " + pagingDirection + ", groupName=" + groupName);
        if (groupName == null)
        {
            groupName = "group1";
        }
        const float pagingTime = 0.15f;

        List<TagObject> groupObjects = new List<TagObject>();
        if (page != null)
        {
            foreach (var tagObject in list)
            {
                if (tagObject is TagImageObject)
                {
                    if (((TagImageObject) tagObject).isInGroup(groupName))
                    {
                        groupObjects.Add(tagObject);
                    }
                }
            }
        }

        bool first = true;
        foreach (TagObject tagObject in groupObjects)
        {
            float newx = Util.GetX(tagObject.transform);
            float newy = Util.GetY(tagObject.transform);

            if (pagingDirection == PagingDirection.RIGHT)
            {
                newx = Util.GetX(tagObject.transform) - AppConfig.getScreenWidth();
            }
            else if (pagingDirection == PagingDirection.LEFT)
            {
                newx = Util.GetX(tagObject.transform) + AppConfig.getScreenWidth();
            }
            else if (pagingDirection == PagingDirection.UP)
            {
                newy = Util.GetY(tagObject.transform) + AppConfig.getScreenHeight();
            }
            else if (pagingDirection == PagingDirection.DOWN)
            {
                newy = Util.GetY(tagObject.transform) - AppConfig.getScreenHeight();
            }

            PagingEffect effect = Singleton<EffectManager>.Instance.AddEffect<PagingEffect>(tagObject.gameObject)
                                                          .Init("PagingEffect_" + tagObject.getLabel(), newx, newy,
                                                                pagingTime);
            // Only the first effect gets this listener, so onEffectStop runs resetPaging once per
            // paging, not once per object. An empty group starts no effect, and the arrows are not
            // reset.
            if (first)
            {
                effect.withListener(this);
                first = false;
            }
        }
    }

    /// <summary>
    /// Collects first and removes afterwards, because list cannot be changed while it is being
    /// enumerated. Each auto-next-page object's GameObject is destroyed before it leaves list.
    /// </summary>
    public void removeNotUsedTag()
    {
        lock (lockObject)
        {
            List<TagObject> deleting_list = new List<TagObject>();
            foreach (var tagObject in list)
            {
                if (tagObject is TagAutoNextPageObject)
                {
                    UnityEngine.Object.Destroy(tagObject.gameObject);
                    deleting_list.Add(tagObject);
                    continue;
                }
            }

            getList().RemoveAll(l => deleting_list.Contains(l));
        }
    }


    /// <summary>
    /// Sorts first, then clears every bind list before any rebinding. That way repeated calls never
    /// keep stale binds, and nothing is cleaned after it has been bound to.
    /// </summary>
    public void sortAndReconfig()
    {
        lock (lockObject)
        {
            list = sortByLayer(list);

            // binding 2버전
            foreach (TagObject tagObject in list)
            {
                tagObject.cleanBindList();
            }
            foreach (TagObject tagObject in list)
            {
                string bindID = tagObject.pickBindID();
                if (bindID != null)
                {
                    // An ID that matches no object is skipped without error; with duplicate IDs
                    // the first object in sorted order receives the bind.
                    TagObject objBindTo = findByID(bindID);
                    if (objBindTo != null)
                    {
                        objBindTo.addToBindList(tagObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first object in list order whose ID equals id, or null for a null id, a released
    /// list or no match.
    /// </summary>
    public TagObject findByID(string id)
    {
        if (id == null)
        {
            return null;
        }

        if (list != null)
        {
            foreach (var tagObject in list)
            {
                string objectID = tagObject.pickID();
                if (objectID != null && objectID.Equals(id))
                {
                    return tagObject;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Collects objects layer by layer from 0 to 100, keeping list order inside each layer, and
    /// stops once every object is placed. Objects with a layer outside 0–100 are appended
    /// afterwards in list order. For example, layers [3, 0, 200, 3] give the order 0, 3, 3, 200.
    /// </summary>
    private static List<TagObject> sortByLayer(List<TagObject> list)
    {
        List<TagObject> newList = new List<TagObject>(list.Count);
        const int maxLayer = 100;
        for (int layer = 0; layer <= maxLayer; layer++)
        {
            foreach (TagObject tagObject in list)
            {
                if (tagObject.pickLayer() == layer)
                {
                    newList.Add(tagObject);
                }
            }

            if (newList.Count == list.Count)
            {
                break;
            }
        }

        foreach (TagObject tagObject in list)
        {
            if (!newList.Contains(tagObject))
            {
                newList.Add(tagObject);
            }
        }

        return newList;
    }

    /// <summary>
    /// Adds the text's converted position and revisionPos, which defaults to (0, 0), e.g. real
    /// (400, 300) with (0, -100) gives (400, 200). The '^' markers are passed to
    /// StringUtils.SetColorTag with colorTag or the tag's second font colour. fontColor, or else
    /// the tag's font colour, goes to JColor.get with JColor.WHITE as its second argument.
    /// </summary>
    private void processingTagText2(TagText tagText, string pageName, DateTime pageStartTime, TagTextObject.BG_TYPE textBG = TagTextObject.BG_TYPE.NONE, Vector2 revisionPos = new Vector2(), string colorTag = null, float fontSize = 0, string fontColor = null )
    {
        lock (lockObject)
        {
            string text = tagText.getText();
            var textIncludeTag = StringUtils.SetColorTag(text, '^', (colorTag == null) ? tagText.getFont_Color2() : colorTag);

            var x = TagObject.getRealx(tagText.getPosition_X());
            var y = TagObject.getRealy(tagText.getPosition_Y());

            // The object is built from a clone carrying the marked and trimmed text, so the page's
            // TagText keeps its original text for any later load.
            TagTextObject textInstance = TagObject.MakeTagObject<TagTextObject>().Init(tagText.clone(textIncludeTag.ToString().Trim()) as TagText, pageName, pageStartTime, x + revisionPos.x, y + revisionPos.y, JColor.get((fontColor == null) ? tagText.getFont_Color() : fontColor, JColor.WHITE), 0, fontSize, textBG);
            list.Add(textInstance);

            Log.d("debug", "processTagText end <<< ");
        }
    }

    /// <summary>
    /// Creates the image object and appends it to list under the lock; the cast gives null if
    /// makeInstance builds another type.
    /// </summary>
    private TagImageObject processingTagImage(TagImage tagImage, string pageName, DateTime pageStartTime)
    {
        lock (lockObject)
        {
            var tagImageObject = TagObject.makeInstance(tagImage, pageName, pageStartTime) as TagImageObject;
            list.Add(tagImageObject);
            return tagImageObject;
        }
    }

    public TagConfigObject getConfigObject()
    {
        return configObject;
    }

    /// <summary>
    /// Merges only when the other page is auto-pile. Its objects are added by reference and remain
    /// in its own list too; config objects are skipped, and each added object is marked AUTO_PILE.
    /// </summary>
    public void add(TagPageObject pageObject)
    {
        lock (lockObject)
        {
            if (pageObject.isAutoPile())
            {
                if (pageObject.list != null)
                {
                    foreach (TagObject tagObject in pageObject.list)
                    {
                        if (tagObject is TagConfigObject)
                        {
                            continue;
                        }

                        list.Add(tagObject);
                        tagObject.setType(TagType.AUTO_PILE);
                    }

                    this.title = title + " & " + pageObject.getName();
                }
            }
        }
    }

    /// <summary>
    /// Marks the object ADD; after release, when list is null, the object is dropped without being
    /// marked.
    /// </summary>
    public void add(TagObject tagObject)
    {
        lock (lockObject)
        {
            if (list != null)
            {
                list.Add(tagObject);
                tagObject.setType(TagType.ADD);
            }
        }
    }

    /// <summary>
    /// Removes every object whose ID equals id, then stops and releases each one. Returns true only
    /// if at least one matched; a null or empty id returns false at once.
    /// </summary>
    public bool remove(string id)
    {
        lock (lockObject)
        {
            if (String.IsNullOrEmpty(id))
            {
                return false;
            }

            List<TagObject> deleting_list = new List<TagObject>(3);
            if (list != null)
            {
                foreach (var tagObject in list)
                {
                    var objectId = tagObject.pickID();
                    if (objectId != null && objectId.Equals(id))
                    {
                        deleting_list.Add(tagObject);
                    }
                }

                if (deleting_list.Count > 0)
                {
                    list.RemoveAll(l => deleting_list.Contains(l));
                    foreach (var tagObject in deleting_list)
                    {
                        tagObject.stopPlayer();
                        tagObject.release();
                    }
                    return true;
                }
            }

            return false;
        }
    }

    public string getAutoPassPage()
    {
        return autoPassPage;
    }

    public TagPage getPage()
    {
        return page;
    }

    /// <summary>
    /// Returns true when any TagSound in the list has the same URLs as the object's tag; release
    /// then leaves that object unreleased.
    /// </summary>
    private bool isInExceptionList(TagObject tagObject, List<Tag> exceptionList)
    {
        if (tagObject == null || exceptionList == null)
        {
            return false;
        }

        foreach (var tag in exceptionList)
        {
            if (tag is TagSound && ((TagSound)tag).hasSameUrls(tagObject.getTag()))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Releases every object not spared by exceptionList, then empties list and sets it to null.
    /// Later calls see a released page: add(TagObject) drops its argument and drawSprite draws
    /// nothing. The recorder's GameObject is destroyed as well.
    /// </summary>
    public void release(List<Tag> exceptionList)
    {
        lock (lockObject)
        {
            if (exceptionList != null && exceptionList.Count > 0)
            {
                Log.e(TAG, "exceptonList=" + exceptionList);
            }
            if (list != null)
            {
                foreach (var tagObject in list)
                {
                    if (tagObject != null)
                    {
                        if (!isInExceptionList(tagObject, exceptionList))
                        {
                            tagObject.release();
                        }
                    }
                }
                // Clearing empties the very list that getList handed out, so any holder of that
                // reference also sees it empty.
                list.Clear();
            }

            list = null;

            configObject = null;

            if (audioRecorder != null)
            {
                UnityEngine.Object.Destroy(audioRecorder.gameObject);
                audioRecorder = null;
            }
        }
    }

    /// <summary>
    /// True when list is null or empty; otherwise false as soon as any object reports an invalid
    /// path.
    /// </summary>
    public bool isValidPath()
    {
        if (list != null)
        {
            foreach (TagObject tagObject in list)
            {
                if (!tagObject.isValidPath())
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void printDebugInformation()
    {
        if (list != null)
        {
            foreach (TagObject tagObject in list)
            {
                Log.d("main", tagObject + "");
            }
        }
    }

    public override String ToString()
    {
        return "[" + page?.ToString() + "] tagObject.cnt=" + list.Count;
    }

    /// <summary>
    /// Unlike release, this keeps list non-null and calls no release on the removed objects.
    /// </summary>
    public void clear()
    {
        lock (lockObject)
        {
            if (list != null)
            {
                list.Clear();
            }
        }
    }

    /// <summary>
    /// Pauses every object's player without taking the lock.
    /// </summary>
    public void onStop()
    {
        try
        {
            if (list != null)
            {
                foreach (TagObject tagObject in list)
                {
                    if (tagObject != null)
                    {
                        tagObject.pausePlayer();
                    }
                }
            }
        }
        catch (InvalidOperationException)
        {
            // 강제종료 하려는 찰나에 list내의 객체들이 변경될 경우 생기는 예외사항처리
        }
    }

    /// <summary>
    /// Returns null when list has been released.
    /// </summary>
    private TagObject getTagObject(int i)
    {
        try
        {
            return list != null ? list[i] : null;
        }
        catch (IndexOutOfRangeException)
        {
            return null;
        }
    }

    public bool onKeyProcessing(bool push, int x, int y)
    {
        bool retval = false;
        if (list != null)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                TagObject tagObject = getTagObject(i);
                if (tagObject == null)
                {
                    continue;
                }

                if (retval)
                {
                    break;
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Asks each object to load its resources and always returns true.
    /// </summary>
    public bool preloadResources()
    {
        foreach (TagObject tagObject in list)
        {
            tagObject.loadResources();
        }

        return true;
    }

    /// <summary>
    /// Draws in list order, so after sortAndReconfig the higher layers are drawn later. The first
    /// call then sets up the paging arrows and clears the flag.
    /// </summary>
    public void drawSprite()
    {
        for (int i = 0; (list != null) && (i < list.Count); ++i)
        {
            list[i].drawSprite();
        }

        if (isDrawFirst)
        {
            onDrawFirst();
            isDrawFirst = false;
        }
    }

    private static Rect bounds;

    public int getStringWidth(string text, int fontsize)
    {
        fontsize = (int) TagObject.getRealFontSize(fontsize);
        return (int) bounds.width;
    }

    /// <summary>
    /// Measures the leading spaces. For "  ab" it measures the first two characters; an empty or
    /// all-space string is measured whole.
    /// </summary>
    private int getLeftBlankWidth(string text, int fontsize)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != ' ')
            {
                return getStringWidth(text.Substring(0, i), fontsize);
            }
        }

        return getStringWidth(text, fontsize);
    }

    /// <summary>
    /// Measures the trailing spaces. For "ab  " it measures the substring from index 2; an empty or
    /// all-space string is measured whole.
    /// </summary>
    private int getRightBlankWidth(string text, int fontsize)
    {
        for (int i = text.Length - 1; i >= 0; i--)
        {
            if (text[i] != ' ')
            {
                return getStringWidth(text.Substring(i + 1), fontsize);
            }
        }

        return getStringWidth(text, fontsize);
    }

    /// <summary>
    /// Only a PagingEffect refreshes the arrows, using the default group; the result is always
    /// true.
    /// </summary>
    public bool onEffectStop(JEffect effect, string command)
    {
        Log.d("main", "effect Done!! - " + effect + ", command=" + command);

        if (effect is PagingEffect)
        {
            resetPaging();
        }

        return true;
    }

    /// <summary>
    /// Forwards the appearance to every object, in list order.
    /// </summary>
    public void onAppear(NextPageInfo nextPageInfo)
    {
        if (list != null)
        {
            foreach (var tagObject in list)
            {
                tagObject.onAppear(nextPageInfo);
            }
        }
    }

    /// <summary>
    /// Floating objects of a valid type get onDisapear and are added to the new page, which marks
    /// them ADD. They also stay in this page's list.
    /// </summary>
    public void onDisapear(NextPageInfo nextPageInfo, TagPageObject newPageObject)
    {
        if (list != null)
        {
            foreach (TagObject tagObject in list)
            {
                if (tagObject != null)
                {
                    if (tagObject.isFloating() && tagObject.isValidType())
                    {
                        tagObject.onDisapear(nextPageInfo);
                        if (newPageObject != null)
                        {
                            newPageObject.add(tagObject);
                        }
                    }
                }
            }
        }
    }
}
