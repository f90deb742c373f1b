/*
 * Base for the on-screen objects that show page tags, with shared placement, label, bind list and
 * page-change behavior. Positions come on a 0 to 1000 virtual grid and are scaled to the real
 * screen width and height. makeInstance picks a prefab by tag type, clones it under the learn
 * screen's object parent and lets the subclass Init it. Subclasses supply the tag, layer, ID and
 * effect list. onAppear and onDisapear slide floating objects in or out with effects, and release
 * removes their effects and destroys the game object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

using Libs;

public abstract class TagObject : MonoBehaviour
{
	public const string TAG = "TagObject";

	public Text Label;

    public const float VIRTUAL_X_MAX = 1000;
    public const float VIRTUAL_Y_MAX = 1000;
    /// <summary>
    /// Both are 1000 because the two axis maxima are equal.
    /// </summary>
    public static readonly float VIRTUAL_BORDER_MAX = Mathf.Min(VIRTUAL_X_MAX, VIRTUAL_Y_MAX);
    public static readonly float VIRTUAL_FONT_MAX = Mathf.Min(VIRTUAL_X_MAX, VIRTUAL_Y_MAX);

    public const int TYPE_NORMAL = 0;
	public const int TYPE_ADDED = 1;
	/// <summary>
	/// Only TYPE_NORMAL and TYPE_ADDED pass isValidType, so objects of this type are not slid out
	/// by onDisapear.
	/// </summary>
	public const int TYPE_PREVISOUS = 2;

	/// <summary>
	/// Subclasses such as TagMovieObject lock on this in release and loadResources.
	/// </summary>
	protected object lockObject = new object ();

	protected bool validpath = false;


	private int type;

    // 0 ~ 1000
    private int vx;
    private int vy;



	public abstract Tag getTag ();
	public abstract int pickLayer();

	public void setLabelFont(Color color, float fontSize, string label, Halign halign)
	{
		setLabelFont (0, 0, color, fontSize, label, halign);
	}

	public void setLabelFont(float label_x, float label_y, Color color, float fontSize, string label, Halign halign)
	{
		if (!Label.gameObject.activeSelf) {
			Label.gameObject.SetActive (true);
		}

		if (halign != null) {
			Label.rectTransform.pivot = halign.get();
		} 

		// Labels wider than 1280 pixels are split once, at the space closest to the middle. For
		// "ab cd ef" the middle is 4 and the spaces at 2 and 5 lie 2 and 1 away, so the label
		// becomes "ab cd" and "ef" on two lines.
		if ( Scenegleton<StringWidthProviderObject>.Instance.getStringWidth( label, Label.font, (int)fontSize ) > 1280) {
			char[] charArr = label.ToCharArray();
			int middle = charArr.Length / 2;

			// One search runs backward from the middle and one forward from it, so a space exactly
			// at the middle is found by both.
			int nearestOddSpace = Array.FindLastIndex( charArr, middle, (char l)=>{ return l == ' '; });
			int nearestEvenSpace = Array.FindIndex( charArr, middle, (char l)=>{ return l == ' '; });

			if (nearestOddSpace == -1) {
				middle = nearestEvenSpace;
			} else if (nearestEvenSpace == -1) {
				middle = nearestOddSpace;
			} else {
				// On equal distance the earlier space wins. If neither search finds a space,
				// middle stays -1 and the label is left whole.
				middle = (Math.Abs (nearestOddSpace - middle) <= Math.Abs (nearestEvenSpace - middle)) ? nearestOddSpace : nearestEvenSpace;
			}

			if (middle != -1) {
				int nextLineIndex = (middle+1);
				// The chosen space is dropped and the line break takes its place.
				label = label.Substring (0, middle) + "\n" +  label.Substring ( nextLineIndex, label.Length - nextLineIndex );
			}
		}


		Label.fontSize = (int)fontSize;
		Label.text = label;
		Label.color = color;

		// The label goes at the object's own position plus the offsets, so the shorter overload
		// puts it right on the object.
		Util.SetLocalPosition( Label.transform, Util.GetX(transform) + label_x, Util.GetY(transform) + label_y );
	}

	public string getLabel()
	{
		if ( Label != null ) {
			return Label.text;
		}

		// With no Label set, the game object's name is returned instead.
		return name;
	}

	public bool isOutsideRight()
	{
		return Util.GetX (transform) > AppConfig.getScreenWidth ();
	}

	public bool isOutsideLeft()
	{
		return Util.GetX (transform) < 0;
	}

	public void setType(int type)
	{
		this.type = type;
	}

	public int getType()
	{
		return type;
	}

	public bool isValidType()
	{
		return type == TYPE_NORMAL || type == TYPE_ADDED;
	}

	public static float getRealx ( int vx )
	{
        // With a screen width of 1280, vx 500 gives 500 * 1280 / 1000 = 640.
        return vx * AppConfig.getScreenWidth() / VIRTUAL_X_MAX;
	}

    public static float getRealy(int vy)
    {
		return vy * AppConfig.getScreenHeight () / VIRTUAL_Y_MAX;
	}

	public static float getRealBorder(int border)
	{
		// Borders scale by screen height only, while font sizes use the smaller side.
		return border * AppConfig.getScreenHeight () / VIRTUAL_BORDER_MAX;
	}

	public static float getRealFontSize(int fontsize)
	{
		// On a 1280 by 720 screen, size 30 becomes 30 * 720 / 1000 = 21.6.
		return fontsize * Math.Min(AppConfig.getScreenWidth (), AppConfig.getScreenHeight ()) / VIRTUAL_FONT_MAX;
	}

	public void setVirtualLocation( Vector2 location )
	{
		// The int casts truncate fractions toward zero before scaling.
		setVirtualLocation ((int)location.x, (int)location.y);
	}

	public void setVirtualLocation(int vx, int vy)
	{
		Util.SetLocalPosition ( transform, getRealx(vx), getRealy(vy) );
	}

	public bool isValidPath()
	{
		return validpath;
	}

	public virtual bool isFloating()
	{
		return false;
	}

	public static T MakeTagObject<T> () where T : TagObject
	{
		// The first prefab in TagObjects whose type is T or derives from it is cloned under
		// LearnObjects. The result is null when none matches.
		int idx = Array.FindIndex ( Screenton<ScreenLearn>.Instance.TagObjects, (TagObject tagObject)=>{
			return tagObject is T;
		});

		if ( idx == -1 ) {
			return null;
		}

		return UnityEngine.Object.Instantiate ( Screenton<ScreenLearn>.Instance.TagObjects[ idx ] as T, Screenton<ScreenLearn>.Instance.LearnObjects );
	}

	public static TagObject makeInstance( Tag tag, string downloadPageName, DateTime pageStartTime )
	{
		TagObject ret = null;

		// The first matching branch wins. The result is null for other tag types or when no prefab
		// is found.
		if ( tag is TagAutoNextPage ) {
			TagAutoNextPageObject to = MakeTagObject<TagAutoNextPageObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagAutoNextPage, downloadPageName, pageStartTime );
			}
		} else if ( tag is TagConfig ) {
			TagConfigObject to = MakeTagObject<TagConfigObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagConfig, downloadPageName, pageStartTime );
			}
		} else if ( tag is TagImage ) {
			TagImageObject to = MakeTagObject<TagImageObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagImage, downloadPageName, pageStartTime );
			}
		} else if ( tag is TagSetVar ) {
			TagSetVarObject to = MakeTagObject<TagSetVarObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagSetVar, downloadPageName, pageStartTime );
			}
		} else if ( tag is TagCommand ) {
			TagCommandObject to = MakeTagObject<TagCommandObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagCommand, downloadPageName, pageStartTime );
			}
		} else if ( tag is TagSound ) {
			TagSoundObject to = MakeTagObject<TagSoundObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagSound, downloadPageName, pageStartTime );
			}
		} else if ( tag is TagMovie ) {
			TagMovieObject to = MakeTagObject<TagMovieObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagMovie, downloadPageName, pageStartTime );
			}
		} else if ( tag is TagText ) {
			TagTextObject to = MakeTagObject<TagTextObject> ();
			if ( to != null ) {
				ret = to.Init ( tag as TagText, downloadPageName, pageStartTime );
			}
		}

		return ret;
	}

    public virtual void loadResources()
	{
	}

	public virtual List<Effect> pickEffectList()
	{
		return null;
	}

	public bool hasEffect(string effectName)
	{
		// Effects with no type are skipped, and the name match is exact and case-sensitive.
		if (pickEffectList () == null) {
			return false;
		}

		return pickEffectList ().FindIndex ((Effect effect1)=>{ 
			return effect1.getEffectType() != null && effect1.getEffectType().getName().Equals(effectName); 
		}) != -1;
	}

	public bool hasEffect(EffectType effect)
	{
		return hasEffect (effect.getName ());
	}

	public virtual string pickID()
	{
		return null;
	}

	public virtual string pickBindID()
	{
		return null;
	}

	private List<TagObject> bindList;

	/// <summary>
	/// The list is created on the first add, and duplicates are kept.
	/// </summary>
	public void addToBindList(TagObject tagObject)
	{
		if (bindList == null) {
			bindList = new List<TagObject> ();
		}
		bindList.Add (tagObject);
	}

	public List<TagObject> getBindList( )
	{
		return bindList;
	}

	public void cleanBindList()
	{
		if ( bindList != null ) {
			bindList.Clear ();
			bindList = null;
		}
	}

	public void triggerToBindList(JEffect ef)
	{
		if ( getBindList() != null ) {
			foreach ( TagObject tagObject in getBindList())
			{
				// Each bound object gets its own copy of the effect on its game object. Nothing
				// happens when the list is null.
				ef.copy ( tagObject.gameObject );
			}
		}
	}

    public virtual void release()
	{
		// Effects are removed and coroutines stopped before the game object is destroyed.
		Singleton<EffectManager>.Instance.RemoveObject( gameObject );

		StopAllCoroutines ();

		Destroy ( gameObject );
	}

	public virtual void stopPlayer()
	{
	}

	public virtual void pausePlayer()
	{
	}

	public void onAppear(NextPageInfo nextPageInfo)
	{
		if ( isFloating() ) {
			Floating (nextPageInfo);
		}
	}

	protected virtual void Floating (NextPageInfo nextPageInfo )
	{
		Log.d(TAG, "coming tagObject[" + ToString () + "] floating= " + isFloating ()+", next=" + nextPageInfo.IsNext ());

		float orgX = Util.GetX(transform);
		float orgY = Util.GetY(transform);
		// The object is pushed one screen width right for the next page, or left otherwise. A
		// LandingToEffect then brings it back to its original position, so it slides in from that
		// side.
		if ( nextPageInfo.IsNext () ) {
			Util.SetX( transform, orgX + TagPlayer.SCREENX ); 
		} else {
			Util.SetX( transform, orgX - TagPlayer.SCREENX ); 
		}

		Singleton<EffectManager>.Instance.AddEffect<LandingToEffect>(gameObject).Init( "LandingEffect_" + GetInstanceID().ToString(), orgX, orgY, 0.15f );
	}

	public void onDisapear(NextPageInfo nextPageInfo)
	{
		// The object slides one screen width the opposite way at its current height: left on next,
		// right on previous.
		if ( isFloating () && isValidType() ) {
			Log.d(TAG, "disappearing tagObject[" + ToString () + "] type= " + getType()+", next=" + nextPageInfo.IsNext ());

			float toX = nextPageInfo.IsNext() ? Util.GetX (transform) - TagPlayer.SCREENX : Util.GetX (transform) + TagPlayer.SCREENX;
			float toY = Util.GetY (transform);

			JEffect jef = Singleton<EffectManager>.Instance.AddEffect<LandingToEffect>(gameObject); 
			(jef as LandingToEffect).Init( GetInstanceID().ToString(), toX, toY, 0.1f );
			Log.d ( TAG, "  " + jef );

			// A clear transition also adds a FadeInOutEffect initialized with -0.05.
			if ( nextPageInfo.IsClear () ) {
				jef = Singleton<EffectManager>.Instance.AddEffect<FadeInOutEffect>(gameObject); 
				(jef as FadeInOutEffect).Init( GetInstanceID().ToString(), -0.05f );
			}
		}
	}

	public virtual void drawSprite ()
	{
	}

}
