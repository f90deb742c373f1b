/*
 * Lets a RawImage size itself to forced dimensions instead of the texture's own, keeping the
 * texture's aspect ratio when only one dimension is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizingRawImage : RawImage
{
    public float ForceWidth = 0;
    public float ForceHeight = 0;

    public override void SetNativeSize()
    {
        // With a 200x100 texture and only ForceWidth set to 50, the height is 50 / 200 × 100 = 25;
        // with neither above zero, the base native size applies.
        if (ForceWidth > 0)
            if (ForceHeight > 0)
                rectTransform.sizeDelta = new Vector2(ForceWidth, ForceHeight);
            else
                rectTransform.sizeDelta = new Vector2(ForceWidth, ForceWidth / texture.width * texture.height);
        else
            if (ForceHeight > 0)
            rectTransform.sizeDelta = new Vector2(ForceHeight / texture.height * texture.width, ForceHeight);
        else
            base.SetNativeSize();
            
    }
}
