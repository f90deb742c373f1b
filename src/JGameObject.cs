using Libs;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI object whose transparency acts on its Graphic children. The position, scale and frame getters
/// return fixed values, and their setters do nothing.
/// </summary>
public class JGameObject : JVisualObject
{

    public static readonly Color DEFAULT_JCOLOR = JColor.WHITE;
    public const string TAG = "JGameObject";

    protected Color color = DEFAULT_JCOLOR;

    protected Halign halign = Halign.CENTER;

    protected JSprite jsprite;

    protected string label;

    protected float fontSize;

    protected float label_x;

    protected float label_y;

    protected string error;

    /*--------------------------------------
	Get angle.
	@return Angle.
	----------------------------------------*/
    public override float getAngle()
    {
        return 0;
    }

    /*--------------------------------------
	Set angle.
	@param angle Angle.
	----------------------------------------*/
    public override void setAngle(float angle)
    {
    }

    /*--------------------------------------
    	Get cy2.
    	@return .
    	----------------------------------------*/
    public int getCy2()
    {
        return 0;
    }

    /*--------------------------------------
	Get frame no.
	@return Frame no.
	----------------------------------------*/
    public override float getFrame()
    {
        return 0;
    }

    /*--------------------------------------
	Set frame no.
	@param frame Frame no.
	----------------------------------------*/
    public override void setFrame(float frame)
    {
    }

    /*--------------------------------------
	Get motion indexes.
	@return Motion indexes.
	----------------------------------------*/
    public override int getMotion()
    {
        return 0;
    }

    /*--------------------------------------
	Set motion indexes.
	@param motion Motion indexes.
	----------------------------------------*/
    public override void setMotion(int motion)
    {
    }

    /*--------------------------------------
	Get Ox.
	@return Ox.
	----------------------------------------*/
    public override float getOx()
    {
        //代わりにGraphic以下をいじること
        return 0;
    }

    /*--------------------------------------
	Set Ox.
	@param ox Ox.
	----------------------------------------*/
    public void setOx(float ox)
    {
        //代わりにGraphic以下をいじること
    }

    /*--------------------------------------
	Get Oy.
	@return Oy.
	----------------------------------------*/
    public override float getOy()
    {
        //代わりにGraphic以下をいじること
        return 0;
    }

    /*--------------------------------------
	Set Oy.
	@param oy Oy.
	----------------------------------------*/
    public void setOy(float oy)
    {
        //代わりにGraphic以下をいじること
    }

    /*--------------------------------------
	Get scale X.
	@return Scale X.
	----------------------------------------*/
    public override float getScalex()
    {
        return 0;
    }

    /*--------------------------------------
	Get scale Y.
	@return Scale Y.
	----------------------------------------*/
    public override float getScaley()
    {
        return 0;
    }

    /*--------------------------------------
	Set scale X.
	@param scalex Scale X.
	----------------------------------------*/
    public override void setScalex(float scalex)
    {
    }

    /*--------------------------------------
	Set scale Y.
	@param scaley Scale Y.
	----------------------------------------*/
    public override void setScaley(float scaley)
    {
    }

    /*--------------------------------------
	Set scale X and Y.
	@param scale Scale X and Y.
	----------------------------------------*/
    public override void setScale(float scale)
    {
        this.setScalex(scale);
        this.setScaley(scale);
    }

    /*--------------------------------------
	Get visibility.
	@return Visibility.
	----------------------------------------*/
    public override bool isVisible()
    {
        // activeInHierarchy is false when any parent is inactive, unlike JButtonObject, which
        // checks only its own flag.
        return gameObject.activeInHierarchy;
    }

    /*--------------------------------------
	Set visibility.
	@param b Visibility.
	----------------------------------------*/
    public override void setVisible(bool b)
    {
    }

    float trans = 1f;
    List<Graphic> graphics = new List<Graphic>();

    public override float getTrans()
    {
        return trans;
    }

