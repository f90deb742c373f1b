using System;
using System.Collections.Generic;

/// <summary>
/// Text(레이블) Tag. 시간이 지난 다음 나타나게 설정할 수 있다.
/// 각각의 속성<br>
/// - text:             텍스트<br>
/// - delayStart:       지연되기 시작하는 시간(이 시간 이 후 나타남. 없을 경우 바로 나타남)<br>
/// - delayEnd:         지연 끝남(이 시간 이 후 숨겨짐 없을 경우 항상 나타남)<br>
/// - audioID:          Audio ID<br>
/// - fontColor:        폰트 색상<br>
/// - fontColor2:       변하는 폰트 색상<br>
/// - fontSize:         폰트 크기<br>
/// - pos_vx, pox_vy:   위치<br>
/// - rot_z:            회전<br>
/// - width:            넓이<br>
/// - height:           높이<br>
/// - align:            정렬(text 전용)<br>
/// - effect:           텍스트 효과(effect 전용)<br>
/// - layer:            나타나는 Layer 번호<br>
/// </summary>
public class TagText : Tag
{
    private string text;
    private Delay delay;
    private Font font;
    private Position position;
    private Libs.Align align;
    private List<Effect> effectList;

    public TagText(string text)
    {
        this.text = text;
    }

    /// <summary>
    /// Builds a text tag from an image's label; a missing label yields null text, which isValid
    /// then rejects.
    /// </summary>
    public TagText(TagImage tagImage)
        : this(tagImage.getLabel() != null ? tagImage.getLabel().getText() : null)
    {
        if (tagImage.getID() != null) { this.setID(tagImage.getID()); }
        if (tagImage.getBindID() != null) { this.setBindID(tagImage.getBindID()); }
        // Each copied property is cloned so the text and image tags do not share mutable objects.
        if (tagImage.getFont() != null) { this.setFont(tagImage.getFont().clone()); }
        if (tagImage.getPosition() != null) { this.setPosition(tagImage.getPosition().clone()); }
        if (tagImage.getDelay() != null) { this.setDelay(tagImage.getDelay().clone()); }
        if (tagImage.getLayer() != null) { this.setLayer(tagImage.getLayer().clone()); }
    }

    public string getText()
    {
        return text;
    }

    public void setDelay(Delay delay)
    {
        this.delay = delay;
    }

    public void setDelay(int start)
    {
        this.setDelay(new Delay(start));
    }

    public void setDelay(int start, int end)
    {
        this.setDelay(new Delay(start, end));
    }

    public Delay getDelay()
    {
        return delay;
    }

    /// <summary>
    /// A missing delay reads as 0, so the text appears at once.
    /// </summary>
    public int getDelay_Start()
    {
        if (delay == null)
        {
            return 0;
        }
        return delay.getStart();
    }

    public int getDelay_End()
    {
        if (delay == null)
        {
            return 0;
        }
        return delay.getEnd();
    }

    public void setFont(Font font)
    {
        this.font = font;
    }

    public void setFont(int size)
    {
        this.setFont(new Font(size));
    }

    public void setFont(int size, string color)
    {
        this.setFont(new Font(size, color));
    }

    /// <summary>
    /// 두가지 색상을 사용할 경우.
    /// </summary>
    /// <param name="size">폰트 크기</param>
    /// <param name="color">폰트 색상1</param>
    /// <param name="color2">폰트 색상2</param>
    public void setFont(int size, String color, String color2)
    {
        this.setFont(new Font(size, color, color2));
    }

    public Font getFont()
    {
        return font;
    }

    public string getFont_Color()
    {
        if (font == null)
        {
            return null;
        }
        return font.getColor();
    }
    public string getFont_Color2()
    {
        if (font == null)
        {
            return null;
        }
        return font.getColor2();
    }

    /// <summary>
    /// With no font set the size falls back to 100.
    /// </summary>
    public int getFont_Size()
    {
        if (font == null)
        {
            return 100;
        }
        return font.getSize();
    }

    public void setPosition(Position position)
    {
        this.position = position;
    }

