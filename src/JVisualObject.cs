/*
 * Base for a sprite-like MonoBehaviour: subclasses supply position, scale, frame and size, while
 * the shared code keeps a list of named effects and derives scale from target pixel sizes. Effects
 * are added at once under a lock, but removal is deferred: removeEffect only queues, and a later
 * processEffects call takes the queued effects out of the list. setWidthHeight routes a target
 * size through one of the ImageProportion modes, which all end in setWidth and setHeight and so in
 * the subclass's setScalex and setScaley.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;


public abstract class JVisualObject : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances: raised for each effect added and lowered for each effect queued for
	/// removal.
	/// </summary>
	public static int effectcnt;
	private const string TAG = "controls";
	public enum ImageProportion { NONE, FIXED_HEIGHT, FIXED_WIDTH, REDUCE, EXPAND }
	public abstract bool isVisible();
	public abstract void setVisible(bool b);
	public abstract float getScalex();
	public abstract float getScaley();
	public abstract void setScalex(float scalex);
	public abstract void setScaley(float scaley);
	public abstract void setScale(float scale);
	public abstract void setTrans(float b);
	public abstract float getTrans();
	public abstract void addFrame(float value);
	public abstract void addFrameLoop(float value);
	public abstract void subFrame(float value);
	public abstract void subFrameLoop(float value);
	public abstract float getX();
	public abstract float getY();

	public abstract void setX(float x);
    public abstract void setY(float y);
	public abstract float getOx();
    public abstract float getOy();
    public abstract void setAngle(float angle);
	public abstract float getAngle();
	/// <summary>
	/// Guards effect_list in addEffect, stopEffects and processEffects; the other list methods read
	/// the list without taking this lock.
	/// </summary>
	readonly object lockObject = new object();
	public abstract bool moveToPos(float tx, float ty, float distance);
	public abstract float getWidth();
	public abstract float getHeight();
	public abstract int getMotion();
	public abstract void setMotion(int motion);
	
	public abstract float getFrame();
	public abstract void setFrame(float frame);
	public abstract bool isEndFrame();
	public abstract int getSpriteWidth();
	public abstract int getSpriteHeight();

	protected List<JEffect> effect_list;
	/// <summary>
	/// Effects waiting to be taken out of effect_list by processEffects.
	/// </summary>
	protected List<JEffect> removing_effect_list;
	/// <summary>
	/// Scale last derived by setWidth and setHeight; starts at 1, and hasOriginalScale compares the
	/// current scale against it.
	/// </summary>
	protected float oscalex = 1;
	protected float oscaley = 1;

	protected JVisualObject()
	{
	}


	public String getName()
	{
		return this.name;
	}

	public void setName(String name)
	{
		this.name = name;
	}

	/// <summary>
	/// Never sees a null list, since getEffectList creates it on first use.
	/// </summary>
	public int getEffectCount()
	{
		List<JEffect> list = this.getEffectList();
		if (list == null)
		{
			return 0;
		}
		return list.Count;
	}

	public List<JEffect> getEffectList()
	{
		if (this.effect_list == null)
		{
			this.effect_list = new List<JEffect>(3);
		}
		return this.effect_list;
	}
	/// <summary>
	/// Joins effect names with del, adding it before a name once the builder holds text: names a
	/// and b with ", " give "a, b", and no effects give an empty string.
	/// </summary>
	public String getEffectNames(String del)
	{
		StringBuilder ret = new StringBuilder();
		List<JEffect> list = this.getEffectList();
		if (list != null)
		{
			foreach (JEffect ef in list)
			{
				if (!ret.ToString().Equals(""))
				{
					ret.Append(del);
				}
				ret.Append(ef.getName());
			}
		}
		return ret.ToString();
	}

	private List<JEffect> getRemovingEffectList()
	{
		if (this.removing_effect_list == null)
		{
			this.removing_effect_list = new List<JEffect>(3);
		}
		return this.removing_effect_list;
	}

	public bool addEffect(JEffect ef)
	{
		return this.addEffect(ef, EffectOptions.DEFAULT);
	}

	/// <summary>
	/// Returns true only when ef was added; without the must-add option, an effect equal to one
	/// already listed is not added and false is returned. A null ef or options throws
	/// ArgumentException.
	/// </summary>
	public bool addEffect(JEffect ef, EffectOptions options)
	{
		lock (lockObject)
		{
			if (ef == null)
			{
				throw new System.ArgumentException("Effect is null");
			}
			if (options == null)
			{
				throw new System.ArgumentException("EffectOptions is null");
			}
			List<JEffect> list = this.getEffectList();
			JEffect oldef = null;
			if (!options.isMustAdd())
			{
				foreach (JEffect e in this.effect_list)
				{
					if (e.Equals(ef))
					{
						oldef = e;
						break;
					}
				}
			}
			if (oldef == null)
			{
				this.effect_list.Add(ef);
				JVisualObject.effectcnt++;
				// Starting is optional, so an effect can be added stopped and started later by
				// startEffects.
				if (options.IsStart())
				{
	            	ef.start();
				}
				return true;
			}
		}
		return false;
    }

    public bool isEffecting()
	{
		if (this.effect_list != null)
		{
			foreach (JEffect ef in this.effect_list)
			{
				if (ef.isRunning())
                {
					return true;
				}
			}
		}
		return false;
	}

	public JEffect findEffect(String name)
	{
		if (this.effect_list != null)
		{
			foreach (JEffect ef in this.effect_list)
			{
				if (ef.hasName(name))
                {
					return ef;
				}
			}
		}
		return null;
	}

	public bool hasEffect(String effectName)
	{
		if (this.effect_list != null)
		{
			foreach (JEffect ef in this.effect_list)
			{
				if (ef.hasName(effectName))
                {
					return true;
				}
			}
		}
		return false;
	}

	public bool hasEffects()
	{
		return this.effect_list != null && this.effect_list.Count > 0;
	}

	/// <summary>
	/// Queues every current effect; effect_list itself shrinks only at the next processEffects
	/// call.
	/// </summary>
	public void removeEffectAll()
	{
		if (this.effect_list != null)
		{
			this.removeEffect(this.effect_list);
		}
	}

	public void removeEffect(String name)
	{
		JEffect effect = this.findEffect(name);
		if (effect != null)
		{
			this.removeEffect(effect);
		}
	}

	/// <summary>
	/// Only queues the effect, so it stays in effect_list until processEffects runs; this also
	/// means removeEffect(List) can walk effect_list without changing it.
	/// </summary>
	public void removeEffect(JEffect effect)
	{
		if (effect != null)
        {
			this.getRemovingEffectList().Add(effect);
			JVisualObject.effectcnt--;
        }
    }

    public void removeEffect(List<JEffect> list)
    {
		if (list != null)
		{
			foreach (JEffect ef in list)
			{
				this.removeEffect(ef);
			}
		}
    }

    public void startEffects()
	{
		if (this.effect_list != null)
		{
			foreach (JEffect ef in this.effect_list)
			{
	            ef.start();
			}
		}
	}

	/// <summary>
	/// Stops each effect with a null argument and empties the list at once, without going through
	/// the removal queue.
	/// </summary>
	public void stopEffects()
	{
		lock (lockObject)
		{
			if (this.effect_list != null)
			{
				foreach (JEffect ef in this.effect_list)
				{
						ef.stop(null);
				    }
				this.effect_list.Clear();
			}
		}
	}

	protected void processEffects()
	{
        lock (lockObject)
        {
		    if (this.effect_list != null)
		    {
			    foreach (JEffect ef in this.effect_list)
			    {
			    }
		    }
		    // Applies queued removals under the lock, then clears the queue so each removal is
		    // processed once.
		    if (this.removing_effect_list != null)
		    {
				    foreach (JEffect delete_ef in this.removing_effect_list)
				    {
					    this.effect_list.Remove(delete_ef);
				    }
				    this.removing_effect_list.Clear();
		    }
        }
    }

	public float getOscalex()
	{
		return this.oscalex;
	}

	public float getOscaley()
	{
		return this.oscaley;
	}

    /// <summary>
    /// Derives the x scale from a target pixel width: a 64-wide sprite set to 128 gets scale 2. A
    /// zero sprite width leaves the scale unchanged and avoids a division by zero.
    /// </summary>
    public void setWidth(float width)
	{
		if (getSpriteWidth() != 0)
		{
	    	oscalex = width / getSpriteWidth();
	    	setScalex(oscalex);
        }
    }

    public void setHeight(float height)
	{
		if (getSpriteHeight() != 0)
		{
			oscaley = height / getSpriteHeight();
	    	setScaley(oscaley);
        }
    }

    public bool hasOriginalScale()
    {
        return getScalex() == getOscalex() && getScaley() == getOscaley();
    }
	/// <summary>
	/// Keeps the given width and scales the sprite height by the same ratio, corrected by the
	/// screen extend rates. With an x rate of 2, xfactor is 0.5, so a 100x50 sprite at width 200
	/// gets height 50 × 2 × (1 / 0.5) = 200; at a rate of exactly 1 both factors stay 1. The height
	/// argument is not used.
	/// </summary>
	private Libs.WidthHeight getWidthHeight_FixedWidth(float width, float height)
	{
		float xfactor = 1;
		float yfactor = 1;
		if (Singleton<JContext>.Instance.getScreenXextendRate() > 1)
        {
			xfactor = 1 / Singleton<JContext>.Instance.getScreenXextendRate();
        }
		else if (Singleton<JContext>.Instance.getScreenXextendRate() < 1)
        {
			yfactor = 1 / Singleton<JContext>.Instance.getScreenYextendRate();
		}
		return new Libs.WidthHeight(width, getSpriteHeight() * (width / getSpriteWidth()) * (yfactor / xfactor));
    }
	/// <summary>
	/// Mirror of the fixed-width case: keeps the height and derives the width, with the factor
	/// ratio inverted to xfactor / yfactor.
	/// </summary>
	private Libs.WidthHeight getWidthHeight_FixedHeight(float width, float height)
	{
		float xfactor = 1;
		float yfactor = 1;
		if (Singleton<JContext>.Instance.getScreenXextendRate() > 1)
		{
			xfactor = 1 / Singleton<JContext>.Instance.getScreenXextendRate();
		}
		else if (Singleton<JContext>.Instance.getScreenXextendRate() < 1)
		{
			yfactor = 1 / Singleton<JContext>.Instance.getScreenYextendRate();
		}
		return new Libs.WidthHeight(getSpriteWidth() * (height / getSpriteHeight()) * (xfactor / yfactor), height);
	}
    private void setWidthHeight_FixedWidth(float width, float height)
    {
		var wh = this.getWidthHeight_FixedWidth(width, height);
        setWidth(wh.getWidth());
		setHeight(wh.getHeight());
		debug = "fixedWidth(" + width.ToString() + "x" + height.ToString() + ")";
	}
	private void setWidthHeight_FixedHeight(float width, float height)
	{
		var wh = getWidthHeight_FixedHeight(width, height);
        setWidth(wh.getWidth());
		setHeight(wh.getHeight());
		debug = "fixedHeight(" + width.ToString() + "x" + height.ToString() + ")";
	}
	/// <summary>
	/// Holds the last single-axis mode and its input size; NONE clears it, while REDUCE and EXPAND
	/// leave it as it was.
	/// </summary>
	private string debug;
	public string getDebug()
	{
		return debug;
	}
	/// <summary>
	/// Computes both candidates and applies the one Libs.WidthHeight reports as narrower; EXPAND
	/// below takes the wider one instead.
	/// </summary>
	private void setWidthHeight_Reduce(float width, float height)
	{
		Libs.WidthHeight wha = getWidthHeight_FixedWidth(width, height);
		Libs.WidthHeight wht = getWidthHeight_FixedHeight(width, height);
		if (wha.isNarrower(wht))
        {
			setWidth(wha.getWidth());
			setHeight(wha.getHeight());
		}
		else
        {
			setWidth(wht.getWidth());
			setHeight(wht.getHeight());
        }
    }
	private void setWidthHeight_Expand(float width, float height)
	{
		Libs.WidthHeight wha = getWidthHeight_FixedWidth(width, height);
		Libs.WidthHeight wht = getWidthHeight_FixedHeight(width, height);
		if (wha.isWider(wht))
		{
			setWidth(wha.getWidth());
			setHeight(wha.getHeight());
		}
		else
		{
			setWidth(wht.getWidth());
			setHeight(wht.getHeight());
		}
	}

	/// <summary>
	/// Uses the sprite's own pixel size as the target, so only the proportion mode and the screen
	/// rates change the result.
	/// </summary>
	public virtual void setWidthHeight(ImageProportion imageProportion)
	{
		setWidthHeight(getSpriteWidth(), getSpriteHeight(), imageProportion);
	}
	public void setWidthHeight(float width, float height)
    {
        setWidth(width);
        setHeight(height);
    }
    /// <summary>
    /// An ImageProportion value outside the listed cases matches no case and changes nothing.
    /// </summary>
    public void setWidthHeight(float width, float height, ImageProportion imageProportion)
    {
        switch (imageProportion)
        {
			case ImageProportion.NONE:
				setWidth(width);
				setHeight(height);
				debug = null;
				break;
            case ImageProportion.FIXED_HEIGHT:
				setWidthHeight_FixedHeight(width, height);
				break;
            case ImageProportion.FIXED_WIDTH:
				setWidthHeight_FixedWidth(width, height);
				break;
            case ImageProportion.REDUCE:
				setWidthHeight_Reduce(width, height);
				break;
			case ImageProportion.EXPAND:
				setWidthHeight_Expand(width, height);
				break;
        }
    }

	/// <summary>
	/// Centres the box on the object's position; width / 2 is integer division, so width 5 spans x
	/// - 2 to x + 2.
	/// </summary>
	public void drawBox(int width, int height, Color jcolor, int alpha, int lineWidth){
        Singleton<JContext>.Instance.drawBox(new Vector2(getX() - width / 2 , getY() - height / 2), new Vector2(getX() + width / 2, getY() + height / 2), jcolor, alpha, lineWidth);
    }
    public void drawBoxDiagonal(int width, int height, Color jcolor, float alpha, float lineWidth)
	{
        Singleton<JContext>.Instance.drawBoxDiagonal(new Vector2(getX() - width / 2 , getY() - height / 2), new Vector2(getX() + width / 2, getY() + height / 2), jcolor, alpha, lineWidth);
	}

    /// <summary>
    /// Passes the x position and the context's screen width to IntegerUtils.getPage.
    /// </summary>
    public int getPageNum(){
        return IntegerUtils.getPage(getX(), Singleton<JContext>.Instance.width());
    }
}
