/*
 * Small hand-built inputs are fed to the tag, property and value readers and to the enum-like
 * classes. Each test checks both a normal read and what comes back when a key is missing or a
 * value is malformed.
 */
using UnityEngine;
using Xunit;

// The rules the parsing jobs rest on: tags read out of packets and key=value files.
public class ParsingTests
{
	[Fact]
	public void TagUtilsReadsATagByItsJTagName()
	{
		string xml = "<row><code>851</code><title>Words</title></row>";
		Assert.Equal("851", TagUtils.getInside(xml, new JTag("code")));
		Assert.Equal(851, TagUtils.getInsideInt(xml, new JTag("code")));
		Assert.Equal("none", TagUtils.getInsideString(xml, new JTag("missing"), "none"));
		// The int reader throws on a missing tag, while the string reader returns the default it
		// was given.
		Assert.Throws<TagParseException>(() => TagUtils.getInsideInt(xml, new JTag("missing")));
	}

	[Fact]
	public void PropertiesLoadReadsKeyValueLines()
	{
		var p = new Properties();
		// The second SCREEN_WIDTH replaces the first; spaces around "=" and the "\r" are dropped;
		// the URL keeps its own "=", so a line splits at its first "=".
		p.load(new TextAsset("# comment\nSCREEN_WIDTH = 1280\r\n\nURL=http://a/b?c=d\nSCREEN_WIDTH=720\n"));
		Assert.Equal("720", p.getProperty("SCREEN_WIDTH"));
		Assert.Equal("http://a/b?c=d", p.getProperty("URL"));
		Assert.Null(p.getProperty("# comment"));
		Assert.Null(p.getProperty("MISSING"));
	}
}

public class ValueRulesTests
{
	[Fact]
	public void StringUtilsReadsAValueFromALineAndFallsBack()
	{
		// Looking up "x" must give 10 and not the 3 of "smsx", and "epoint" is found despite the
		// space before it.
		string line = "smsx=3;x=10; epoint=G2;rate=1.5;";
		Assert.Equal(10, StringUtils.getIntegerValueFromLine(line, "x", "=", ";"));
		Assert.Equal("G2", StringUtils.getStrValueFromLine(line, "epoint", "=", ";"));
		Assert.Equal(1.5f, StringUtils.getFloatValueFromLine(line, "rate", "=", ";"));
		// "G2" is not a number, so the Integer reader gives null, while `getIntValueFromLine`
		// gives 0 for a missing key.
		Assert.Null(StringUtils.getIntegerValueFromLine(line, "epoint", "=", ";"));
		Assert.Equal(0, StringUtils.getIntValueFromLine(line, "missing", "=", ";"));
		Assert.Null(StringUtils.getStrValueFromLine(null, "x", "=", ";"));
		Assert.Equal(-1, StringUtils.parseInt("x7", -1));
		Assert.Equal(12, StringUtils.parseInt("12", -1));
		Assert.Null(StringUtils.parseInteger("", null));
	}

	[Fact]
	public void EnumClassesFallBackToTheirDefault()
	{
		// `Assert.Same` requires the very same instance, so each code maps to one shared object.
		Assert.Same(Epoint.GUESS_AND_CHECK3, Epoint.getOrDefault("G3"));
		Assert.Same(Epoint.DEFAULT, Epoint.getOrDefault("unknown"));
		Assert.Same(Epoint.DEFAULT, Epoint.getOrDefault(null));
		Assert.Same(FlashGrade.HIGH, FlashGrade.getOrDefault("H"));
		Assert.Same(FlashGrade.DEFAULT, FlashGrade.getOrDefault("Z"));
	}
}
