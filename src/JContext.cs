using Libs;
using Sdk;
using UnityEngine;

public class JContext : Singleton<JContext>
{

    public Activity activity;
    private float screenXextendRate = 0;
    private float screenYextendRate = 0;

    public JContext()
    {
        // Both rates are fixed when the singleton is built, so later changes in GameInfo do not
        // update them. Example: ScreenX 1000 and ScreenY 4000 against ScreenXsize 500 and
        // ScreenYsize 1000 give (4000/1000)/(1000/500) = 4/2 = 2. All four values must be nonzero.
        screenXextendRate = (Singleton<GameInfo>.Instance.ScreenY / Singleton<GameInfo>.Instance.ScreenX) / (Singleton<GameInfo>.Instance.ScreenYsize / Singleton<GameInfo>.Instance.ScreenXsize);
        // This is algebraically the inverse of the X rate, so the two multiply to 1. In the
        // example above it is 0.5.
        screenYextendRate = (Singleton<GameInfo>.Instance.ScreenX / Singleton<GameInfo>.Instance.ScreenY) / (Singleton<GameInfo>.Instance.ScreenXsize / Singleton<GameInfo>.Instance.ScreenYsize);
    }

    public float getScreenXextendRate()
    {
        return screenXextendRate;
    }

    public float getScreenYextendRate()
    {
        return screenYextendRate;
    }

    public float width()
    {
        return Singleton<GameInfo>.Instance.ScreenX;
    }

    public float height()
    {
        return Singleton<GameInfo>.Instance.ScreenY;
    }

    /*--------------------------------------
	Draw box.
	@param point1 Draing position.
	@param point2 Draing position.
	@param alpha Alpha[0-255].
	@param alpha lineWidth.
	----------------------------------------*/
    public void drawBox(Vector2 point1, Vector2 point2, Color jcolor, float alpha, float lineWidth)
    {

    }

    /*--------------------------------------
	Draw box.
	@param point1 Draing position.
	@param point2 Draing position.
	@param alpha Alpha[0-255].
	@param alpha lineWidth.
	----------------------------------------*/
    public void drawBoxDiagonal(Vector2 point1, Vector2 point2, Color jcolor, float alpha, float lineWidth)
    {

    }


    /*--------------------------------------
    	Is normal image?
    	@param path Path.
    	@return Is normal image?
    	----------------------------------------*/
    public static bool isNormalImage(string path)
    {
        if (path == null)
        {
            return false;
        }
        // Only the text after the last dot counts. "a.b/c" yields "b/c" and is rejected, and
        // "img." yields an empty extension and is rejected.
        var i = path.LastIndexOf(".");
        if (i < 0)
        {   //拡張子がないものは標準画像とする
            return true;
        }
        return isNormalImageExt(path.Substring(i + 1));
    }

    /*--------------------------------------
    	Is normal image?
    	@param ext ext.
    	@return Is normal image?
    	----------------------------------------*/
    private static bool isNormalImageExt(string ext)
    {
        if (ext == null)
        {
            return false;
        }
        // The comparison is case-sensitive, so "PNG" or "Jpg" is not a normal image.
        return
                ext.Equals("png") ||
                ext.Equals("jpg") ||
                ext.Equals("jpeg") ||
                ext.Equals("gif");
    }

    /*--------------------------------------
    	Is sprite image?
    	@param path Path.
    	@return Is sprite image?
    	----------------------------------------*/
    public static bool isSpriteImage(string path)
    {
        if (path == null)
        {
            return false;
        }
        var i = path.LastIndexOf(".");
        if (i < 0)
        {
            // Unlike isNormalImage, a path with no dot is never a sprite, so JSprite.make loads
            // such paths as bitmaps.
            return false;
        }
        return isSpriteImageExt(path.Substring(i + 1));
    }

    /*--------------------------------------
    	Is sprite image?
    	@param ext ext.
    	@return Is sprite image?
    	----------------------------------------*/
    private static bool isSpriteImageExt(string ext)
    {
        if (ext == null)
        {
            return false;
        }
        return
                ext.Equals("spr");
    }
}
