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
		Assert.Throws<TagParseException>(() => TagUtils.getInsideInt(xml, new JTag("missing")));
	}

	[Fact]
	public void PropertiesLoadReadsKeyValueLines()
	{
		var p = new Properties();
		p.load(new TextAsset("# comment\nSCREEN_WIDTH = 1280\r\n\nURL=http://a/b?c=d\nSCREEN_WIDTH=720\n"));
		Assert.Equal("720", p.getProperty("SCREEN_WIDTH"));
		Assert.Equal("http://a/b?c=d", p.getProperty("URL"));
		Assert.Null(p.getProperty("# comment"));
		Assert.Null(p.getProperty("MISSING"));
	}
}
