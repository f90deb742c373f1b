/*
 * Turns a slide style string into colors, alignment, font size, a line break marker, a line gap,
 * paddings and a text background image path. The constructor calls load, which reads each key
 * through StringUtils using the "=" and ";" delimiters and fills in a default for each unset
 * value. The unset paddings are derived from the font size. The setters then let callers override
 * single fields after loading.
 */
using UnityEngine;
using Libs;

public class SlideStyles
{
	public static readonly Color DEFAULT_COLOR = JColor.WHITE;
	public static readonly Color DEFAULT_COLOR2 = JColor.YELLOW;
	public static readonly Color DEFAULT_COLOR3 = JColor.RED;
	public static readonly TextHalign DEFAULT_HALIGN = TextHalign.LEFT;
	public static readonly Valign DEFAULT_VALIGN = Valign.MIDDLE;
	public const int DEFAULT_FONT_SIZE = 40;
	public const float DEFAULT_LINE_GAP = 1.5f;
	/// <summary>
	/// These are the start and end delimiters passed to every StringUtils lookup in load.
	/// </summary>
	public const string VALUE_START = "=";
	public const string VALUE_END = ";";
	
	private Color color;
	private Color color2;
	private Color color3;
	private TextHalign textHalign;
	private Valign valign;
	private int fontSize;
	private string newLine;
	/// <summary>
	/// The line gap is nullable. load replaces a null or negative result with DEFAULT_LINE_GAP.
	/// </summary>
	private float? lineGap;
	private int padding_left;
	private int padding_top;
	private int padding_right;
	private int padding_bottom;
	/// <summary>
	/// The names of the text background colors. The text_bg value ends up inside the background
	/// image path.
	/// </summary>
	public enum TextBgColor{black, white, red,green,blue, yellow, none} 
	public const TextBgColor DEFAULT_TEXT_BG_COLOR = TextBgColor.black;
	private string text_bg;
	public SlideStyles(string styles){
		load(styles);
	}
	
	public Color getColor() {
		return color;
	}
	
	public Color getColor2() {
		return color2;
	}
	
	public Color getColor3() {
		return color3;
	}
	
	public TextHalign getTextHalign() {
		return textHalign;
	}
	
	public Valign getValign() {
		return valign;
	}
	
	public int getFontSize() {
		return fontSize;
	}

	public string getNewLine() {
		return newLine;
	}

	public float? getLineGap() {
		return lineGap;
	}
	
	public int getPaddingLeft() {
		return padding_left;
	}

	public int getPaddingTop() {
		return padding_top;
	}

	public int getPaddingRight() {
		return padding_right;
	}

	public string getTextBg() {
		return text_bg;
	}
	
    public int getPaddingBottom() {
        return padding_bottom;
    }

    public int getPadding_left() {
        return padding_left;
    }

    public void setPadding_left(int padding_left) {
        this.padding_left = padding_left;
    }

    public int getPadding_top() {
        return padding_top;
    }

    public void setPadding_top(int padding_top) {
        this.padding_top = padding_top;
    }

    public int getPadding_right() {
        return padding_right;
    }

    public void setPadding_right(int padding_right) {
        this.padding_right = padding_right;
    }

    public int getPadding_bottom() {
        return padding_bottom;
    }

    public void setPadding_bottom(int padding_bottom) {
        this.padding_bottom = padding_bottom;
    }

    public string getText_bg() {
        return text_bg;
    }

    public void setText_bg(string text_bg) {
        this.text_bg = text_bg;
    }

    public void setColor(Color color) {
        this.color = color;
    }

    public void setColor2(Color color2) {
        this.color2 = color2;
    }

    public void setColor3(Color color3) {
        this.color3 = color3;
    }

    public void setTextHalign(TextHalign textHalign) {
        this.textHalign = textHalign;
    }

    public void setValign(Valign valign) {
        this.valign = valign;
    }

    public void setFontSize(int fontSize) {
        this.fontSize = fontSize;
    }

