using UnityEngine;

/// <summary>
/// Outcome of resolving an image: OK, pending download, error or empty, with an optional texture
/// and error text. Both constructors are private, so instances come only from the static make
/// methods.
/// </summary>
public class JSpriteResult
{
    private const int MODE_OK=0;
    private const int MODE_DOWN_ASYNC=1;
    private const int MODE_ERROR=2;
    private const int MODE_EMPTY=3;

    private Texture2D jsprite;
    private int mode;
    private string error;

    /*--------------------------------------
	Get mode.
	@return Mode.
	----------------------------------------*/
    string getMode() {
        // Checks run in the order OK, DownAsync, Error. Any other mode, including empty, reports
        // "Unknown".
        if (isOK()) {
            return "OK";
        } else if (isDownAsync()) {
            return "DownAsync";
        } else if (isError()) {
            return "Error";
        }
        return "Unknown";
    }

    /*--------------------------------------
	Get JSprite.
	@return JSprite.
	----------------------------------------*/
    public Texture2D getJSprite() {
        return jsprite;
    }

    /*--------------------------------------
	Get error.
	@return Error.
	----------------------------------------*/
    public string getError() {
        return error;
    }

    /*--------------------------------------
	Is OK.
	@return Mode==MODE_OK.
	----------------------------------------*/
    public bool isOK() {
        return mode==MODE_OK;
    }

    /*--------------------------------------
	Is down async.
	@return Mode==MODE_DOWN_ASYNC.
	----------------------------------------*/
    public bool isDownAsync() {
        return mode==MODE_DOWN_ASYNC;
    }

    /*--------------------------------------
	Is error.
	@return Mode==MODE_ERROR.
	----------------------------------------*/
    public bool isError() {
        return mode==MODE_ERROR;
    }

    /*--------------------------------------
	If empty.
	@return Jsprite==null and error==null.
	----------------------------------------*/
    public bool isEmtpy() {
        return mode==MODE_EMPTY;
    }

    /*--------------------------------------
	Make object when JSprite null or success JSprite.
	@param jsprite JSprite.
	@return null.
	----------------------------------------*/
    public static JSpriteResult makeOkOrError(JSprite jsprite) {
        return null;
    }

    /*--------------------------------------
	Make error object.
	@return null.
	----------------------------------------*/
    public static JSpriteResult makeError(string error) {
        return null;
    }

    /*--------------------------------------
	Make empty object.
	@return JSpriteResult.
	----------------------------------------*/
    public static JSpriteResult makeEmpty() {
        // An empty result carries neither a texture nor error text.
        return new JSpriteResult(MODE_EMPTY, null);
    }

    /*--------------------------------------
	Constructor when JSprite is not downloaded.
	@param JSprite JSprite.
	@param mode Mode.
	----------------------------------------*/
    private JSpriteResult(int mode, Texture2D jsprite):this(mode, jsprite, null) {

    }

    /*--------------------------------------
	Constructor when JSprite is not downloaded.
	@param JSprite JSprite.
	@param mode Mode.
	@param error
	----------------------------------------*/
    private JSpriteResult(int mode, Texture2D jsprite, string error) {
        // mode is expected to be one of the MODE_ constants, because the is-predicates compare it
        // by equality.
        this.mode=mode;
        this.jsprite=jsprite;
        this.error=error;
    }

    /*--------------------------------------
	To string.
	@return String.
	----------------------------------------*/
    public override string ToString() {
        return getMode();
    }
}
