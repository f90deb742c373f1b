/*
 * Turns a text tag into a label on the page. Init substitutes one variable from TagPlayer into the
 * text, sets the font and alignment, and picks a position. It then attaches effects through
 * EffectManager for start and end delays, sliding, blinking and moving from an offset, and can add
 * a background box behind the label. The position is chosen in a fixed order: recording-button
 * labels matched by their text go to a fixed spot, then an explicit px and py, then the tag's own
 * position. The object is its own effect listener, and onEffectStop only logs.
 */
using UnityEngine;
using Sprite = UnityEngine.Sprite;
using System;
using Libs;
using UnityEngine.UI;

internal class TagTextObject : TagObject, JEffectListener
{
    public const string TAG = "TagTextObj";
    private TagText tagText;
    private string pageName;
    private int partidx;

    private bool isEffectShuttle = false;
    private float shuttle_ox = 0.0f, shuttle_oy = 0.0f;
    private SignedFloat shuttle_paramx;
    private SignedFloat shuttle_paramy;
    private float shuttle_speed;

    public override Tag getTag()
    {
        return tagText;
    }

    public override void release()
    {
        lock (lockObject)
        {
            base.release();
            tagText = null;
            pageName = null;
        }
    }
    public TagTextObject Init(TagText tagText, string pageName, System.DateTime pageStartTime)
    {
        // Passes no explicit position, part index 0, no font override and no background, so the
        // tag's own position and font size apply.
        return Init(tagText, pageName, pageStartTime, null, null, default(Color), 0);
    }
    public enum BG_TYPE
    {
        NONE,
        ROUNDED,
        RED_BOX,
        GREEN_BOX
    }
    public TagTextObject Init(TagText tagText, string pageName, System.DateTime pageStartTime, float? px, float? py, Color jcolor, int partidx, float fontSize = 0, BG_TYPE textBG = BG_TYPE.NONE)
    {
        this.tagText = tagText;
        this.pageName = pageName;

        string text = makeText(this.tagText.getText());
        // These labels are recognised by their text alone; they are always centred and placed at
        // local (640, 50).
        bool isRecButtonLabel = text != null && (text.Contains("아는 단어") || text.StartsWith("Set ") || text.StartsWith("나만의 스크랩에"));
        // 문장 한 줄 설정.
        if (tagText != null && tagText.getFont() != null) 
            setLabelFont(jcolor, fontSize>0?fontSize:getRealFontSize(tagText.getFont().getSize()), text, isRecButtonLabel ? Halign.CENTER : tagText.getAlign_Halign());
        this.partidx = partidx;
        if (isRecButtonLabel)
        {
            transform.SetLocalPosition(640f, 50f);
        }
        else if (px.HasValue && py.HasValue)
        {
            // Used only when both px and py have values; with just one set, the tag's own position
            // applies.
            transform.SetLocalPosition(px.Value, py.Value);     
        }   
        else if (tagText.getPosition() != null)
        {
            this.setVirtualLocation(tagText.getPosition().getX(), tagText.getPosition().getY());
        }

        // Add effect - start delay
        if (tagText.getDelay_Start() > 0)
        {
            // Start and end delay effects are added only for delays above 0, and they receive the
            // raw tag text rather than the substituted text.
            Singleton<EffectManager>.Instance.AddEffect<ShowEffect>(gameObject).Init(tagText.getText(), tagText.getDelay_Start());
        }

        // Add effect - end delay
        if (tagText.getDelay_End() > 0)
        {
            Singleton<EffectManager>.Instance.AddEffect<HidingEffect>(gameObject).Init(tagText.getText(), tagText.getDelay_End(), 100);
        }
        
        if (tagText.hasEffect(EffectType.SHOW_SLIDING))
        {
            // Sliding starts from the position set above, so this step must stay after the
            // positioning code.
            Singleton<EffectManager>.Instance.AddEffect<ShowSlidingEffect>(gameObject).Init(transform.GetX(), transform.GetY());
        }


        if (tagText.getEffectList() != null)
        {
            foreach (Effect effect in tagText.getEffectList())
            {
                if (effect.getName() != null)
                {
                    if (effect.equals(EffectType.BLINK))
                    {
                        // Blink reads params 1 to 3, each parsed with 30 as the fallback argument.
                        int blinkRank = StringUtils.parseInt(effect.getParam(1), 30);
                        int blinkTimeMax5 = StringUtils.parseInt(effect.getParam(2), 30);
                        int startDelay = StringUtils.parseInt(effect.getParam(3), 30);
                        Singleton<EffectManager>.Instance.AddEffect<BlinkEffect>(gameObject).Init("blink", blinkRank, blinkTimeMax5, startDelay);
                    } else if (effect.equals(EffectType.SHUTTLE))
                    {
                        isEffectShuttle = true;
                        shuttle_paramx = SignedFloat.parse(effect.getParam(1));
                        shuttle_paramy = SignedFloat.parse(effect.getParam(2));
                        shuttle_speed = StringUtils.parseInt(effect.getParam(3), 1);
                    } else if (effect.equals(EffectType.MOVE_FROM))
                    {
                        SignedFloat x = SignedFloat.parse(effect.getParam(1));
                        SignedFloat y = SignedFloat.parse(effect.getParam(2));
                        int time = StringUtils.parseInt(effect.getParam(3), 1);
                        float startDelay = StringUtils.parseFlo(effect.getParam(4), 0.0f);

                        if (x != null && y != null)
                        {
                            // The offsets are resolved against the current position. The label
                            // jumps to that start point, and MoveEffect carries it back to the
                            // original (nx, ny). The time falls back to 1 and the start delay to
                            // 0.0.
                            float ox = x.caculate(transform.GetX());
                            float oy = y.caculate(transform.GetY());
                            float nx = transform.GetX();
                            float ny = transform.GetY();
                            transform.SetX(ox);
                            transform.SetY(oy);

                            Singleton<EffectManager>.Instance.AddEffect<MoveEffect>(gameObject).Init("move_from", nx, ny, time, startDelay);
                        }
                    }
                }
                if (isEffectShuttle)
                {
                    // This runs inside the loop, so once SHUTTLE has been seen, the origin is
                    // re-recorded after every later effect, including a MOVE_FROM that has just
                    // moved the label.
                    shuttle_ox = transform.GetX();
                    shuttle_oy = transform.GetY();
                }
            }
        }
        // The rounded background needs the tag's font. It is a sliced sprite 1.25 times the
        // label's preferred width and 64 high; the label turns black and moves to the last sibling
        // slot so it draws on top.
        if (textBG == BG_TYPE.ROUNDED)
        {
            if (tagText.getFont() != null)
            {
                var rectBg = Util.MakeComponent<UnityEngine.UI.Image>("text_bg", this.transform);
                rectBg.rectTransform.localPosition = Vector3.zero;
                rectBg.sprite = Resources.Load<Sprite>("images/rounded_square4");
                rectBg.type = UnityEngine.UI.Image.Type.Sliced;
                rectBg.color = new Color(252.0f / 255.0f, 203.0f / 255.0f, 35.0f / 255.0f);
                rectBg.rectTransform.sizeDelta = new Vector2(this.Label.preferredWidth * 1.25f, 64);
                Label.color = Color.black;
                Label.transform.SetAsLastSibling();
            }
        }
        else if (textBG != BG_TYPE.NONE)
        {
            // Either box is a fixed 340 by 133 rectangle, with one colour for RED_BOX and another
            // otherwise. The label is raised 35 units inside it and drawn last.
            var rectBg = Util.MakeComponent<RawImage>("text_bg", this.transform);
            rectBg.rectTransform.localPosition = Vector3.zero;
            rectBg.color = textBG == BG_TYPE.RED_BOX ? new Color(65.0f / 255.0f, 35.0f / 255.0f, 36.0f / 255.0f) : new Color(22.0f / 255.0f, 51.0f / 255.0f, 40.0f / 255.0f);
            rectBg.rectTransform.sizeDelta = new Vector2(340, 133);
            {
                var pos = Label.transform.localPosition;
                pos.y += 35f;
                Label.transform.localPosition = pos;
            }
            Label.transform.SetAsLastSibling();
        }
        return this;
    }

