using Libs;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Plain holder of label settings, not a component. make returns a Unity Text, not a JLabel.
/// </summary>
public class JLabel
{
    protected bool visible = true;

    protected Color color;

    protected float fontSize;

    protected string label;

    protected Halign halign;

    protected float ox;

    protected float oy;

    protected float x;

    protected float y;

    /*--------------------------------------
	Set properties.
	@param x X.
	@param y Y.
	@color color Color.
	@fontSize fontSize Font size.
	@label label Label.
	@halign halign Horizon align.
	----------------------------------------*/
    public void setAll(float x, float y, Color color,
    float fontSize, string label, Halign halign)
    {
        this.color = color;
        this.fontSize = fontSize;
        this.label = label;
        this.halign = halign;
    }

    /*--------------------------------------
	Set properties.
	@param x X.
	@param y Y.
	@color color Color.
	@fontSize fontSize Font size.
	@label label Label.
	@halign halign Horizon align.
	@valign valign Vertical align.
	----------------------------------------*/
    public void setAll(float x, float y, Color color,
            float fontSize, string label, Halign halign,
            Valign valign)
    {
    }

    /*--------------------------------------
	Make JLabel
	@param jcontect JContext.
	@param x X.
	@param y Y.
	@param s Label.
	@param curs Cursor.
	@return JLabel.
	----------------------------------------*/
    public static Text make(GameObject jcontext, float x, float y, Color color, float fontSize, string label, Halign halign)
    {
        // Adds a new Text on each call and applies none of the other arguments. Unity allows only
        // one Graphic per GameObject, so this returns null when jcontext already has a Text or
        // Image.
        return jcontext.AddComponent<Text>();
    }
    /*--------------------------------------
	Make JLabel
	@param jcontect JContext.
	@param x X.
	@param y Y.
	@param s Label.
	@param curs Cursor.
	@return JLabel.
	----------------------------------------*/
    public static UnityEngine.UI.Text make(GameObject jcontext, float x, float y, Color color, float fontSize, string label, Halign halign, Valign valign)
    {
        return jcontext.AddComponent<UnityEngine.UI.Text>();
    }
    public string getLabel()
    {
        return label;
    }
}
