using Libs;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button wrapper whose position, scale, rotation and visibility all act on the ButtonObject
/// component held in buttonObject. The label fields are only stored here.
/// </summary>
public class JButtonObject : JVisualObject
{

    public static readonly Color DEFAULT_JCOLOR = Color.white;
    public const string TAG = "JButtonObject";
    public const float DEFAULT_FONTSIZE = 25f;

    protected Color color = DEFAULT_JCOLOR;
    protected float fontSize = DEFAULT_FONTSIZE;
    protected Halign halign = Halign.CENTER;
    protected ButtonObject buttonObject;

    protected JSprite jsprite;

    protected string label;

    protected float label_x;

    protected float label_y;

    protected string error;

    void Awake()
    {
        //componentが見つからなかったらつける
        buttonObject = GetComponent<ButtonObject>();
        if (buttonObject == null)
        {
            // The component added here becomes buttonObject, which every transform getter and
            // setter below dereferences.
            buttonObject = gameObject.AddComponent<ButtonObject>();
        }
    }

    /*--------------------------------------
	Label buttonObject
	----------------------------------------*/
    public void setLabelFont(String label)
    {
        // Places the label at 0,0 in white at the default size. The null alignment keeps the
        // current halign.
        setLabelFont(0, 0, DEFAULT_JCOLOR, DEFAULT_FONTSIZE, label, null);
    }

    /*--------------------------------------
	Label buttonObject
	----------------------------------------*/
    public void setLabelFont(string colorname, float fontSize, string label, Halign halign)
    {
        setLabelFont(0, 0, JColor.get(colorname, Color.white), fontSize, label, halign);
    }

    /*--------------------------------------
	Label buttonObject.
	----------------------------------------*/
    public void setLabelFont(Color color, float fontSize, string label, Halign halign)
    {
        setLabelFont(0, 0, color, fontSize, label, halign);
    }

    /*--------------------------------------
	Label buttonObject.
	----------------------------------------*/
    public void setLabelFont(float label_x, float label_y, Color color, float fontSize, string label, Halign halign)
    {
        this.label_x = label_x;
        this.label_y = label_y;
        this.color = color;
        this.fontSize = fontSize;
        this.label = label;
        // A null halign leaves the current alignment, which starts as CENTER.
        if (halign != null)
        {
            this.halign = halign;
        }
    }

    public void setLabelFontSize(float fontSize)
    {
        this.fontSize = fontSize;
    }

    public void setLabelFontColor(Color color)
    {
        this.color = color;
    }

    /// <summary>
    /// Multiplies the current size, so rates compound. For example, 25 scaled by 1.2 twice becomes
    /// 36, not 30.
    /// </summary>
    public void setLabelFontRate(float fontSizeRate)
    {
        var before = fontSize;
        fontSize = fontSize * fontSizeRate;
        Log.d(TAG, "fontSizeRate=" + fontSizeRate + ", fontSize: " + before + " ==> " + fontSize);
    }

    public float getFontSize()
    {
        return fontSize;
    }

    public void setFontSize(float fontSize)
    {
        this.fontSize = fontSize;
    }

    public void setHalign(Halign halign)
    {
        this.halign = halign;
    }

    public Halign getHalign()
    {
        return halign;
    }

    public void setLabel(String label)
    {
        this.label = label;
    }

    public String getLabel()
    {
        return label;
    }

    /*--------------------------------------
	JSprite
	----------------------------------------*/
    public JSprite getJSprite()
    {
        // Created from the button's pattern on the first call and then cached. setButton replaces
        // the cache, but a later change of pattern is not picked up here.
        if (jsprite == null)
        {
            jsprite = new JSprite(buttonObject.pattern);
        }
        return jsprite;
    }


    /*--------------------------------------
	ButtonObject.
	@return ButtonObject.
	----------------------------------------*/
    public Button getButtonObject()
    {
        return buttonObject;
    }

