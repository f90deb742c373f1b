using System;

/// <summary>
/// Runtime object of a TagAutoNextPage: when the tag's delay has passed, its page is queued as the
/// next page, and TagPlayer moves there on its next moveToNextPageIfExists.
/// </summary>
public class TagAutoNextPageObject : TagObject, JEffectListener
{
	public const string TAG = "TagAutoNextPageObj";

	private TagAutoNextPage tagAutoNextPage;

	public override Tag getTag()
	{
		return tagAutoNextPage;
	}

	public override void release()
	{
		lock (lockObject)
		{
			base.release();
			tagAutoNextPage = null;
		}
	}

	/// <summary>
	/// The delay (milliseconds) runs from here, as the page's objects are made when it is shown.
	/// Releasing the object, or removing it with its page, drops the timer, so a page left earlier
	/// queues nothing.
	/// </summary>
	public TagAutoNextPageObject Init(TagAutoNextPage tagAutoNextPage, string downloadPageName, DateTime pageStartTime)
	{
		this.tagAutoNextPage = tagAutoNextPage;
		// This is for debugging.
		setVirtualLocation(TagPlayer.getInstance().getNextLocation());
		Singleton<EffectManager>.Instance.AddEffect<TimerEffect>(gameObject).Init(tagAutoNextPage.getDelay()).withListener(this);
		return this;
	}

	public bool onEffectStop(JEffect effect, string command)
	{
		lock (lockObject)
		{
			if (effect is TimerEffect && tagAutoNextPage != null)
			{
				TagPlayer.getInstance().setNextPageInfo(new NextPageInfo(tagAutoNextPage.getPageid(), true));
			}
			return false;
		}
	}

	public override string ToString()
	{
		if (tagAutoNextPage == null)
		{
			return null;
		}
		return tagAutoNextPage.ToString();
	}

	public override int pickLayer()
	{
		if (tagAutoNextPage.getLayer() == null)
		{
			return 0;
		}
		return tagAutoNextPage.getLayer().getLayerNum().Value;
	}
}
