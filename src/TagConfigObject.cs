/*
 * Holds a config tag for the tag player and resolves its auto-pass page in Init. The page id is
 * kept only when the player's isOK accepts the auto-pass condition, and that condition is null
 * when there is no config or no auto-pass page. release clears the config under lockObject, and
 * the getters expose the stored config, the resolved page and the delete list.
 */
using System;
using System.Collections.Generic;

public class TagConfigObject : TagObject
{
	public const string TAG = "TagConfigObj";

	private TagConfig tagConfig;

	private string autoPassPage;

	public override Tag getTag()
	{
		return tagConfig;
	}

	public override void release()
	{
		lock (lockObject)
		{
			base.release();
			tagConfig = null;
		}
	}

	public TagConfigObject Init(TagConfig tagConfig, string downloadPageName, DateTime pageStartTime)
	{
		this.tagConfig = tagConfig;
		setVirtualLocation(TagPlayer.getInstance().getNextLocation());
		Condition condition = ((tagConfig != null && tagConfig.getAutoPassPage() != null) ? tagConfig.getAutoPassPage().getCondition() : null);
		if (TagPlayer.getInstance().isOK(condition))
		{
			autoPassPage = tagConfig.getAutoPassPage().getPageid();
		}
		return this;
	}

	public string getAutoPassPage()
	{
		return autoPassPage;
	}

	public TagConfig getTagConfig()
	{
		return tagConfig;
	}

	public override string ToString()
	{
		if (tagConfig == null)
		{
			return null;
		}
		return tagConfig.ToString();
	}

	public override int pickLayer()
	{
		if (tagConfig.getLayer() == null)
		{
			return 0;
		}
		return tagConfig.getLayer().getLayerNum().Value;
	}

	public List<string> pickDeleteList()
	{
		return tagConfig.getDeleteList();
	}
}
