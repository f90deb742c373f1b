/*
 * Defines named presets that each pair a short status code with a display label. It also offers
 * chainable settings (grade, shortening rate, flags, a sequence counter) for those presets. The
 * static LIST holds the selectable presets in display order. get, getLabel and makeInstance look
 * presets up through LIST by status code. Every with* method changes the object it is called on
 * and returns it. Because the presets are shared static objects, such a change is seen by every
 * holder of that preset.
 */
using System;
using System.Collections.Generic;

public class TagWriterOptions {

    /// <summary>
    /// Each preset is created through the two-argument constructor, so it starts at elementary
    /// grade, not floating, with a shortening rate of 1.
    /// </summary>
    public static readonly TagWriterOptions FROM_STUDYCHECK = new TagWriterOptions( "SC", "선택한 단어만 학습" );
    public static readonly TagWriterOptions FROM_PRECHECK = new TagWriterOptions( "P", "Precheck부터" );
    public static readonly TagWriterOptions FROM_GUESS_AND_CHECK1 = new TagWriterOptions( "G1", "GC1부터" );
    public static readonly TagWriterOptions FROM_GUESS_AND_CHECK2 = new TagWriterOptions( "G2", "GC2부터" );
    public static readonly TagWriterOptions FROM_GUESS_AND_CHECK3 = new TagWriterOptions( "G3", "GC3부터" );
    public static readonly TagWriterOptions FROM_BASIC_TEST = new TagWriterOptions( "B", "BasicTest부터" );
    public static readonly TagWriterOptions FROM_ACTUAL_TEST = new TagWriterOptions( "A", "ActualTest" );

    public static readonly TagWriterOptions ONLY_BASIC_TEST_2ND = new TagWriterOptions( "only_basictest2nd", "Basic Test 2R");
    public static readonly TagWriterOptions ONLY_PRECHECK = new TagWriterOptions( "only_precheck", "Precheck" );
    public static readonly TagWriterOptions ONLY_GUESS_AND_CHECK = new TagWriterOptions( "only_guessncheck", "Guess & Check" );
    public static readonly TagWriterOptions ONLY_GUESSING_QUIZ = new TagWriterOptions( "only_guessing_quiz", "Guessing Quiz" );
    public static readonly TagWriterOptions ONLY_MEMORY_CHECK = new TagWriterOptions( "only_memorycheck", "Memory Check" );
    public static readonly TagWriterOptions ONLY_BASIC_TEST = new TagWriterOptions( "only_basictest", "Basic Test" );
    public static readonly TagWriterOptions ONLY_RESTUDY = new TagWriterOptions( "only_restudy", "Restudy" );

    public static readonly TagWriterOptions ONLY_IMAGES = new TagWriterOptions( "only_images", "이미지학습" );
    public static readonly TagWriterOptions ONLY_ONECUT = new TagWriterOptions( "only_onecut", "한컷학습" );
    public static readonly TagWriterOptions ONLY_SITUATION = new TagWriterOptions( "only_situation", "상황학습" );
    public static readonly TagWriterOptions ONLY_ETYMOLOGY = new TagWriterOptions( "only_etymology", "어원학습" );
    public static readonly TagWriterOptions ONLY_ENGLISH_ENGLISH = new TagWriterOptions( "only_eng2eng", "영영학습" );
    public static readonly TagWriterOptions ONLY_WHATAMI = new TagWriterOptions( "only_whatami", "수수께끼" );
    public static readonly TagWriterOptions ONLY_COLLOCATIONS = new TagWriterOptions( "only_collocations", "콜로케이션" );

    /// <summary>
    /// ERROR is never added to LIST, so get("error") returns null. It is reachable only through
    /// makeInstance's fallback or direct use.
    /// </summary>
    public static readonly TagWriterOptions ERROR = new TagWriterOptions( "error", "시스템에러" );

