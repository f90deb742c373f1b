/*
 * Carries the status code and message of a parsed response, plus optional descriptive fields that
 * are filled later through setAddInfo or the individual setters. The constructor throws
 * ArgumentException when either the code or the message is null. isSucc treats 000 and 00, after
 * trimming, as success. makeContent and toString format the stored values for display.
 */
using UnityEngine;
using System;

public class ResultHeader
{

	private string code, message, title, series;
	/// <summary>
	/// partcnt and wordcnt start at 0, but setAddInfo or their setters may set them to null.
	/// seriesidx starts null, and only setAddInfo changes it.
	/// </summary>
	private int? seriesidx, partcnt = 0, wordcnt = 0;
	private float? arlevel;
	private string lexile, coursecode;
	private string mapurl, mapurl_buy, mapurl_dochi;
	private int? rate;
	private bool? canbookmark;

	public ResultHeader (string code, string message)
	{
		if (code == null)
			throw new ArgumentException ("code is null");
		if (message == null)
			throw new ArgumentException ("message is null");
		this.code = code;
		this.message = message;

	}

	/// <summary>
	/// Trims before comparing, so " 000" counts as success here.
	/// </summary>
	public bool isSucc ()
	{
		return code != null && (code.Trim ().Equals ("000") || code.Trim ().Equals ("00"));
	}

	public string getCode ()
	{
		return code;
	}

	public string getMessage ()
	{
		return message;
	}

	/// <summary>
	/// Replaces every optional field at once, including with null. A caller that wants to keep a
	/// value must pass it back in.
	/// </summary>
	public void setAddInfo (string title, string series, int? seriesidx, int? partcnt, int? wordcnt, float? arlevel, string lexile, 
		string coursecode, string mapurl, string mapurl_buy, string mapurl_dochi, int? rate, bool? canbookmark)
	{
		this.title = title;
		this.series = series;
		this.seriesidx = seriesidx;
		this.partcnt = partcnt;
		this.wordcnt = wordcnt;
		this.arlevel = arlevel;
		this.lexile = lexile;
		this.coursecode = coursecode;
		this.mapurl = mapurl;
		this.mapurl_buy = mapurl_buy;
		this.mapurl_dochi = mapurl_dochi;
		this.rate = rate;
		this.canbookmark = canbookmark;
	}

	public string getTitle ()
	{
		return title;
	}

	public void setTitle (string title)
	{
		this.title = title;
	}

	public string getSeries ()
	{
		return series;
	}

	public void setSeries (string series)
	{
		this.series = series;
	}

	public int? getSeriesIdx ()
	{
		return seriesidx;
	}

	public int? getPartcnt ()
	{
		return partcnt;
	}

	public void setPartcnt (int? partcnt)
	{
		this.partcnt = partcnt;
	}

	public int? getWordcnt ()
	{
		return wordcnt;
	}

	public void setWordcnt (int? wordcnt)
	{
		this.wordcnt = wordcnt;
	}

	public float? getArlevel ()
	{
		return arlevel;
	}

	public void setArlevel (float? arlevel)
	{
		this.arlevel = arlevel;
	}

	public string getLexile ()
	{
		return lexile;
	}

	public void setLexile (string lexile)
	{
		this.lexile = lexile;
	}

	public string getCoursecode ()
	{
		return coursecode;
	}

	public void setCoursecode (string coursecode)
	{
		this.coursecode = coursecode;
	}

	public string getMapurl ()
	{
		return mapurl;
	}

	public void setMapurl (string mapurl)
	{
		this.mapurl = mapurl;
	}

	public string getMapurlBuy ()
	{
		return mapurl_buy;
	}

	public void setMapurlBuy (string mapurl_buy)
	{
		this.mapurl_buy = mapurl_buy;
	}

	public string getMapurlDochi ()
	{
		return mapurl_dochi;
	}

	public void setMapurlDochi (string mapurl_dochi)
	{
		this.mapurl_dochi = mapurl_dochi;
	}

	public string makeContent ()
	{
		// Null counts print as 0. For example, wordcnt 120 and partcnt null give "120 Words / 0
		// Days".
		return (wordcnt ?? 0) + " Words / " + (partcnt ?? 0) + " Days";
	}

	public int? getRate ()
	{
		return rate;
	}

	public bool? canBookMark ()
	{
		return canbookmark;
	}

	/// <summary>
	/// Always includes code and message. Title appears only when non-empty, the counts only when
	/// above 0, and the other fields only when non-null. seriesidx, rate and canbookmark are never
	/// printed.
	/// </summary>
	public string toString ()
	{
		
		AddedString stringAdder = new AddedString(", ");
		stringAdder.append ("code=" + code);
		stringAdder.append ("message=" + message);
		if (title != null && !title.Equals ("")) {
			stringAdder.append ("title=" + title);
		}
		if (series != null) {
			stringAdder.append ("series=" + series);
		}
		if (partcnt != null && partcnt > 0) {
			stringAdder.append ("partcnt=" + partcnt);
		}
		if (wordcnt != null && wordcnt > 0) {
			stringAdder.append ("wordcnt=" + wordcnt);
		}
		if (arlevel != null) {
			stringAdder.append ("arlevel=" + arlevel);
		}
		if (lexile != null) {
			stringAdder.append ("lexile=" + lexile);
		}
		if (coursecode != null) {
			stringAdder.append ("coursecode=" + coursecode);
		}
		if (mapurl != null) {
			stringAdder.append ("mapurl=" + mapurl);
		}
		if (mapurl_buy != null) {
			stringAdder.append ("mapurl_buy=" + mapurl_buy);
		}
		if (mapurl_dochi != null) {
			stringAdder.append ("mapurl_dochi=" + mapurl_dochi);
		}
		return stringAdder.toString ();
	}

}
