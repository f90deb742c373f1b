/*
 * Builds a single 'close*' page with an optional large title and a smaller subtitle, leaving out
 * whichever is null, above an OK button whose click goes to '$back'.
 */
using Libs;

public class MenuCloseGenerator : DataGenerator
{
    private MenuTagWriterOptions options;
    private string title;
    private string subtitle;

    /// <summary>
    /// This form takes the title from the options' label and shows no subtitle.
    /// </summary>
    public MenuCloseGenerator(MenuTagWriterOptions options) : this(options, options.getLabel(), null)
    {
    }

    public MenuCloseGenerator(MenuTagWriterOptions options, string title, string subtitle)
    {
        this.options = options;
        this.title = title;
        this.subtitle = subtitle;
    }

    public override string toGenInternal()
    {
        TagPage page = new TagPage("close*");

        if (title != null)
            page.add(new TagText(title).withPosition(500, 400).withFont(110, "sliver"));

        if (subtitle != null)
            page.add(new TagText(subtitle).withPosition(500, 600).withFont(60, "gray"));

        page.add(new TagImage("sys_images/okbutton.png").withClickPage("$back").withPosition(500, 700));

        return new TagWriter(page).toGen();
    }
}