    public static List<TagWriterOptions> LIST = new List<TagWriterOptions>();
    /// <summary>
    /// The static field initializers run in textual order before this body, so LIST and every
    /// preset already exist here. The order of the Add calls is the order in which get searches.
    /// </summary>
    static TagWriterOptions() {
        LIST.Add( FROM_STUDYCHECK );
        LIST.Add( FROM_PRECHECK );
        LIST.Add( FROM_GUESS_AND_CHECK1 );
        LIST.Add( FROM_GUESS_AND_CHECK2 );
        LIST.Add( FROM_GUESS_AND_CHECK3 );
        LIST.Add( FROM_BASIC_TEST );
        LIST.Add( FROM_ACTUAL_TEST );

        LIST.Add( ONLY_PRECHECK );
        LIST.Add( ONLY_GUESS_AND_CHECK );
        LIST.Add( ONLY_GUESSING_QUIZ );
        LIST.Add( ONLY_MEMORY_CHECK );
        LIST.Add( ONLY_BASIC_TEST );
        LIST.Add( ONLY_RESTUDY );
        LIST.Add( ONLY_BASIC_TEST_2ND );

        LIST.Add( ONLY_IMAGES );
        LIST.Add( ONLY_ONECUT );
        LIST.Add( ONLY_SITUATION );
        LIST.Add( ONLY_ETYMOLOGY );
        LIST.Add( ONLY_ENGLISH_ENGLISH );
        LIST.Add( ONLY_WHATAMI );
        LIST.Add( ONLY_COLLOCATIONS );
    }

    private string status;
    private string label;
    private int maxConCnt; //0은 제한없음.
    public bool withoutWhatami; //사용처가 앱. GameUtil.java, SimulatorAdapter.java
    private bool withoutIntro; //수수께끼, 알파벳 고르기
    private bool withoutStop; //test툴에 사용
    private bool isAutomation; //test툴에 사용
    private bool isFloating; //독해용 쉬는 페이지
    private bool isJapan; //일본용 판별
    private bool myWordset;
    private bool hasDebugTitle;
    private int seq;
    /// <summary>
    /// Increments before returning, so the first call gives 1. The counter lives on the instance,
    /// and callers sharing a preset share its sequence.
    /// </summary>
    public int nextSeq() {
        seq++;
        return seq;
    }



    /// <summary>
    /// Delegates to the full constructor with elementary grade and floating off.
    /// </summary>
    private TagWriterOptions( string status, string label ) : this( status, label, FlashGrade.ELEMENTARY, false ) {
    }
    private FlashGrade flashGrade = FlashGrade.ELEMENTARY;
    /// <summary>
    /// Changes this instance in place rather than copying it. Calling it on a shared preset, as
    /// makeInstance does, changes that preset for all users.
    /// </summary>
    public TagWriterOptions withGrade( FlashGrade flashGrade ) {
        this.flashGrade = flashGrade;
        return this;
    }
    /// <summary>
    /// Defaults to 1; isShort reports true only when a rate below 1 has been set.
    /// </summary>
    private float shortRate = 1;
    public TagWriterOptions withStatus( string status ) {
        this.status = status;
        return this;
    }
    public TagWriterOptions withLabel( string label ) {
        this.label = label;
        return this;
    }
    public TagWriterOptions withShortRate( float shortRate ) {
        this.shortRate = shortRate;
        return this;
    }
    public TagWriterOptions withMaxConCnt( int maxConCnt ) {
        this.maxConCnt = maxConCnt;
        return this;
    }
    public TagWriterOptions WithoutIntro( bool b ) {
        this.withoutIntro = b;
        return this;
    }
    public TagWriterOptions WithoutWhatami( bool b ) {
        this.withoutWhatami = b;
        return this;
    }
    public TagWriterOptions withFloating( bool b ) {
        this.isFloating = b;
        return this;
    }
    public TagWriterOptions withAutomation( bool b ) {
        this.isAutomation = b;
        return this;
    }
    public TagWriterOptions withMyWordset( bool b ) {
        this.myWordset = b;
        return this;
    }
    public TagWriterOptions withJapan() {
        this.isJapan = true;
        return this;
    }
    public TagWriterOptions withDebugTitle() {
        this.hasDebugTitle = true;
        return this;
    }
    private bool supportHistory = true;
    private TagWriterOptions( string status, string label, FlashGrade flashGrade, bool isFloating ) {
        this.status = status;
        this.label = label;
        this.flashGrade = flashGrade;
        this.isFloating = isFloating;
    }
    public string getStatus() {
        return status;
    }
    public string getLabel() {
        return label;
    }
    public FlashGrade getGrade() {
        return flashGrade;
    }
    public float getShortRate() {
        return shortRate;
    }
    public int getMaxConCnt() {
        return maxConCnt;
    }
    public bool isWithoutIntro() {
        return withoutIntro;
    }
    public bool isWithoutStop() {
        return withoutStop;
    }