    /// <summary>
    /// 위치 정보를 설정한다.
    /// </summary>
    /// <param name="vx">좌측상단 x값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    /// <param name="vy">좌측상단 y값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    public void setPosition(int vx, int vy)
    {
        this.setPosition(new Position(vx, vy));
    }

    /// <summary>
    /// 좌측 상단을 좌표값을 기준으로 텍스트의 폭과 넓이를 지정한다.
    /// 폭과 넓이보다 텍스트가 커지면 잘린다.
    /// </summary>
    /// <param name="vx">좌측상단 x값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    /// <param name="vy">좌측상단 y값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    /// <param name="width">넓이</param>
    /// <param name="height">높이</param>
    public void setPosition(int vx, int vy, MinMaxInt width, MinMaxInt height)
    {
        this.setPosition(new Position(vx, vy, width, height));
    }

    /// <summary>
    /// 좌측 상단을 좌표값을 기준으로 텍스트의 폭과 넓이를 지정한다.
    /// 폭과 넓이보다 텍스트가 커지면 잘린다.
    /// </summary>
    /// <param name="vx">좌측상단 x값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    /// <param name="vy">좌측상단 y값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    /// <param name="width">넓이</param>
    /// <param name="height">높이</param>
    public void setPosition(int vx, int vy, string width, string height)
    {
        this.setPosition(new Position(vx, vy, new MinMaxInt(width), new MinMaxInt(height)));
    }
    /// <summary>
    /// 폭과 넓이보다 텍스트가 커질때 다음 할일을 지정한다.
    /// </summary>
    /// <param name="vx">좌측상단 x값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    /// <param name="vy">좌측상단 y값 (기준값은 화면중앙 0,0 이고 좌측상단이 -720, -530)</param>
    /// <param name="width">넓이</param>
    /// <param name="height">높이</param>
    /// <param name="isFull">텍스트의 크기가 커질때 슬롯을 넘어가면 어떻게 할 것인지<br>
    ///     true: 다음 라인으로(SLOTFULL_NEXT_LINE)<br>
    ///     false: 그냥 넘어가기(SLOTFULL_PASS_THROUGH)<br>
    /// </param>
    public void setPosition(int vx, int vy, MinMaxInt width, MinMaxInt height, bool isFull)
    {
        this.setPosition(new Position(vx, vy, width, height, isFull));
    }

    public Position getPosition()
    {
        return position;
    }

    /// <summary>
    /// Without a position the text sits at 0,0, which the setPosition notes describe as the screen
    /// centre.
    /// </summary>
    public int getPosition_X()
    {
        if (position == null)
        {
            return 0;
        }
        return position.getX();
    }

    public int getPosition_Y()
    {
        if (position == null)
        {
            return 0;
        }
        return position.getY();
    }

    public TagText withPosition(Position position)
    {
        setPosition(position);
        return this;
    }

    public TagText withPosition(int vx, int vy)
    {
        setPosition(vx, vy);
        return this;
    }

    public TagText withPosition(int vx, int vy, string width, string height)
    {
        setPosition(new Position(vx, vy, new MinMaxInt(width), new MinMaxInt(height)));
        return this;
    }

    public TagText withPosition(int vx, int vy, MinMaxInt width, MinMaxInt height)
    {
        setPosition(vx, vy, width, height);
        return this;
    }

    public TagText withPosition(int vx, int vy, MinMaxInt width, MinMaxInt height, bool isFull)
    {
        setPosition(vx, vy, width, height, isFull);
        return this;
    }

    public void setAlign(Libs.Align align)
    {
        this.align = align;
    }

    public void setAlign(Libs.Halign align)
    {
        this.setAlign(new Libs.Align(align));
    }

    public void setAlign(Libs.Valign valign)
    {
        this.setAlign(new Libs.Align(valign));
    }

    public void setAlign(Libs.Halign halign, Libs.Valign valign)
    {
        this.setAlign(new Libs.Align(halign, valign));
    }

    public Libs.Align getAlign()
    {
        return align;
    }

