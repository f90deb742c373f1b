/*
 * Builds a closing page with an optional title and subtitle and an OK button that goes back.
 */
using UnityEngine;

public class CloseGenerator : DataGenerator {
	TagWriterOptions options;
	string title;
	string subtitle;
	/// <summary>
	/// The one-argument form uses the options label as the title and shows no subtitle.
	/// </summary>
	public CloseGenerator(TagWriterOptions options) : this(options, options.getLabel(), null) {}	
	public CloseGenerator(TagWriterOptions options, string title, string subtitle){
		this.options = options;
		this.title = title;
		this.subtitle = subtitle;}
	public override string toGenInternal(){
		TagPage nextPage = new TagPage("close*");
		if(title!=null)
			nextPage.add(new TagText(title).withPosition(500, 400).withFont(110, "sliver"));
		if(subtitle!=null)
			nextPage.add(new TagText(subtitle).withPosition(500, 600).withFont(60, "gray"));
		nextPage.add(
			new TagImage("sys_images/okbutton.png")
			.withClickPage("$back")
			.withPosition(500, 700)
			);
		return new TagWriter(nextPage).toGen();
	}
}