    public bool isMyWordset() {
        return myWordset;
    }

    public TagWriterOptions withWithoutStop( bool withoutStop ) {
        this.withoutStop = withoutStop;
        return this;
    }

    public bool isElementaryFlash() {
        return flashGrade != null && flashGrade == FlashGrade.ELEMENTARY;
    }
    public bool isMiddleFlash() {
        return flashGrade != null && flashGrade == FlashGrade.MIDDLE;
    }
    public bool isHighFlash() {
        return flashGrade != null && flashGrade == FlashGrade.HIGH;
    }

    /// <summary>
    /// Null-safe ordinal comparison of status codes: two nulls match, and null against a value does
    /// not.
    /// </summary>
    public bool equals( string status ) {
        if ( ( this.status == null && status == null ) || ( this.status != null && status != null && this.status.Equals( status ) ) )
            return true;
        return false;
    }

    /// <summary>
    /// Linear search of LIST in insertion order, returning the first match or null. A null value
    /// never matches, because every preset in LIST has a status code.
    /// </summary>
    public static TagWriterOptions get( string value ) {
        foreach ( TagWriterOptions option in TagWriterOptions.LIST ) {
            if ( option.equals( value ) )
                return option;
        }
        return null;
    }

    /// <summary>
    /// Returns "-" for unknown or null codes instead of null.
    /// </summary>
    public static string getLabel( string value ) {
        TagWriterOptions option = TagWriterOptions.get( value );
        if ( option != null )
            return option.getLabel();
        return "-";
    }

    /// <summary>
    /// Returns null, not false, when the argument is null; otherwise it compares status codes.
    /// </summary>
    public bool? equals( TagWriterOptions obj ) {
        if ( obj != null )
            return getStatus().Equals( obj.getStatus() );
        return null;
    }

    public override string ToString() {
        return status;
    }

    /// <summary>
    /// A null status falls back to FROM_PRECHECK, and an unknown one to ERROR. The grade is then
    /// written onto that shared preset.
    /// </summary>
    public static TagWriterOptions makeInstance( FlashGrade grade, string status ) {
        TagWriterOptions option = null;
        if ( status == null ) {
            option = FROM_PRECHECK;
        } else {
            option = TagWriterOptions.get( status );
            if ( option == null ) {
                option = TagWriterOptions.ERROR;
            }
        }
        return option.withGrade( grade );
    }

    /// <summary>
    /// Uses reference identity with the presets: G2 gives 2, G3 gives 3, and every other option,
    /// including G1, gives 1.
    /// </summary>
    public int getSetnum() {
        if ( this == TagWriterOptions.FROM_GUESS_AND_CHECK2 ) 
            return 2; 
       
        if ( this == TagWriterOptions.FROM_GUESS_AND_CHECK3 ) 
            return 3;
    
        return 1;
    }

    public bool IsJapan() {
        return isJapan;
    }
    /// <summary>
    /// Defined as the negation of the Japan flag, so every option not marked with withJapan counts
    /// as Korean.
    /// </summary>
    public bool isKorean() {
        return !isJapan;
    }
    public bool isShort() {
        return shortRate < 1;
    }
    public bool IsFloating() {
        return isFloating;
    }

    public bool IsAutomation() {
        return isAutomation;
    }

    public bool HasDebugTitle() {
        return hasDebugTitle;
    }
}
