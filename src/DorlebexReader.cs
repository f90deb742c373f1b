/*
 * Parses a vocabulary script, line by line, into a TagDorlebex of pages and their tags. load
 * resets all state, skips empty lines and lines starting with "#", requires the header as the
 * first remaining line, rejects it on any later line, and passes every other line to addLine. A
 * bracketed line opens a page, an unindented line starts a tag reader on the current page, and
 * indented lines add properties to that reader. A reader is only finished when the next tag line,
 * the next page or the end of input arrives, because its properties follow it; tagRead then either
 * builds the tag at once or stores the reader on the page. Tag lines for which no reader can be
 * made are kept in errlines.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 보카 파일의 규칙 해석.
/// </summary>
public class DorlebexReader
{
    public const string HEADER = "[[LEEDOVOCA 1.0]]";
    public const string ERROR_PAGENAME = "_SYSTEM_ERROR_";
    public const string SYSTEM_VAR = "%";
    public const string PAGE_START = "[";
    public const string PAGE_END = "]";
    public const string COMMENT_START = "#";

    /// <summary>
    /// Replaced at the start of each load, so pages added through addPage before a load are
    /// discarded.
    /// </summary>
    private TagDorlebex tagDorlebex = new TagDorlebex("noname");
    private List<string> errlines = new List<string>();
    /// <summary>
    /// Page that receives new tags; it is set by each bracketed line and endPage does not clear it.
    /// </summary>
    private TagPage lastTagPage;
    /// <summary>
    /// Reader whose tag is still collecting indented property lines; it is null again after each
    /// page ends.
    /// </summary>
    private TagReader lastTagReader;

    /// <summary>
    /// 파일의 헤더를 확인한다.
    /// </summary>
    /// <param name="header">확인하고자 하는 헤더 문자열.</param>
    /// <returns>맞으면 true, 틀리면 false</returns>
    public static bool isValidHeader(String header)
    {
        if (header == null)
        {
            return false;
        }
        // Trimming lets a header line with leading or trailing spaces or tabs still match; the
        // comparison after trimming is case-sensitive.
        header = header.Trim();
        return header.Equals(HEADER);
    }

    public static bool isImageExtention(string fname)
    {
        if (fname != null)
        {
            // Lower-casing and trimming make "Photo.PNG " match, while only the ending counts, so
            // "a.png.txt" does not.
            fname = fname.ToLower().Trim();
            if (fname.EndsWith(".png") || fname.EndsWith(".jpg") || fname.EndsWith(".gif"))
            {
                return true;
            }
        }
        return false;
    }

    public static bool isAudioExtention(string fname)
    {
        if (fname != null)
        {
            fname = fname.ToLower().Trim();
            if (fname.EndsWith(".mp3") || fname.EndsWith(".wav"))
            {
                return true;
            }
        }
        return false;
    }

    public void addPage(TagPage page)
    {
        tagDorlebex.add(page);
    }

    public bool addLine(string line)
    {
        if (line != null)
        {
            // A line that both starts with "[" and ends with "]" opens a page; the previous page's
            // pending reader is finished first so that its tag lands on the old page.
            if (line.StartsWith(PAGE_START) && line.EndsWith(PAGE_END)) // Begin Tag
            {
                this.endPage();
                string pagename = line.Substring(1, line.Length - 1);
                lastTagPage = new TagPage(pagename);
                tagDorlebex.add(lastTagPage);
                return true;
            }
            else if (line.StartsWith(" ") || line.StartsWith("\t"))
            {
                if (lastTagReader != null)
                {
                    lastTagReader.addProperty(line);
                }
            }
            else
            {
                if (lastTagPage != null)
                {
                    tagRead();
                    lastTagReader = TagReader.makeInstance(line);
                    if (lastTagReader == null)
                    {
                        // The failed line is recorded, but lastTagReader is now null, so the
                        // indented properties under it are discarded.
                        errlines.Add(line);
                    }

                    return true;
                }
                else
                {
                    // Tag lines before any page are neither stored nor recorded in errlines.
                    return false;
                }
            }
        }
        return false;
    }

    private void tagRead()
    {
        // The isLoaded check keeps a reader from being loaded, or stored on the page, a second
        // time.
        if (lastTagReader != null && !lastTagReader.isLoaded())
        {
            // With PreLoad on, every tag is built during parsing; otherwise only AUTO_NEXT_PAGE
            // tags are, and other readers are kept on the page to be loaded later.
            if (Screenton<ScreenLearn>.Instance.PreLoad || lastTagReader is TagAutoNextPageReader)
            {
                lastTagPage.addTag(lastTagReader.loadTag());
            }
            else
            {
                this.lastTagPage.addReader(lastTagReader);
            }
        }
    }

    public void endPage()
    {
        if (lastTagPage != null)
        {
            tagRead();
        }
        // The finished tag stays with its page; the next page starts with no pending tag.
        lastTagReader = null;
    }

    public TagDorlebex load(String lines)
    {
        if (lines == null)
        {
            throw new IOException("input string is null");
        }
        // The text is encoded as UTF-8 and read back through the stream overload, so both
        // overloads share one parser.
        return load(new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(lines))));
    }

    public TagDorlebex load(StreamReader input)
    {
        string line;
        Step step = Step.BEFORE_HEADER;
        // Reset so a second load on the same reader starts a new script and error list and does
        // not attach lines to a page from the previous run.
        tagDorlebex = new TagDorlebex("noname");
        errlines = new List<string>();
        lastTagReader = null;
        lastTagPage = null;
        while ((line = input.ReadLine()) != null)
        {
            // This check runs before the header step, so blank and comment lines may come before
            // the header; lines of only spaces are not skipped.
            if (line.Equals("") || line.StartsWith(COMMENT_START)) // Empty Tag or Comment
            {
                continue;
            }
            if (step == Step.BEFORE_HEADER)
            {
                if (!isValidHeader(line))
                {
                    throw new IOException("Invalid header ==> " + line);
                }
                else
                {
                    step = Step.AFTER_HEADER;
                }
            }
            else if (step == Step.AFTER_HEADER)
            {
                if (isValidHeader(line))
                {
                    // A second header line anywhere after the first aborts the whole load.
                    throw new IOException("Duplicated header ==> " + line);
                }
                else
                {
                    // addLine's return value is ignored, so lines it rejects are dropped without
                    // notice.
                    addLine(line);
                }
            }
        }
        // Finishes the last tag of the last page, which no later line would finish.
        endPage();
        // This closes the caller's reader. Input that holds only blank or comment lines never
        // reaches the header check and returns an empty script without error.
        input.Close();
        return tagDorlebex;
    }

    public List<string> getErrLines()
    {
        // Returns the live list from the latest load; the next load replaces it.
        return errlines;
    }

    private enum Step
    {
        BEFORE_HEADER,
        AFTER_HEADER
    }
}