    /*--------------------------------------
	Set transparent.
	@param b Transparent.
	----------------------------------------*/
    public override void setTrans(float b)
    {
        trans = b;
        // Collected afresh on every call, including inactive children. Graphics added after the
        // last call keep their old alpha until the next call.
        graphics = new List<Graphic>(GetComponentsInChildren<Graphic>(true));
        for (var i = 0; i < graphics.Count; i++)
        {
            // Only alpha changes: setTrans(0.5) turns a color (1, 0, 0, 1) into (1, 0, 0, 0.5).
            // Values belong in the range 0 to 1.
            graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, trans);
        }
    }

    /*--------------------------------------
	Transparent is none.
	@return Transparent is none.
	----------------------------------------*/
    public bool isTransNone()
    {
        // Zero or any negative value counts as fully transparent.
        return trans <= 0;
    }

    /*--------------------------------------
	Get X.
	@return X.
	----------------------------------------*/
    public override float getX()
    {
        return 0;
    }

    /*--------------------------------------
	Set X.
	@param x X.
	----------------------------------------*/
    public override void setX(float x)
    {
    }

    /*--------------------------------------
	Get Y.
	@return Y.
	----------------------------------------*/
    public override float getY()
    {
        return 0;
    }

    /*--------------------------------------
	Set Y.
	@param y Y.
	----------------------------------------*/
    public override void setY(float y)
    {
    }

    /*--------------------------------------
	Add frame.
	@param value Add frame_value.
	----------------------------------------*/
    public override void addFrame(float value)
    {
    }

    /*--------------------------------------
	Add frame of loop.
	@param value Add frame_value.
	----------------------------------------*/
    public override void addFrameLoop(float value)
    {
    }
    public void setObject(JSprite jsprite, int type, float layer, float x, float y, int motion, int frame)
    {
        if (jsprite == null)
        {
            throw new System.ArgumentException("Invalid sprite. Please check your sprite path or data");
        }
        try
        {
            // Assigned before SetImage, so jsprite is kept even when the call below throws.
            this.jsprite = jsprite;
            // Needs a Libs.Sprite component on this GameObject. make meets this because
            // JSprite.make adds one. Without it, GetComponent returns null and the call ends in
            // ArgumentException.
            gameObject.GetComponent<Libs.Sprite>().SetImage(x, y, 0);
        }
        catch (System.NullReferenceException)
        {
            throw new System.ArgumentException("Please check the sprite file[" + jsprite.getName() + "]");
        }
    }

    public static JGameObject make(string objName, string filename, int type, float layer, float x, float y, int motion, int frame, Transform parent = null)
    {
        var sprite = Util.MakeComponent<JGameObject>(objName);
        var jsprite = JSprite.make(sprite.gameObject, filename);
        if (jsprite == null)
        {
            // Destroying the half-built object means a failed load leaves nothing behind, and
            // callers must handle the null. JSprite.make still throws for a null filename or an
            // unsupported extension.
            Object.Destroy(sprite.gameObject);
            return null;
        }
        if (parent != null)
        {
            // Assigning parent keeps the world position, as SetParent does by default.
            sprite.transform.parent = parent;
        }
        sprite.setObject(jsprite, type, layer, x, y, motion, frame);
        return sprite;
    }

    /*--------------------------------------
	Subtract frame.
	@param value Subtract frame_value.
	----------------------------------------*/
    public override void subFrame(float value)
    {
    }

    /*--------------------------------------
	Subtract loop frame.
	@param value Subtract frame_value.
	----------------------------------------*/
    public override void subFrameLoop(float value)
    {
    }

    /*--------------------------------------
	Animation has finished.
	@return If the animation has finished,it will be true.
	----------------------------------------*/
    public override bool isEndFrame()
    {
        return true;
    }

    /*--------------------------------------
	Can draw sprite?
	@return Can draw?
	----------------------------------------*/
    protected bool canDrawSprite()
    {
        // jsprite must already be set by setObject, otherwise this throws. getSprite is checked
        // before getTotal.
        return (jsprite.getSprite() != null) && (error == null) && (jsprite.getTotal() > 0) && isVisible();
    }

    /*--------------------------------------
	Can draw lablel?
	@return Can draw?
	----------------------------------------*/
    protected bool canDrawLabel()
    {
        return (label != null) && isVisible() && (!isTransNone());
    }


    /*--------------------------------------
	Draw sprite.
	----------------------------------------*/
    public void drawSprite()
    {
        processEffects();

        if (canDrawSprite() && !gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        canDrawLabel();
    }

    /*--------------------------------------
	Get sprite width.
	@return SpriteWidth.
	----------------------------------------*/
    public override int getSpriteWidth()
    {
        return 0;
    }

    /*--------------------------------------
	Get sprite height.
	@return SpriteHeight.
	----------------------------------------*/
    public override int getSpriteHeight()
    {
        return 0;
    }

    /*--------------------------------------
	Move.
	@param tx X destination.
	@param ty Y destination.
	@param tdistance Move to distance.
	@return End of the move.
	----------------------------------------*/
    public override bool moveToPos(float tx, float ty, float distance)
    {
        return true;
    }


    public override string ToString()
    {
        return toStringLocation();
    }

    public string toStringLocation()
    {
        return "name=" + name + ", x="
                + getX() + ", y=" + getY() + ", width="
                + getSpriteWidth() + "/";
    }
    /*--------------------------------------
	Get width.
	@return Width.
	----------------------------------------*/
    public override float getWidth()
    {
        return getSpriteWidth() * getScalex();
    }

    /*--------------------------------------
	Get height.
	@return Height.
	----------------------------------------*/
    public override float getHeight()
    {
        return getSpriteHeight() * getScaley();
    }
}