    public void setNewLine(string newLine) {
        this.newLine = newLine;
    }
    
    public void setLineGap(float lineGap) {
    	this.lineGap = lineGap;
    }
    
	/// <summary>
	/// Assigns every field on each call, so calling load again discards earlier values and any
	/// setter overrides.
	/// </summary>
	public void load(string styles){
		string colorStr = StringUtils.getStrValueFromLine(styles, "color", VALUE_START, VALUE_END);
		// When no value is set, the three colors default to white, yellow and red in turn.
		color = JColor.get(colorStr, DEFAULT_COLOR);

		string color2Str = StringUtils.getStrValueFromLine(styles, "color2", VALUE_START, VALUE_END);
 		color2 = JColor.get(color2Str, DEFAULT_COLOR2);

		string color3Str = StringUtils.getStrValueFromLine(styles, "color3", VALUE_START, VALUE_END);
		color3 = JColor.get(color3Str, DEFAULT_COLOR3);

		string halignStr = StringUtils.getStrValueFromLine(styles, "halign", VALUE_START, VALUE_END);
		// The default is set first, so a missing halign line keeps LEFT. A present value goes
		// through getOrDefault.
		textHalign = DEFAULT_HALIGN;
		if( halignStr != null) {
			textHalign = TextHalign.getOrDefault(halignStr);
		}
		
		string valignStr = StringUtils.getStrValueFromLine(styles, "valign", VALUE_START, VALUE_END);
		valign = DEFAULT_VALIGN;
		if( valignStr != null) {
			valign = Valign.getOrDefault(valignStr);
		}
	
		// A result of 0 is replaced by 40, so a font size of zero can't be set through the style
		// string.
		fontSize = StringUtils.getIntValueFromLine(styles, "font_size", VALUE_START, VALUE_END);
		if( fontSize == 0) {
			fontSize = DEFAULT_FONT_SIZE;
		}

		newLine = StringUtils.getStrValueFromLine(styles, "new_line", VALUE_START, VALUE_END);
		if( newLine == null) {
			newLine = "<br/>";
		}
		
		lineGap = StringUtils.getFloatValueFromLine(styles, "line_gap", VALUE_START, VALUE_END);
		// Null or negative gaps become 1.5, while a gap of 0 is kept.
		if( lineGap == null || lineGap < 0) {
			lineGap = DEFAULT_LINE_GAP;
		}
		
		// fontSize must already be resolved here because the unset paddings derive from it. With
		// font_size=30, the left and right paddings become 60 and the top and bottom become 30.
		// With no font size given, they become 80 and 40.
		padding_left = StringUtils.getIntValueFromLine(styles, "padding_left", VALUE_START, VALUE_END);
		if( padding_left == 0) {
			padding_left = fontSize * 2;
		}
		
		padding_top = StringUtils.getIntValueFromLine(styles, "padding_top", VALUE_START, VALUE_END);
		if( padding_top == 0) {
			padding_top = fontSize;
		}

		padding_right = StringUtils.getIntValueFromLine(styles, "padding_right", VALUE_START, VALUE_END);
		if( padding_right == 0) {
			padding_right = fontSize * 2;
		}

		padding_bottom = StringUtils.getIntValueFromLine(styles, "padding_bottom", VALUE_START, VALUE_END);
		if( padding_bottom == 0) {
			padding_bottom = fontSize;
		}

		string textbgColor = StringUtils.getStrValueFromLine(styles, "text_bg", VALUE_START, VALUE_END);
		if( textbgColor != null){
			try{
				System.Enum.Parse(typeof(TextBgColor), textbgColor);
			}
			catch(System.ArgumentException){
			}
		}
		else{
			// A missing text_bg uses black, which gives "images/transparent_black.png".
			textbgColor = TextBgColor.black.ToString();
		}
		
		// For example, "text_bg=white;" produces "images/transparent_white.png".
		text_bg = "images/transparent_" + textbgColor + ".png";
	}
}
