/*
 * Picks the sprite that a network button shows for a path. setButtonAll asks getJSpriteResult to
 * classify the path, maps the result's mode to a SetImageResult and sets isTargetImage. When the
 * path is rejected, it installs the error sprite through the base setButton. getJSpriteResult
 * trims the path and returns an empty result both for null and for parseable paths.
 */
using Libs;
using UnityEngine;

public class JButtonObjectNW : JButtonObject
{

    /*
    * @param url URL
    * @e ArgumentException
    */
    public void downloadAsync(System.Uri url, long delay)
    {
        if (url == null)
        {
            throw new System.ArgumentException("URL is null.");
        }

    }

    /*--------------------------------------
	リソースをJContextに描画する
	----------------------------------------*/
    public override void drawSprite()
    {
        base.drawSprite();
    }

    /*--------------------------------------
	Get JSprite result.
	@param path Path.
	@param pathParser PathParser.
	@return JSpriteResult.
	----------------------------------------*/
    protected JSpriteResult getJSpriteResult(string path, PathParser pathParser)
    {
        // Trimming changes only this local copy; setButtonAll keeps its own untrimmed path and
        // parses that one later.
        path = path != null ? path.Trim() : path;
        if (path == null) {
            return JSpriteResult.makeEmpty();
        }
        try {
            pathParser.parseURL(path);
        } catch (System.UriFormatException e) {
            MonoBehaviour.print(e.StackTrace);
            var error = "url is invalid";
            return JSpriteResult.makeError(error);
        }
        // A path that parses also gets an empty result, so setButtonAll treats it like a null path
        // and takes its OK branch.
        return JSpriteResult.makeEmpty();
    }
    /// <summary>
    /// Set true only in setButtonAll's OK branch; the error, download and malformed branches set it
    /// false.
    /// </summary>
    protected bool isTargetImage = true;
    /*--------------------------------------
	Set button object.
	@param path Path.
	@param delay delay.
	@param object_layer object_layer.
	@param x X.
	@param y Y.
	@param backgroundSprite BackgroundSprite.
	@param loadingSprite LoadingSprite.
	@param errorSprite ErrorSprite.
	@return SetImageResult.
	----------------------------------------*/
    public SetImageResult setButtonAll(string path, PathParser pathParser,
                        long delay, int object_layer, float x, float y,
                        JSprite backgroundSprite, JSprite loadingSprite, JSprite errorSprite)
    {
        JSprite js = null;
        JSpriteResult jsr = this.getJSpriteResult(path, pathParser);

        SetImageResult sir;
        if (jsr.isError()) {
            js = errorSprite;
            isTargetImage = false;
            sir = SetImageResult.ERROR;
        } else if (jsr.isDownAsync()) {
            try {
                // Building the Uri checks the path's form; a UriFormatException moves the outcome
                // to the error sprite and MALFORMED_URL.
                System.Uri url = new System.Uri(path);

                isTargetImage = false;
                sir = SetImageResult.DOWN_ASYNC;
            } catch (System.UriFormatException) {
                js = errorSprite;
                Log.e(TAG, "url is not valid[" + path + "]");
                isTargetImage = false;
                sir = SetImageResult.MALFORMED_URL;
            }
        } else {
            isTargetImage = true;
            sir = SetImageResult.OK;
        }
        // js is set only in the error and malformed branches, and stays null there if errorSprite
        // was null. When set, it is installed with type 2 and motion 0.
        if (js != null) {
            this.setButton(js, 2, object_layer, x, y, 0);
        } else {

            Log.d(TAG, "sprite is null.");
        }

        return sir;
    }
}