    /*--------------------------------------
	Get angle.
	@return Angle.
	----------------------------------------*/
    public override float getAngle()
    {
        return buttonObject.transform.localEulerAngles.z;
    }

    /*--------------------------------------
	Set angle.
	@param angle Angle.
	----------------------------------------*/
    public override void setAngle(float angle)
    {
        // Replaces the current z rotation, so calling setAngle(10) twice leaves the button
        // turned by 10 degrees.
        var euler = buttonObject.transform.localEulerAngles;
        euler.z = angle;
        buttonObject.transform.localEulerAngles = euler;
    }

    /*--------------------------------------
	Get frame No.
	@return Frame No.
	----------------------------------------*/
    public override float getFrame()
    {
        return 0;
    }

    /*--------------------------------------
	Set frame No.
	@param frame Frame No.
	----------------------------------------*/
    public override void setFrame(float frame)
    {

    }

    /*--------------------------------------
	Frame No toggle.
	----------------------------------------*/
    public void setFrameToggle()
    {
        setFrameToggle(0, 1);
    }

    /*--------------------------------------
	Frame No toggle.
	@param frame1 Frame No.
	@param frame2 Frame No.
	----------------------------------------*/
    public void setFrameToggle(int frame1, int frame2)
    {
        // Uses frame1 unless the current frame already equals it, so repeated calls alternate
        // between the pair.
        this.setFrame(getFrame() == frame1 ? frame2 : frame1);
    }

    /*--------------------------------------
	Get motion .
	@return Motion indexes.
	----------------------------------------*/
    public override int getMotion()
    {
        return 0;
    }

    /*--------------------------------------
	Set motion.
	@param motion Motion indexes.
	----------------------------------------*/
    public override void setMotion(int motion)
    {

    }

    /*--------------------------------------
	Get ox.
	@return Center X.
	----------------------------------------*/
    public override float getOx()
    {
        return 0;
    }

    /*--------------------------------------
	Set ox.
	@param ox Center X.
	----------------------------------------*/
    public void setOx(float ox)
    {

    }

    /*--------------------------------------
	Get oy.
	@return Center X.
	----------------------------------------*/
    public override float getOy()
    {
        return 0;
    }

    /*--------------------------------------
	Set oy.
	@param oy Center Y.
	----------------------------------------*/
    public void setOy(float oy)
    {

    }

    /*--------------------------------------
	Get scale X.
	@return Scale X.
	----------------------------------------*/
    public override float getScalex()
    {
        return buttonObject.transform.localScale.x;
    }

    /*--------------------------------------
	Get scale Y.
	@return Scale Y.
	----------------------------------------*/
    public override float getScaley()
    {
        return buttonObject.transform.localScale.y;
    }

    /*--------------------------------------
	Set scale X.
	@param scalex Scale X.
	----------------------------------------*/
    public override void setScalex(float scalex)
    {
        // localScale is a struct returned by value, so a copy has to be edited and assigned back.
        // Writing localScale.x directly does not compile.
        var scale = buttonObject.transform.localScale;
        scale.x = scalex;
        buttonObject.transform.localScale = scale;
    }

    /*--------------------------------------
	Set scale Y.
	@param scaley Scale Y.
	----------------------------------------*/
    public override void setScaley(float scaley)
    {
        var scale = buttonObject.transform.localScale;
        scale.y = scaley;
        buttonObject.transform.localScale = scale;
    }

    /*--------------------------------------
	Set scale.
	@param scale Scale.
	----------------------------------------*/
    public override void setScale(float scale)
    {
        this.setScalex(scale);
        this.setScaley(scale);
    }

    /*--------------------------------------
	Get visible.
	@return Visible.
	----------------------------------------*/
    public bool isShow()
    {
        return true;
    }

    /*--------------------------------------
	Get visible.
	@return Visible.
	----------------------------------------*/
    public override bool isVisible()
    {
        // activeSelf ignores parents, so a button under an inactive parent still reports visible.
        return buttonObject.gameObject.activeSelf;
    }

