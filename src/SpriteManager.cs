using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Frame bookkeeping for UI Images that show a sprite sheet. A sheet is every sprite loaded from
/// one Resources path. A sprite named "name_2_5" is frame 5 of motion 2, "name_5" is frame 5 of
/// motion 0, and any other name is a frame of motion 0 in load order. Each Image keeps its own
/// motion and frame; the frame is a float so a loop can move by parts of a frame.
/// </summary>
public class SpriteManager : Singleton<SpriteManager>
{
	private class Frames
	{
		public SortedDictionary<int, List<Sprite>> sheet;
		public int motion;
		public float frame;
		// The sprite this manager last put on the Image, to notice when others change it.
		public Sprite shown;
	}

	// Every sprite of a loaded sheet points to its whole sheet.
	private Dictionary<Sprite, SortedDictionary<int, List<Sprite>>> sheets = new Dictionary<Sprite, SortedDictionary<int, List<Sprite>>>();
	// Kept beside each Image without holding it, so destroyed Images drop out.
	private ConditionalWeakTable<UnityEngine.UI.Image, Frames> images = new ConditionalWeakTable<UnityEngine.UI.Image, Frames>();

	/// <summary>
	/// path is a Resources path without extension. Returns the first frame of the sheet, or null
	/// when nothing is found there.
	/// </summary>
	public Sprite LoadSprite(string path)
	{
		Sprite[] sprites = Resources.LoadAll<Sprite>(path);
		if (sprites == null || sprites.Length == 0)
		{
			return null;
		}

		var sheet = new SortedDictionary<int, List<Sprite>>();
		foreach (var motion in sprites.Select((sprite, order) => new { sprite, key = getMotionAndFrame(sprite.name, order) }).GroupBy(s => s.key.Key))
		{
			sheet[motion.Key] = motion.OrderBy(s => s.key.Value).Select(s => s.sprite).ToList();
		}
		foreach (Sprite sprite in sprites)
		{
			sheets[sprite] = sheet;
		}
		return sheet.Values.First()[0];
	}

	/// <summary>
	/// Key is the motion and Value the frame read from the end of a sprite name; order stands in
	/// for a frame the name does not give.
	/// </summary>
	private static KeyValuePair<int, int> getMotionAndFrame(string name, int order)
	{
		string[] parts = name.Split('_');
		int motion, frame;
		if (parts.Length < 2 || !int.TryParse(parts[parts.Length - 1], out frame))
		{
			return new KeyValuePair<int, int>(0, order);
		}
		if (parts.Length < 3 || !int.TryParse(parts[parts.Length - 2], out motion))
		{
			motion = 0;
		}
		return new KeyValuePair<int, int>(motion, frame);
	}

	public int GetFrame(UnityEngine.UI.Image image)
	{
		return (int)getFrames(image).frame;
	}

	public void SetFrame(UnityEngine.UI.Image image, int frame, bool loop)
	{
		SetFrame(image, (float)frame, loop);
	}

	/// <summary>
	/// The frame is kept as given, and GetFrame returns it. The sprite shown is that frame of the
	/// current motion; past the last frame, loop wraps around to the start, otherwise the last
	/// frame is shown. An effect added through EffectManager.AddEffect starts before its Init gives
	/// it the Image, so a null Image is passed over.
	/// </summary>
	public void SetFrame(UnityEngine.UI.Image image, float frame, bool loop)
	{
		if (image == null)
		{
			return;
		}
		Frames frames = getFrames(image);
		frames.frame = frame;
		show(image, frames, loop);
	}

	/// <summary>
	/// Starts the motion at its frame 0.
	/// </summary>
	public void SetMotion(UnityEngine.UI.Image image, int motion)
	{
		Frames frames = getFrames(image);
		frames.motion = motion;
		frames.frame = 0;
		show(image, frames, true);
	}

	/// <summary>
	/// The sprite of a frame of the current motion, or null when the motion has no such frame. The
	/// Image itself is not changed.
	/// </summary>
	public Sprite GetFrameSprite(UnityEngine.UI.Image image, int frame)
	{
		List<Sprite> list = getMotionFrames(getFrames(image));
		return frame < list.Count ? list[frame] : null;
	}

	/// <summary>
	/// Moves the frame on by speed and wraps past the last frame of the motion, so a loop sees
	/// frame 0 again once each pass ends.
	/// </summary>
	public void AddFrameLoop(UnityEngine.UI.Image image, float speed)
	{
		Frames frames = getFrames(image);
		frames.frame = (frames.frame + speed) % Math.Max(getMotionFrames(frames).Count, 1);
		show(image, frames, true);
	}

	/// <summary>
	/// On first use, or after the Image got another sprite, the bookkeeping starts over from the
	/// sheet of the Image's sprite, at that sprite's motion and frame. A sprite from no loaded
	/// sheet is a sheet of its own single frame (of none when the Image has no sprite).
	/// </summary>
	private Frames getFrames(UnityEngine.UI.Image image)
	{
		Frames frames;
		if (images.TryGetValue(image, out frames) && frames.shown == image.sprite)
		{
			return frames;
		}
		images.Remove(image);

		frames = new Frames();
		frames.shown = image.sprite;
		if (image.sprite == null || !sheets.TryGetValue(image.sprite, out frames.sheet))
		{
			frames.sheet = new SortedDictionary<int, List<Sprite>>();
			frames.sheet[0] = new List<Sprite>();
			if (image.sprite != null)
			{
				frames.sheet[0].Add(image.sprite);
			}
		}
		foreach (var motion in frames.sheet)
		{
			int index = motion.Value.IndexOf(image.sprite);
			if (index >= 0)
			{
				frames.motion = motion.Key;
				frames.frame = index;
				break;
			}
		}
		images.Add(image, frames);
		return frames;
	}

	/// <summary>
	/// A motion the sheet does not have gives the frames of its first motion.
	/// </summary>
	private List<Sprite> getMotionFrames(Frames frames)
	{
		List<Sprite> list;
		if (!frames.sheet.TryGetValue(frames.motion, out list))
		{
			list = frames.sheet.Values.First();
		}
		return list;
	}

	private void show(UnityEngine.UI.Image image, Frames frames, bool loop)
	{
		List<Sprite> list = getMotionFrames(frames);
		if (list.Count == 0)
		{
			return;
		}
		int index = loop ? (int)frames.frame % list.Count : Math.Min((int)frames.frame, list.Count - 1);
		image.sprite = frames.shown = list[index];
	}
}
