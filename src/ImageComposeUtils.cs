/*
 * Builds a slide from a background sprite and a text by setting up a UI Image and its child Text
 * components. compose is the entry point: it calls composeBitmap2, turns a null result into an
 * ERROR result, and otherwise activates the object. composeBitmap2 takes one of two paths. Texts
 * that AppComm.isRcmManList accepts become rows of heart icons with coloured text built from an
 * RcmManTable. Any other text is split into lines and written into the existing child Text, and
 * the image height is then fitted to it. The heart sprites are static and filled by load; before
 * load runs, no heart rows are built.
 */
using UnityEngine;
using Sprite = UnityEngine.Sprite;
using Libs;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Libs2;

public class ImageComposeUtils{

	public static Sprite bitmap_heart_0;
	public static Sprite bitmap_heart_1;
	public static Sprite bitmap_heart_2;

	public static void load(){
		// Only heart_0 is checked, so all three sprites are loaded once and later calls do
		// nothing.
		if (bitmap_heart_0 == null) {
			bitmap_heart_0 = Resources.Load<Sprite> ("r/heart_0");
			bitmap_heart_1 = Resources.Load<Sprite> ("r/heart_1");
			bitmap_heart_2 = Resources.Load<Sprite> ("r/heart_2");
		}
	}

	static GameObject composeBitmap2(UnityEngine.UI.Image textImage, Sprite bmpBackground, string text, SlideStyles slideStyles)
	{
		if (bmpBackground == null){
			throw new System.ArgumentException("bmpBackground is null.");
		}


		// For a marker list the background stays hidden, and SetNativeSize sizes the image from
		// whatever sprite it already holds.
		bool isRmanMan = AppComm.isRcmManList (text);

		if (isRmanMan)
			textImage.enabled = false;
		else
			textImage.sprite = bmpBackground;
		textImage.SetNativeSize ();
		// Usable text width, for example a native width of 800 with left and right padding of 40
		// each gives 720; it is computed before the marker branch overwrites the padding.
		int w = (int)textImage.rectTransform.sizeDelta.x - slideStyles.getPaddingLeft()-slideStyles.getPaddingRight();

		if (isRmanMan) {
			float LINE_GAP = 2.5f;
			// These setters change the caller's SlideStyles, so the values remain after this call.
			slideStyles.setFontSize (25);
			slideStyles.setColor (JColor.RED);
			slideStyles.setColor2 (JColor.BLACK);
			slideStyles.setColor3 (JColor.GRAY);
			slideStyles.setPadding_top (240);
			slideStyles.setPadding_left (140);
			Libs2.RcmManTable rt = new Libs2.RcmManTable (slideStyles.getFontSize (), slideStyles.getColor (), slideStyles.getColor2 (), slideStyles.getColor3 ());
			rt.setTextLineOptions(new Libs.TextLineOptions (1000, LINE_GAP, TextHalign.LEFT));
			List<Libs2.TortevioFont> fonts = rt.setString(text, slideStyles.getNewLine());
			// An empty table result returns null, which compose reports as a compose error.
			if (fonts == null || fonts.Count == 0){
				return null;
			}

			Text back_text = null;
			// The font is taken from the first child Text, so that child must exist.
			UnityEngine.Font font = textImage.gameObject.GetComponentInChildren<Text> ().font;
			float x0 = slideStyles.getPaddingLeft ();
			// With the values set above, x0 is 140 and y0 is 240 + 25 = 265.
			float y0 = slideStyles.getPaddingTop () + slideStyles.getFontSize ();
			foreach (var f in fonts) {
				float x = x0 + f.getAlignx()-40;
				float y = y0 + f.getAligny();
				Sprite s = null;
				// Each heart symbol starts a new row: an icon plus a left-pivoted Text placed 22
				// units to its right. Later pieces are added to that row's Text until the next
				// heart. Pieces that come before the first heart are dropped because back_text is
				// still null.
				if ("♡".Equals(f.getString())) s = bitmap_heart_0;
				else if("♥".Equals(f.getString())) s = bitmap_heart_1;
				else if("★".Equals(f.getString())) s = bitmap_heart_2;
				if (s != null) {
					UnityEngine.UI.Image image = Util.MakeComponent<UnityEngine.UI.Image> ("heart", textImage.transform);
					image.sprite = s;
					image.SetNativeSize ();
					Util.SetLocalPosition (image.transform, x, y);

					back_text = Util.MakeComponent<Text>("text", textImage.transform);
					ContentSizeFitter fitter = back_text.gameObject.AddComponent<ContentSizeFitter> ();
					fitter.horizontalFit = fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
					back_text.rectTransform.pivot = new Vector2(0, 0.5f);
					Util.SetLocalPosition (back_text.transform, x+22, y);
					back_text.font = font;
					back_text.fontSize = slideStyles.getFontSize();
					back_text.color = slideStyles.getColor ();
					back_text.text = "";
				} else if (back_text != null) {

					// Each piece is appended after a space, wrapped in a rich-text color tag that
					// uses its own colour.
					back_text.text += " <color=#"+ColorUtility.ToHtmlStringRGB(f.getJColor ())+">" + f.getString () + "</color>";

				}
			}


		} else {

			List<string> texts = null;
			// Empty lines are removed; each line is trimmed, and its '^' markers are passed to
			// SetColorTag with the color2 hex.
			string[] texts_ = text.Split(new string[]{slideStyles.getNewLine()}, StringSplitOptions.RemoveEmptyEntries);
			if (texts_.Length > 0) {
				texts = new List<string> ();
				for (int i = 0; i < texts_.Length; i++) {
					texts.Add (StringUtils.SetColorTag (texts_ [i].Trim (), '^', "#" + ColorUtility.ToHtmlStringRGB (slideStyles.getColor2 ())));
				}
			}

			if (texts == null || texts.Count == 0)
				return null;

			Text comment = textImage.gameObject.GetComponentInChildren<Text>();
			comment.fontSize = slideStyles.getFontSize ();
			comment.color = slideStyles.getColor();
			// If the padding leaves no width (w ≤ 0), the full image width is used instead; in
			// both cases it is reduced by 1.
			comment.rectTransform.sizeDelta = new Vector2(((w>0)?w:textImage.rectTransform.sizeDelta.x) - 1, comment.rectTransform.sizeDelta.y);
			comment.alignment = slideStyles.getTextHalign().get ();
			comment.lineSpacing = (slideStyles.getLineGap () == null) ? 0 : (float)slideStyles.getLineGap ();
			comment.text = string.Join("\n", texts.ToArray());

			// Height is the measured text height plus the top and bottom padding, for example 120
			// + 30 + 30 = 180; the image width is left unchanged.
			int majorHeight = Scenegleton<StringWidthProviderObject>.Instance.getStringHeight (comment.text, slideStyles.getFontSize(), comment.lineSpacing, w) + slideStyles.getPaddingBottom ()+slideStyles.getPaddingTop ();
			textImage.rectTransform.sizeDelta = new Vector2 (textImage.rectTransform.sizeDelta.x, majorHeight);

		}

	    return textImage.gameObject;
	}




	/// <summary>
	/// outputDir is the Image that composeBitmap2 fills in; null is returned as ERROR and a built
	/// object as COMPOSED.
	/// </summary>
	public static ImageComposeResult compose(UnityEngine.UI.Image outputDir, int? version, Sprite bmpBackground, string text, SlideStyles slideStyles)
	{
		if (version == null) version = 0;
		GameObject imageTextObj = composeBitmap2 (outputDir, bmpBackground, text, slideStyles);


		if (imageTextObj == null) {
			return new ImageComposeResult (ResultCode.ERROR, null, "Compose Error");
		}
		imageTextObj.SetActive (true);
		return new ImageComposeResult (ResultCode.COMPOSED, imageTextObj, "Succ");
	}

}