    /*--------------------------------------
	Set visible.
	@param b Visible.
	----------------------------------------*/
    public void setShow(bool b)
    {
        setVisible(b);
    }

    /*--------------------------------------
	Set visible.
	@param b Visible.
	----------------------------------------*/
    public override void setVisible(bool b)
    {
        buttonObject.gameObject.SetActive(b);
    }

    /*--------------------------------------
	Set transparent.
	@param b Visible.
	----------------------------------------*/
    public override void setTrans(float b)
    {

    }

    public override float getTrans()
    {
        return 0f;
    }

    /*--------------------------------------
	Get transparent.
	@return Transparent.
	----------------------------------------*/
    public bool isTransAll()
    {
        return true;
    }

    /*--------------------------------------
	Get transparent.
	@return Transparent.
	----------------------------------------*/
    public bool isTransNone()
    {
        return true;
    }

    /*--------------------------------------
	Get X.
	@return X.
	----------------------------------------*/
    public override float getX()
    {
        // Once the button has its pattern, reads the pattern, which setX, setY and setXYAll move.
        return buttonObject.pattern != null ? buttonObject.pattern.rectTransform.position.x : buttonObject.transform.localPosition.x;
    }

    /*--------------------------------------
	Get Y.
	@return Y.
	----------------------------------------*/
    public override float getY()
    {
        return buttonObject.pattern != null ? Util.CalcY(buttonObject.pattern.rectTransform, buttonObject.pattern.rectTransform.position.y) : buttonObject.transform.localPosition.y;
    }