    /// <summary>
    /// Missing alignment falls back to DEFAULT on each axis independently.
    /// </summary>
    public Libs.Halign getAlign_Halign()
    {
        if (align == null)
        {
            return Libs.Halign.DEFAULT;
        }
        return align.getHalign();
    }

    public Libs.Valign getAlign_Valign()
    {
        if (align == null)
        {
            return Libs.Valign.DEFAULT;
        }
        return align.getValign();
    }

    private List<Effect> makeEffectList(int length)
    {
        if (effectList == null)
        {
            effectList = new List<Effect>(length);
        }
        return effectList;
    }

    public TagText addEffect(Effect effect)
    {
        // Unlike the URL list, effects are not checked for duplicates; the same effect can be
        // added twice.
        makeEffectList(10).Add(effect);
        return this;
    }

    public TagText addEffect(EffectType effectType, params string[] param)
    {
        return addEffect(new Effect(effectType, param));
    }

    public bool hasEffect(Effect effect)
    {
        if (effectList == null)
        {
            return false;
        }
        return effectList.Contains(effect);
    }

    public bool hasEffect(EffectType effectType)
    {
        if (effectList == null)
        {
            return false;
        }
        foreach (Effect effect in effectList)
        {
            // EffectType has one instance per type, so the same instance is looked for.
            if (effect.getEffectType() == effectType)
            {
                return true;
            }
        }
        return false;
    }

    public List<Effect> getEffectList()
    {
        return effectList;
    }

    /// <summary>
    /// Stores the caller's list as is, so later changes to that list show up here.
    /// </summary>
    public void setEffectList(List<Effect> list)
    {
        this.effectList = list;
    }

    public TagText withAlign(Libs.Align align)
    {
        setAlign(align);
        return this;
    }

    public TagText withAlign(Libs.Halign halign)
    {
        setAlign(new Libs.Align(halign));
        return this;
    }

    public TagText withAlign(Libs.Valign valign)
    {
        setAlign(new Libs.Align(valign));
        return this;
    }

    public TagText withFont(Font font)
    {
        setFont(font);
        return this;
    }

    public TagText withFont(int size)
    {
        setFont(size);
        return this;
    }

    public TagText withFont(int size, string color)
    {
        setFont(size, color);
        return this;
    }

    public TagText withFont(int size, string color, string color2)
    {
        setFont(new Font(size, color, color2));
        return this;
    }

    public TagText withDelay(int start)
    {
        this.setDelay(new Delay(start));
        return this;
    }

    public TagText withDelay(int start, int end)
    {
        this.setDelay(new Delay(start, end));
        return this;
    }

    public TagText withLayer(int layerNum)
    {
        this.setLayer(new Layer(layerNum));
        return this;
    }

    public TagText withLayer(Layer layer)
    {
        this.setLayer(layer);
        return this;
    }

    public override string ToString()
    {
        return $"{nameof(TagText)} [text={text}]";
    }

    public override object clone()
    {
        // The overload taking text lets a copy keep every property but carry different text.
        return clone(this.text);
    }

    public object clone(string text)
    {
        TagText newTag = new TagText(text);

        if (this.ID != null)
        {
            newTag.setID(this.ID);
        }
        if (this.bindID != null)
        {
            newTag.setBindID(this.bindID);
        }
        if (this.align != null)
        {
            newTag.setAlign(this.align.clone());
        }
        if (this.delay != null)
        {
            newTag.setDelay(this.delay.clone());
        }
        if (effectList != null && effectList.Count > 0)
        {
            foreach (Effect effect in effectList)
            {
                // Effects are shared by reference with the source, unlike the other properties,
                // which are cloned.
                newTag.addEffect(effect);
            }
        }
        if (this.font != null)
        {
            newTag.setFont(this.font.clone());
        }
        if (this.layer != null)
        {
            newTag.setLayer(this.layer.clone());
        }
        if (this.position != null)
        {
            newTag.setPosition(this.position.clone());
        }
        return newTag;
    }

    public override bool isValid()
    {
        // Whitespace-only text counts as empty and makes the tag invalid.
        return !(text == null || text.Trim().Equals(""));
    }
}
