/*
 * Turns a tree of tag objects into a line-based text script. A TagWriter wraps one tag, and toGen
 * picks a generator method by the tag's runtime type. The root and its pages recurse by building a
 * new TagWriter for each child and joining the results. Each leaf tag writes a head line
 * NAME=value, then optional tab-indented sub-tag lines, each ended by CRLF. '=' separates a name
 * from its value and '|' separates the parts of a value. The static toLine overloads build those
 * '|'-joined values and return null for null or invalid objects. Both StringBuilder.Append and
 * string concatenation write a null string as nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Libs;

//NOTE 태그를 사용할때 [ ] { } ( ) < > 같은 괄호 특수문자 가급적 사용하지 마시라들
public class TagWriter {

    /// <summary>
    /// The tag to serialize, set once in the constructor; every toGen_* method casts it to the type
    /// it expects.
    /// </summary>
    private Tag tag;

    public TagWriter( Tag tag ) {
        // Rejecting null here lets toGen and the toGen_* methods test and cast the tag without
        // their own null checks.
        if ( tag == null )
            throw new ArgumentException( "tag is null." );
        this.tag = tag;
    }

    /// <summary>
    /// Precondition: the tag must be a TagDorlebex. The 'as' cast gives null otherwise, and the
    /// first member access then throws; toGen only routes TagDorlebex here.
    /// </summary>
    public string toGen_dorlebex( bool includeHeader ) {
        TagDorlebex tagDorlebex = this.tag as TagDorlebex;

        StringBuilder buf = new StringBuilder();

        // The header is written only at the top level; pages are rendered with includeHeader
        // false, so a nested root never repeats it.
        if ( includeHeader )
            buf.Append( "[[LEEDOVOCA 1.0]]\r\n\r\n" );

        if ( tagDorlebex.getPageList() != null ) {
            // Each page goes back through toGen, which sends a TagPage to toGen_page, so the page
            // order in the list is the order in the output.
            foreach ( TagPage tagPage in tagDorlebex.getPageList() )
                buf.Append( new TagWriter( tagPage ).toGen( false ) );
        }

        return buf.ToString();
    }

    /// <summary>
    /// Page layout: a "# name #" line, a row of '#' characters, a "[name]" line, then each child's
    /// text followed by one extra CRLF, and a final CRLF. Example: a page "p1" holding one text tag
    /// "hi" gives "# p1 #", the '#' row, "[p1]", "TEXT=hi", then two empty lines.
    /// </summary>
    public string toGen_page() {
        TagPage tagPage = this.tag as TagPage;
        string commentTextFmt = "############################################\r\n";

        StringBuilder buf = new StringBuilder();
        buf.Append( "# " + tagPage.getName() + " #\r\n" );

        buf.Append( commentTextFmt );
        buf.Append( "[" + tagPage.getName() + "]\r\n" );

        List<Tag> pageContent = tagPage.getList();
        if ( pageContent != null ) {
            foreach ( Tag tag in pageContent ) {
                // Null entries are skipped entirely. A child whose generator returns null (an
                // image without paths, a sound without URLs) still adds the blank separator line,
                // because appending a null string writes nothing.
                if ( tag != null ) {
                    buf.Append( new TagWriter( tag ).toGen( false ) );
                    buf.Append( NEWLINE );
                }
            }
        }

        buf.Append( NEWLINE );

        return buf.ToString();
    }

    /// <summary>
    /// The delay is written only when positive. Example: page id "p2" with delay 3 gives
    /// "AUTO_NEXT_PAGE=p2|3"; with delay 0 it gives "AUTO_NEXT_PAGE=p2".
    /// </summary>
    public string toGen_autoNextPage() {
        TagAutoNextPage tagAutoNextPage = (TagAutoNextPage)tag;

        StringBuilder buf = new StringBuilder();

        buf.Append( TAG_AUTO_NEXT_PAGE );
        buf.Append( DEL ).Append( tagAutoNextPage.getPageid() );
        if ( tagAutoNextPage.getDelay() > 0 )
            buf.Append( SUBDEL ).Append( tagAutoNextPage.getDelay() );

        buf.Append( NEWLINE );

        return buf.ToString();
    }
    public string toGen_command() {
        TagCommand tagCommand = (TagCommand)tag;

        StringBuilder buf = new StringBuilder();

        buf.Append( TAG_COMMAND ).Append( DEL ).Append( tagCommand.getComm() );
        buf.Append( NEWLINE );

        return buf.ToString();
    }
    /// <summary>
    /// CONFIG's head line has no '=' value; all of its settings follow as tab-indented sub-tag
    /// lines.
    /// </summary>
    public string toGen_config() {
        TagConfig tagConfig = (TagConfig)tag;

        StringBuilder buf = new StringBuilder();

        buf.Append( TAG_CONFIG ).Append( NEWLINE );

        if ( tagConfig.getAlert() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_ALERT );
            buf.Append( DEL ).Append( toLine( tagConfig.getAlert() ) );
            buf.Append( NEWLINE );
        }
        if ( tagConfig.getAutoPassPage() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_AUTO_PASS_PAGE );
            buf.Append( DEL ).Append( toLine( tagConfig.getAutoPassPage() ) );
            buf.Append( NEWLINE );
        }
        // Written only when true. Appending a bool writes .NET's bool text, "True".
        if ( tagConfig.isAutoPile() ) {
            buf.Append( "\t" ).Append( SUBTAG_AUTO_PILE );
            buf.Append( DEL ).Append( tagConfig.isAutoPile() );
            buf.Append( NEWLINE );
        }
        // One DELETE line is written per id, in list order, so several deletions produce several
        // lines with the same sub-tag name.
        if ( tagConfig.getDeleteList() != null ) {
            foreach ( string deleteID in tagConfig.getDeleteList() ) {
                buf.Append( "\t" ).Append( SUBTAG_DELETE );
                buf.Append( DEL ).Append( deleteID );
                buf.Append( NEWLINE );
            }
        }

        return buf.ToString();
    }

    /// <summary>
    /// Returns null instead of text when there is no image path. toGen_page then adds only its
    /// blank separator line for this child.
    /// </summary>
    public string toGen_image() {
        TagImage tagImage = this.tag as TagImage;

        StringBuilder buf = new StringBuilder();

        if ( !tagImage.hasImagePath() )
            return null;

        buf.Append( TAG_IMAGE ).Append( DEL );
        // Paths are joined with '|' and no leading separator. Each path renders itself through its
        // own toGen. Example: two paths a and b give "IMAGE=a|b".
        for ( int pos = 0; pos < tagImage.getImagePaths().Count; pos++ ) {
            if ( pos == 0 )
                buf.Append( tagImage.getImagePaths()[ pos ].toGen() );
            else
                buf.Append( SUBDEL ).Append( tagImage.getImagePaths()[ pos ].toGen() );
        }
        buf.Append( NEWLINE );

        //IMPORTANT 왜냐하면 ID는 고정이거든 continue페이지에서는 ID가 초기화 되도록 바뀌었지
        if ( tagImage.getID() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_ID );
            buf.Append( DEL ).Append( tagImage.getID() );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getBindID() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_BIND_ID );
            buf.Append( DEL ).Append( tagImage.getBindID() );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getAlign() != null ) {
            // Align is converted before the check because toLine returns null both for invalid and
            // for all-default alignment. Without this check a line with an empty value would be
            // written.
            string align = toLine( tagImage.getAlign() );
            if ( align != null ) {
                buf.Append( "\t" ).Append( SUBTAG_ALIGN );
                buf.Append( DEL ).Append( align );
                buf.Append( NEWLINE );
            }
        }
        if ( tagImage.getAngle() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_ANGLE );
            buf.Append( DEL ).Append( tagImage.getAngle() );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getBorder() > 0 ) {
            buf.Append( "\t" ).Append( SUBTAG_BORDER );
            buf.Append( DEL ).Append( tagImage.getBorder() );
            buf.Append( NEWLINE );
        }
        // The clickable value is written only when it is present and valid. A clickable error,
        // when set, is added as a further '|' part after it.
        if ( tagImage.getClickable() != null && tagImage.getClickable().isValid() ) {
            buf.Append( "\t" ).Append( SUBTAG_CLICKABLE );
            buf.Append( DEL ).Append( toLine( tagImage.getClickable() ) );
            if ( tagImage.getClickableError() != null )
                buf.Append( SUBDEL ).Append( tagImage.getClickableError() );
            buf.Append( NEWLINE );
        }
        if ( tagImage.hasClickMedias() ) {
            buf.Append( "\t" ).Append( SUBTAG_CLICK_MEDIAS );
            buf.Append( DEL );
            // The click media entries are joined like the image paths: the first is written bare
            // and each later one is prefixed with '|'.
            for ( int i = 0; i < tagImage.getClickMedias().Count; i++ ) {
                if ( i == 0 )
                    buf.Append( tagImage.getClickMedias()[ i ] );
                else
                    buf.Append( SUBDEL ).Append( tagImage.getClickMedias()[ i ] );
            }
            buf.Append( NEWLINE );
        }
        if ( tagImage.getClickPage() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_CLICK_PAGE );
            buf.Append( DEL ).Append( toLine( tagImage.getClickPage() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getClickSetVars() != null ) {
            foreach ( SetVar setvar in tagImage.getClickSetVars() ) {
                // SetVars with a null variable name are skipped, so they leave no CLICK_SETVAR
                // line at all.
                if ( setvar.getVar() != null ) {
                    buf.Append( "\t" ).Append( SUBTAG_CLICK_SETVAR );
                    buf.Append( DEL ).Append( toLine( setvar ) );
                    buf.Append( NEWLINE );
                }
            }
        }
        // Written only when selected; toLine(bool) renders the value as "True".
        if ( tagImage.getSelected() ) {
            buf.Append( "\t" ).Append( SUBTAG_SELECTED );
            buf.Append( DEL ).Append( toLine( tagImage.getSelected() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getDelay() != null && tagImage.getDelay().isValid() ) {
            buf.Append( "\t" ).Append( SUBTAG_DELAY );
            buf.Append( DEL ).Append( toLine( tagImage.getDelay() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getEffectList() != null ) {
            foreach ( Effect effect in tagImage.getEffectList() ) {
                buf.Append( "\t" ).Append( SUBTAG_EFFECT );
                buf.Append( DEL ).Append( toLine( effect ) );
                buf.Append( NEWLINE );
            }
        }
        if ( tagImage.getExtension() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_EXTENSION );
            buf.Append( DEL ).Append( toLine( tagImage.getExtension() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getFont() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_FONT );
            buf.Append( DEL ).Append( toLine( tagImage.getFont() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getGroupList() != null ) {
            foreach ( Group group in tagImage.getGroupList() ) {
                buf.Append( "\t" ).Append( SUBTAG_GROUP );
                buf.Append( DEL ).Append( toLine( group ) );
                buf.Append( NEWLINE );
            }
        }
        if ( tagImage.getInputMode() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_INPUT_MODE );
            buf.Append( DEL ).Append( tagImage.getInputMode() );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getInputNextPage() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_INPUT_NEXT_PAGE );
            buf.Append( DEL ).Append( toLine( tagImage.getInputNextPage() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getLabel() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_LABEL );
            buf.Append( DEL ).Append( toLine( tagImage.getLabel() ) );
            buf.Append( NEWLINE );

            // LABEL_ALIGN is nested in the label branch, so an alignment with no label is never
            // written. Like ALIGN, it is dropped when toLine returns null.
            if ( tagImage.getLabelAlign() != null ) {
                string align = toLine( tagImage.getLabelAlign() );
                if ( align != null ) {
                    buf.Append( "\t" ).Append( SUBTAG_LABEL_ALIGN );
                    buf.Append( DEL ).Append( align );
                    buf.Append( NEWLINE );
                }
            }
        }
        if ( tagImage.getLayer() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_LAYER );
            buf.Append( DEL ).Append( toLine( tagImage.getLayer() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getMediaNextPage() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_MEDIA_NEXT_PAGE );
            buf.Append( DEL ).Append( toLine( tagImage.getMediaNextPage() ) );
            buf.Append( NEWLINE );
        }
        if ( tagImage.getPosition() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_POSITION );
            buf.Append( DEL ).Append( toLine( tagImage.getPosition() ) );
            buf.Append( NEWLINE );
        }

        return buf.ToString();
    }
    public string toGen_movie() {
        TagMovie tagMovie = (TagMovie)tag;

        StringBuilder buf = new StringBuilder();

        buf.Append( TAG_MOVIE ).Append( DEL );
        buf.Append( tagMovie.getUrl() );
        buf.Append( NEWLINE );
        if ( tagMovie.getDelay() != null && tagMovie.getDelay().isValid() ) {
            buf.Append( "\t" ).Append( SUBTAG_DELAY );
            buf.Append( DEL ).Append( toLine( tagMovie.getDelay() ) );
            buf.Append( NEWLINE );
        }
        // A loop count of 1 writes no line. Zero and values above 1 are written, and negatives are
        // dropped. Example: 0 gives "\tLOOP_NUM=0" and 1 gives nothing.
        if ( tagMovie.getLoopNum() == 0 || tagMovie.getLoopNum() > 1 ) {
            buf.Append( "\t" ).Append( SUBTAG_LOOP_NUM );
            buf.Append( DEL ).Append( tagMovie.getLoopNum() );
            buf.Append( NEWLINE );
        }
        if ( tagMovie.getLayer() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_LAYER );
            buf.Append( DEL ).Append( toLine( tagMovie.getLayer() ) );
            buf.Append( NEWLINE );
        }
        if ( tagMovie.getMediaNextPage() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_MEDIA_NEXT_PAGE );
            buf.Append( DEL ).Append( toLine( tagMovie.getMediaNextPage() ) );
            buf.Append( NEWLINE );
        }

        return buf.ToString();
    }

    /// <summary>
    /// Always writes the '|' value part. A null value therefore gives "SETVAR=x|".
    /// </summary>
    public string toGen_setvar() {
        TagSetVar tagSetVar = (TagSetVar)tag;

        StringBuilder buf = new StringBuilder();

        buf.Append( TAG_SETVAR ).Append( DEL ).Append( tagSetVar.getVar() );
        buf.Append( SUBDEL ).Append( tagSetVar.getValue() );
        buf.Append( NEWLINE );

        return buf.ToString();
    }
    public string toGen_sound() {
        TagSound tagSound = (TagSound)tag;

        StringBuilder buf = new StringBuilder();

        // Same rule as for images: without URLs there is no output and the method returns null.
        if ( !tagSound.hasUrls() )
            return null;

        buf.Append( TAG_SOUND ).Append( DEL );
        // URLs are joined with '|' in list order, the first without a separator.
        for ( int pos = 0; pos < tagSound.getUrls().Count; pos++ ) {
            if ( pos == 0 )
                buf.Append( tagSound.getUrls()[ pos ] );
            else
                buf.Append( SUBDEL ).Append( tagSound.getUrls()[ pos ] );
        }
        buf.Append( NEWLINE );

        if ( tagSound.getID() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_ID );
            buf.Append( DEL ).Append( tagSound.getID() );
            buf.Append( NEWLINE );
        }
        if ( tagSound.getDelay() != null && tagSound.getDelay().isValid() ) {
            buf.Append( "\t" ).Append( SUBTAG_DELAY );
            buf.Append( DEL ).Append( toLine( tagSound.getDelay() ) );
            buf.Append( NEWLINE );
        }
        if ( tagSound.getLoopNum() == 0 || tagSound.getLoopNum() > 1 ) {
            buf.Append( "\t" ).Append( SUBTAG_LOOP_NUM );
            buf.Append( DEL ).Append( tagSound.getLoopNum() );
            buf.Append( NEWLINE );
        }
        if ( tagSound.getLayer() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_LAYER );
            buf.Append( DEL ).Append( toLine( tagSound.getLayer() ) );
            buf.Append( NEWLINE );
        }
        if ( tagSound.getStopNextPage() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_STOP_NEXT_PAGE );
            buf.Append( DEL ).Append( toLine( tagSound.getStopNextPage() ) );
            buf.Append( NEWLINE );
        }

        return buf.ToString();
    }


    /// <summary>
    /// TEXT always writes its head line, even for a null text ("TEXT="). The sub-tags follow the
    /// same null and validity checks as for images.
    /// </summary>
    public string toGen_text() {
        TagText tagText = (TagText)tag;

        StringBuilder buf = new StringBuilder();

        buf.Append( TAG_TEXT ).Append( DEL ).Append( tagText.getText() ).Append( NEWLINE );

        if ( tagText.getID() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_ID );
            buf.Append( DEL ).Append( tagText.getID() );
            buf.Append( NEWLINE );
        }
        if ( tagText.getAlign() != null ) {
            string align = toLine( tagText.getAlign() );
            if ( align != null ) {
                buf.Append( "\t" ).Append( SUBTAG_ALIGN );
                buf.Append( DEL ).Append( align );
                buf.Append( NEWLINE );
            }
        }
        if ( tagText.getDelay() != null && tagText.getDelay().isValid() ) {
            buf.Append( "\t" ).Append( SUBTAG_DELAY );
            buf.Append( DEL ).Append( toLine( tagText.getDelay() ) );
            buf.Append( NEWLINE );
        }
        if ( tagText.getEffectList() != null ) {
            foreach ( Effect effect in tagText.getEffectList() ) {
                buf.Append( "\t" ).Append( SUBTAG_EFFECT );
                buf.Append( DEL ).Append( toLine( effect ) );
                buf.Append( NEWLINE );
            }
        }
        if ( tagText.getFont() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_FONT );
            buf.Append( DEL ).Append( toLine( tagText.getFont() ) );
            buf.Append( NEWLINE );
        }
        if ( tagText.getLayer() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_LAYER );
            buf.Append( DEL ).Append( toLine( tagText.getLayer() ) );
            buf.Append( NEWLINE );
        }
        if ( tagText.getPosition() != null ) {
            buf.Append( "\t" ).Append( SUBTAG_POSITION );
            buf.Append( DEL ).Append( toLine( tagText.getPosition() ) );
            buf.Append( NEWLINE );
        }

        return buf.ToString();
    }

    /// <summary>
    /// Shorthand for toGen(false): no file header, even when the tag is the root.
    /// </summary>
    public string toGen() {
        return toGen( false );
    }

    /// <summary>
    /// The type checks run in this order and the first match wins.
    /// </summary>
    public string toGen( bool includeHeader ) {
        if ( tag is TagDorlebex )
            return toGen_dorlebex( includeHeader );

        if ( tag is TagPage )
            return toGen_page();

        if ( tag is TagAutoNextPage )
            return toGen_autoNextPage();
        if ( tag is TagCommand )
            return toGen_command();
        if ( tag is TagConfig )
            return toGen_config();
        if ( tag is TagImage )
            return toGen_image();
        if ( tag is TagMovie )
            return toGen_movie();
        if ( tag is TagSetVar )
            return toGen_setvar();
        if ( tag is TagSound )
            return toGen_sound();
        if ( tag is TagText )
            return toGen_text();
        // Any other tag type produces this literal marker text instead of throwing.
        return "NOT_DEFINED";
    }

    #region XXX static

    public const string TAG_AUTO_NEXT_PAGE = "AUTO_NEXT_PAGE";
    public const string TAG_COMMAND = "COMMAND";
    public const string TAG_CONFIG = "CONFIG";
    public const string TAG_IMAGE = "IMAGE";
    public const string TAG_MOVIE = "MOVIE";
    public const string TAG_SETVAR = "SETVAR";
    public const string TAG_SOUND = "SOUND";
    public const string TAG_TEXT = "TEXT";


    public const string SUBTAG_ID = "ID";
    public const string SUBTAG_BIND_ID = "BIND_ID";
    public const string SUBTAG_ALIGN = "ALIGN";
    public const string SUBTAG_ANGLE = "ANGLE";
    public const string SUBTAG_ALERT = "ALERT";
    public const string SUBTAG_AUTO_PASS_PAGE = "AUTO_PASS_PAGE";
    public const string SUBTAG_AUTO_PILE = "AUTO_PILE";
    public const string SUBTAG_BORDER = "BORDER";
    public const string SUBTAG_CLICKABLE = "CLICKABLE";
    public const string SUBTAG_CLICK_MEDIAS = "CLICK_MEDIAS";
    public const string SUBTAG_CLICK_PAGE = "CLICK_PAGE";
    public const string SUBTAG_CLICK_SETVAR = "CLICK_SETVAR";
    public const string SUBTAG_SELECTED = "SELECTED";
    public const string SUBTAG_DELAY = "DELAY";
    public const string SUBTAG_DELETE = "DELETE";
    public const string SUBTAG_EFFECT = "EFFECT";
    public const string SUBTAG_EXTENSION = "EXTENSION";
    public const string SUBTAG_FONT = "FONT";
    public const string SUBTAG_GROUP = "GROUP";
    public const string SUBTAG_INPUT_MODE = "INPUT_MODE";
    public const string SUBTAG_INPUT_NEXT_PAGE = "INPUT_NEXT_PAGE";
    public const string SUBTAG_LABEL_ALIGN = "LABEL_ALIGN";
    public const string SUBTAG_LABEL = "LABEL";
    public const string SUBTAG_LAYER = "LAYER";
    public const string SUBTAG_LOOP_NUM = "LOOP_NUM";
    public const string SUBTAG_MEDIA_NEXT_PAGE = "MEDIA_NEXT_PAGE";
    public const string SUBTAG_MSGBOX = "MSGBOX";
    public const string SUBTAG_POSITION = "POSITION";
    public const string SUBTAG_STOP_NEXT_PAGE = "STOP_NEXT_PAGE";

    /// <summary>
    /// CRLF ends every line, DEL joins a name to its value, and SUBDEL joins the parts of a value.
    /// </summary>
    public const string NEWLINE = "\r\n";
    public const string TAB = "\t";
    public const string SUBDEL = "|";
    public const string DEL = "=";
    public const string TRUE = "true";
    public const string PRNVAR_CLOSE = "}";
    public const string PRNVAR_OPEN = "%VAR{";


    /// <summary>
    /// Returns null when the alignment is invalid or when both axes are DEFAULT. Otherwise the
    /// horizontal part always comes first, even when it is DEFAULT, and "|vertical" is added only
    /// for a non-default vertical value.
    /// </summary>
    public static string toLine( Align align ) {
        if ( align == null || !align.isValid() )
            return null;
        if ( align.getHalign() == Halign.DEFAULT
             && align.getValign() == Valign.DEFAULT ) {
            return null; //단일 정렬은 넘어갑시다.
        }

        return align.getHalign().toString()
                + ( align.getValign() != Valign.DEFAULT ? SUBDEL + align.getValign().toString() : "" );
    }
    /// <summary>
    /// Page id, then "|condition" when a condition object is present.
    /// </summary>
    public static string toLine( AutoPassPage autoPassPage ) {
        if ( autoPassPage == null || !autoPassPage.isValid() )
            return null;
        return autoPassPage.getPageid()
                + ( autoPassPage.getCondition() != null ? SUBDEL + toLine( autoPassPage.getCondition() ) : "" );
    }
    /// <summary>
    /// Name, sign and value are concatenated with no separator. A null value adds nothing, so a
    /// variable "score" with sign "&gt;=" and value "10" gives "score&gt;=10".
    /// </summary>
    public static string toLine( Condition condition ) {
        if ( condition == null || !condition.isValid() )
            return null;
        return condition.getVarname()
                + condition.getSign()
                + ( condition.getValue() != null ? condition.getValue() : "" );
    }
    /// <summary>
    /// Start, then "|end" only when the end is valid.
    /// </summary>
    public static string toLine( Delay delay ) {
        if ( delay == null || !delay.isValid() )
            return null;
        return delay.getStart()
                + ( delay.isValidEnd() ? SUBDEL + delay.getEnd() : "" );
    }
    /// <summary>
    /// Effect, extension and group values all render the same way: the name, then each non-null
    /// parameter prefixed with '|'. Null parameters are dropped, so ["a", null, "b"] gives
    /// "name|a|b" and later values move left one position.
    /// </summary>
    public static string toLine( Effect effect ) {
        if ( effect == null || !effect.isValid() )
            return null;

        StringBuilder buf = new StringBuilder();
        buf.Append( effect.getName() );
        if ( effect.getParams() != null ) {
            foreach ( string param in effect.getParams() ) {
                if ( param != null ) {
                    buf.Append( SUBDEL ).Append( param );
                }
            }
        }
        return buf.ToString();
    }
    public static string toLine( Extension extension ) {
        if ( extension == null || !extension.isValid() )
            return null;

        StringBuilder buf = new StringBuilder();
        buf.Append( extension.getName() );
        if ( extension.getParams() != null ) {
            foreach ( string param in extension.getParams() ) {
                if ( param != null ) {
                    buf.Append( SUBDEL ).Append( param );
                }
            }
        }
        return buf.ToString();
    }
    public static string toLine( Font font ) {
        if ( font == null || !font.isValid() )
            return null;
        // Both colors equal to "white" shrinks the font to just its size. Otherwise it is
        // size|color, plus |color2 only when color2 is set and not "white". Example: 20, "red",
        // "white" gives "20|red", and 20, "white", "red" gives "20|white|red".
        if ( font.getColor() == "white" && font.getColor2() == "white" ) {
            return ( font.getSize()) + "";
        }
        return ( font.getSize())
                + SUBDEL + font.getColor()
                + ( font.getColor2() != null && font.getColor2() != "white" ? SUBDEL + font.getColor2() : "" );
    }
    public static string toLine( Group group ) {
        if ( group == null || !group.isValid() )
            return null;

        StringBuilder buf = new StringBuilder();
        buf.Append( group.getName() );
        if ( group.getParams() != null ) {
            foreach ( string param in group.getParams() ) {
                if ( param != null ) {
                    buf.Append( SUBDEL ).Append( param );
                }
            }
        }
        return buf.ToString();
    }
    /// <summary>
    /// Text, then "|x|y" only when the coordinates are valid.
    /// </summary>
    public static string toLine( Label label ) {
        if ( label == null || !label.isValid() )
            return null;
        return label.getText()
                + ( label.isValidXY() ? SUBDEL + label.getX() + SUBDEL + label.getY() : "" );
    }
    public static string toLine( Layer layer ) {
        if ( layer == null || !layer.isValid() )
            return null;
        return layer.getLayerNum() + "";
    }
    /// <summary>
    /// The values are positional. The delay is written whenever a target group follows, so the
    /// group stays third. Example: page "p", delay 0, group "g" gives "p|0|g"; page "p", delay 0,
    /// no group gives "p".
    /// </summary>
    public static string toLine( NextPage nextPage ) {
        if ( nextPage == null || !nextPage.isValid() )
            return null;
        return nextPage.getPageid()
                + ( nextPage.getDelay() > 0 || nextPage.getTargetGroup() != null ? SUBDEL + nextPage.getDelay() : "" )
                + ( nextPage.getTargetGroup() != null ? SUBDEL + nextPage.getTargetGroup() : "" );
    }
    /// <summary>
    /// x|y, then width|height when they are valid, and "|true" for full size only inside that
    /// branch. Full size is never written without the width and height.
    /// </summary>
    public static string toLine( Position position ) {
        if ( position == null || !position.isValid() )
            return null;
        return ( position.getX()) + SUBDEL + ( position.getY())
                + ( position.isValidWidthHeight() ? SUBDEL + position.getWidth().toLine()
                       + SUBDEL + position.getHeight().toLine()
                       + ( position.IsFull() ? SUBDEL + "true" : "" )
                        : "" );
    }
    /// <summary>
    /// After the name, the value slot is written whenever either value is set, keeping value2 in
    /// third position. Example: a null value and value2 "x" give "v||x", because concatenating null
    /// adds nothing.
    /// </summary>
    public static string toLine( SetVar setvar ) {
        if ( setvar == null || !setvar.isValid() )
            return null;
        return setvar.getVar()
                + ( setvar.getValue() != null || setvar.getValue2() != null
                        ? SUBDEL + setvar.getValue() + ( setvar.getValue2() != null ? SUBDEL + setvar.getValue2() : "" )
                        : "" );
    }
    /// <summary>
    /// Text, then "|title" when a title is set.
    /// </summary>
    public static string toLine( TextTitle textTitle ) {
        if ( textTitle == null || !textTitle.isValid() )
            return null;
        return textTitle.getText()
                + ( textTitle.getTitle() != null ? SUBDEL + textTitle.getTitle() : "" );
    }
    /// <summary>
    /// Drops a trailing ".0" from the float's default string form, e.g. "3.0" becomes "3"; any
    /// other string is returned unchanged.
    /// </summary>
    public static string toLine( float f ) {
        string convert = f.ToString();
        if ( convert.EndsWith( ".0" ) )
            return convert.Substring( 0, convert.Length - 2 );
        return convert;
    }
    /// <summary>
    /// Returns .NET's capitalised "True" or "False", not the lowercase TRUE constant.
    /// </summary>
    public static string toLine( bool b ) {
        return b.ToString();
    }
    #endregion
}
