using Libs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps one Libs.Sprite and loads either an .spr sprite or a plain image into it.
/// </summary>
public class JSprite
{
    private Libs.Sprite sprite;

    const int LOAD_FROM_NONE = 0;

    const int LOAD_FROM_SPRITE = 1;

    const int LOAD_FROM_BITMAP = 2;

    const int LOAD_FROM_HTTP = 3;

    const int LOAD_FROM_FILE = 4;

    private int loadFrom;

    public const string MOTION_DEL = ",";

    /*--------------------------------------
	Constructor.
	@param GameObject.
	----------------------------------------*/
    public JSprite(GameObject jcontext) : this(jcontext.AddComponent<Libs.Sprite>(), true)
    {

    }

    /*--------------------------------------
	Constructor.
	@param sprite Libs.Sprite
	----------------------------------------*/
    public JSprite(Libs.Sprite sprite) : this(sprite, true)
    {

    }

    private bool globalFade = true;

    /*----------------------------------r----------
	Constructor.
	@param sprite Libs.Sprite
	@param globalFade Global fade.
	----------------------------------------*/
    public JSprite(Libs.Sprite sprite, bool globalFade)
    {
        // Every wrapper needs a sprite, because getSprite, getTotal and the loaders dereference it
        // without further checks.
        if (sprite == null)
        {
            throw new System.ArgumentException("Sprite is null.");
        }
        this.sprite = sprite;
        this.globalFade = globalFade;
    }

    /*--------------------------------------
	Get libs.sprite.
	@return Libs.sprite.
	----------------------------------------*/
    public Libs.Sprite getSprite()
    {
        return sprite;
    }

    /*--------------------------------------
	Get total.
	@return Total.
	----------------------------------------*/
    public int getTotal()
    {
        return sprite.Total;
    }

    /*--------------------------------------
	Get width.
	@return Width.
	----------------------------------------*/
    public int getImgWidth()
    {
        return 0;
    }

    /*--------------------------------------
	Get height.
	@return Height.
	----------------------------------------*/
    public int getImgHeight()
    {
        return 0;
    }

    /*--------------------------------------
	Get sprite name.
	@return Sprite name.
	----------------------------------------*/
    public string getName()
    {
        return "";
    }

    /*--------------------------------------
	Set sprite_name.
	@param. sprite_name Sprite_Name.
	@return true/false.
	----------------------------------------*/
    public bool loadSprite(string sprite_name)
    {
        loadFrom = LOAD_FROM_SPRITE;
        return sprite.LoadSprite(sprite_name);
    }

    /*--------------------------------------
	Load bitmap.
	@param png_file The image file(PNG).
	----------------------------------------*/
    public void loadBitmap(string png_file)
    {
        loadFrom = LOAD_FROM_BITMAP;
        sprite.LoadBitmap(png_file);
    }

    /*--------------------------------------
	Put image.
	@param x Draw X.
	@param y Draw Y.
	@e NullReferenceException.
	----------------------------------------*/
    public void putImage(float x, float y)
    {
        try
        {
            // A missing image surfaces as NullReferenceException with this message. The original
            // stack trace is not kept.
            sprite.PutImage(x, y);
        }
        catch (System.NullReferenceException)
        {
            throw new System.NullReferenceException("Sprite image is not setting.");
        }
    }

    /*--------------------------------------
	Make JSprite object.
	@param jcontext JContext.
	@param filename Filename.
	@return JSprite.
	@exception ArgumentException.
	@exception NullReferenceException.
	----------------------------------------*/
    public static JSprite make(GameObject jcontext, string filename)
    {
        if (jcontext == null)
        {
            throw new System.ArgumentException("JContext is null.");
        }

        if (filename == null)
        {
            throw new System.ArgumentException("FileName is null.");
        }

        // The constructor adds a new Libs.Sprite component to jcontext on every call, including
        // calls that end in null or an exception.
        JSprite js = new JSprite(jcontext);
        string tmp = filename.Trim();
        // The sprite test comes first. A path without a dot fails it and then loads as a bitmap,
        // because isNormalImage accepts it.
        if (JContext.isSpriteImage(tmp))
        {     //sprファイル
            js.loadSprite(filename);
            // An .spr that loads zero entries counts as a failure and yields null.
            if (js.getTotal() == 0)
            {
                return null;
            }
        }
        else if (JContext.isNormalImage(tmp))
        {    //NORMAL
            try
            {
                js.loadBitmap(filename);
            }
            catch (System.NullReferenceException)
            {
                return null;
            }

        }
        else
        {                  //対応してない
            // Unsupported extensions throw here, whereas makeSpriteFromAssets logs them and
            // returns null.
            throw new System.ArgumentException(
                    "File Extension is invalid (" + filename + ")");
        }

        return js;
    }

    /*--------------------------------------
	Make JSprite object from Assets.
	@param jcontext JContext.
	@param path Path.
	@return JSprite.
	@exception ArgumentException.
	@exception NullReferenceException.
	----------------------------------------*/
    public static JSprite makeFromAssets(GameObject jcontext, string path)
    {
        var sprite = makeSpriteFromAssets(jcontext, path);
        if (sprite == null)
        {
            return null;
        }
        return new JSprite(sprite);
    }

    /*--------------------------------------
	Make sprite object from Assets.
	@param jcontext JContext.
	@param path Path.
	@return  Sprite.
	@exception ArgumentException.
	@exception NullReferenceException.
	----------------------------------------*/
    public static Libs.Sprite makeSpriteFromAssets(GameObject jcontext, string path)
    {
        // Null and empty are rejected, but a path of only spaces passes this check.
        if (string.IsNullOrEmpty(path))
        {
            throw new System.ArgumentException("path is null or empty.");
        }

        // Added before the path is checked, so the component stays on jcontext even when null is
        // returned.
        var sprite = jcontext.AddComponent<Libs.Sprite>();

        // A single leading slash is dropped before trimming. For "/chara/a.spr,1,2" the comma
        // split below then leaves "chara/a.spr".
        string tmp = path.StartsWith("/") ? path.Substring(1).Trim() : path.Trim();
        string[] splited_tmp = tmp.Split(MOTION_DEL.ToCharArray());
        // Only the part before the first comma is used, and anything after it is dropped.
        if (splited_tmp.Length >= 2)
        {
            tmp = splited_tmp[0];
        }

        if (JContext.isSpriteImage(tmp))
        {     //sprファイル
            sprite.LoadSprite(tmp);
            if (sprite.Total == 0)
            {
                return null;
            }
        }
        else if (JContext.isNormalImage(tmp))
        {    //NORMAL
            try
            {
                sprite.LoadBitmap(tmp);
            }
            catch (System.NullReferenceException)
            {
                return null;
            }
        }
        else
        {                  //対応してない
            // Logged rather than thrown, so callers of makeFromAssets only ever see null here.
            UnityEngine.Debug.Log("File Extension is invalid (" + path + ")");
            return null;
        }

        return sprite;
    }
}