    /// <summary>
    /// Replaces only the first ${name}; later placeholders stay literal. An unset variable or a
    /// missing closing brace returns the text unchanged. Example: "Score ${pt} pts" with pt set to
    /// "7" gives "Score 7 pts".
    /// </summary>
    private string makeText(string text)
    {
        if (text == null) return null;

        int varIdxS = text.IndexOf("${");
        if (varIdxS < 0) return text;
        int varIdxE = text.IndexOf("}", varIdxS + 1);
        if (varIdxE < 0) return text;
        string prefix = text.Substring(0, varIdxS);
        string varStr = text.Substring(varIdxS + "${".Length, varIdxE - (varIdxS + "${".Length));
        string remainStr = text.Substring(varIdxE + "}".Length);

        string varValue = TagPlayer.getInstance().getVar(varStr);
        if (varValue != null)
            return prefix + varValue + remainStr;
        else
            return text;
    }

    public override string ToString()
    {
        if (tagText == null) return null;
        // The font size reads 0 when no label exists.
        return tagText.ToString() + ", fontsize=" + ((this.Label == null) ? 0 : this.Label.fontSize);
    }

    /// <summary>
    /// Floating only when the tag carries the FLOATING effect.
    /// </summary>
    public override bool isFloating()
    {
        if (tagText == null) return false;

        return tagText.hasEffect(EffectType.FLOATING);
    }

    public override int pickLayer()
    {
        if (tagText == null || tagText.getLayer() == null) return 0;
        else return (int)tagText.getLayer().getLayerNum();
    }

    public override string pickID()
    {
        if (tagText == null) return null;
        return tagText.getID();
    }

    /// <summary>
    /// Only logs when the shuttle effects end, and always returns false.
    /// </summary>
    public bool onEffectStop(JEffect jeffect, string command)
    {
        Log.d("main", "effect_stopped  (jeffect=" + jeffect.getName() + ")");
        if (jeffect.hasName("shuttle_go"))
        {
            print("EFFECT_NAME_SHUTTLE_GO end");
        } else if (jeffect.hasName("shuttle_come"))
        {
            print("EFFECT_NAME_SHUTTLE_COME end");
        }
        return false;
    }
}