    /*--------------------------------------
	Set X.
	@param x X.
	----------------------------------------*/
    public override void setX(float x)
    {
        //setXでButtonのpatternが作られてないとモーション失敗するので、Sprite元になるJButtonObjectの生存確認
        //buttonObjectは透明でオブジェクトにくっついてるので更新されない

        Scenegleton<CoroutineManager>.Instance.StartCoroutine(DelaySetX(x));
    }
    /// <summary>
    /// Waits until the pattern exists, then moves it. If the pattern never appears, the coroutine
    /// keeps waiting. It runs on the CoroutineManager, so setX returns before the move happens.
    /// </summary>
    private IEnumerator DelaySetX(float x)
    {
        yield return new WaitWhile(() => { return buttonObject.pattern == null; });
        // Keeps the pattern's world y as read when the wait ends, not when setX was called.
        buttonObject.pattern.SetXY(x, buttonObject.pattern.rectTransform.position.y);
    }
    /*--------------------------------------
	Set Y.
	@param y Y.
	----------------------------------------*/
    public override void setY(float y)
    {
        //setXでButtonのpatternが作られてないとモーション失敗するので、Sprite元になるJButtonObjectの生存確認
        //buttonObjectは透明でオブジェクトにくっついてるので更新されない
        Scenegleton<CoroutineManager>.Instance.StartCoroutine(DelaySetY(y));
    }
    private IEnumerator DelaySetY(float y)
    {
        yield return new WaitWhile(() => { return buttonObject.pattern == null; });
        // Mirrors DelaySetX: x is taken from the pattern's world position at the moment of the
        // move.
        buttonObject.pattern.SetXY(buttonObject.pattern.rectTransform.position.x, y);
    }
    /*--------------------------------------
	Set X, Y.
	@param x X.
	@param y Y.
	----------------------------------------*/
    public virtual void setXYAll(float x, float y)
    {
        //setXでButtonのpatternが作られてないとモーション失敗するので、Sprite元になるJButtonObjectの生存確認
        //buttonObjectは透明でオブジェクトにくっついてるので更新されない
        Scenegleton<CoroutineManager>.Instance.StartCoroutine(DelaySetXY(x, y));
    }
    private IEnumerator DelaySetXY(float x, float y)
    {
        yield return new WaitWhile(() => { return buttonObject.pattern == null; });
        buttonObject.pattern.SetXY(x, y);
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

    public void setButton(Libs.Sprite sprite, int type, int layer, float x, float y, int motion, UnityEngine.Events.UnityAction action = null)
    {
        // A null sprite is rejected by the JSprite constructor with ArgumentException, before the
        // null check in the overload below is reached.
        setButton(new JSprite(sprite), type, layer, x, y, motion, action);

    }

    /*--------------------------------------
	Set object.
	@param jsprite JSprite.
	@param type Sprite-type (TYPE_JSPRITE or TYPE_FILENAME).
	@param layer Layer.
	@param x X.
	@param y Y.
	@param motion Motion indexes (TYPE_INDEXES only).
	@param frame Frame No (TYPE_FRAME only).
	@exception ArgumentException, NullReferenceException
	----------------------------------------*/
    public void setButton(JSprite jsprite, int type, int layer, float x, float y, int motion, UnityEngine.Events.UnityAction action = null)
    {
        if (jsprite == null)
        {
            throw new ArgumentException("Invalid sprite. Please check your sprite path or data");
        }
        try
        {
            // Assigned before SetButton, so the cached JSprite is replaced even when SetButton
            // then fails.
            this.jsprite = jsprite;
            buttonObject.SetButton(jsprite.getSprite(), type, layer, x, y, motion, action);
        }
        catch (System.NullReferenceException)
        {
            // A null reference inside SetButton reaches callers as ArgumentException, the same
            // type thrown for a null jsprite.
            throw new ArgumentException("Please check the sprite file[" + jsprite.getName() + "]");
        }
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
        // buttonObject is tested first because isVisible dereferences it. Any recorded error keeps
        // the sprite from drawing.
        return (buttonObject != null) && (error == null) && (buttonObject.pattern != null) && isVisible();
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
    public virtual void drawSprite()
    {
        // Effects run on every call, even when nothing is drawn.
        this.processEffects();
        if (canDrawSprite())
        {
            //Draw sprite
            try
            {
                // The float layer is truncated toward zero, so 2.7 draws on layer 2 and -2.7 on
                // layer -2.
                buttonObject.DrawSprite((int)getLayer());
            }
            catch (NullReferenceException e)
            {
                // The stored error makes canDrawSprite false on later calls. Nothing in this class
                // clears it, so one failure stops drawing from then on.
                error = "Error occurs when drawSprite(GameInfo) of " + ToString() + ", " + e.Message;
                Log.e(TAG, error);
            }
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
	Get layer.
	@return Layer.
	----------------------------------------*/
    public float getLayer()
    {
        return buttonObject.layer;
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

    /*--------------------------------------
	Make JButtonObject object.
	@param jcontext JContext.
	@param filename Filename.
	@param type TYPE_JSPRITE or TYPE_FILENAME.
	@param layer Layer (-100 similar background 100 similar foreground).
	@param x X.
	@param y Y.
	@param motion TYPE_INDEXES: Motion indexes (never null)
				TYPE_FRAME: Frame No (never null)
				Others: null
	@return JButtonObject.
	@exception ArgumentException, NullReferenceException
	----------------------------------------*/
    public static JButtonObject make(string objName, string filename, int type, int layer, float x, float y, int motion, Transform parent = null, UnityEngine.Events.UnityAction action = null)
    {
        // Creates a new GameObject named objName that carries this component. JSprite.make then
        // adds a Libs.Sprite to that same object.
        var sprite = Util.MakeComponent<JButtonObject>(objName);
        var jsprite = JSprite.make(sprite.gameObject, filename);
        if (jsprite == null)
        {
            // Unlike JGameObject.make, a failed sprite throws here instead of returning null.
            throw new ArgumentException("Cannnot make jsprite from (" + filename + ")");
        }
        if (parent != null)
        {
            // SetParent keeps the current world position by default. The x and y below are applied
            // afterwards, through setButton.
            sprite.transform.SetParent(parent);
        }
        sprite.setButton(jsprite, type, layer, x, y, motion, action);
        return sprite;
    }

    public void release()
    {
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
