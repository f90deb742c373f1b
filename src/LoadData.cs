/*
 * Plain holder that bundles a PathParser with four sprites given to its constructor, so they can
 * be passed around as one object; it has no behaviour of its own.
 */
using Libs;
using UnityEngine;
using Sprite = UnityEngine.Sprite;

public class LoadData 
{
    public PathParser pathParser;
    public Sprite background, loadingSprite2, errorImage1280Sprite, titleBackground;

    public LoadData(PathParser pathParser, Sprite background, Sprite loadingSprite2, Sprite errorImage1280Sprite, Sprite titleBackground)
    {
        this.pathParser = pathParser;
        this.background = background;
        this.loadingSprite2 = loadingSprite2;
        this.errorImage1280Sprite = errorImage1280Sprite;
        this.titleBackground = titleBackground;
    }
}
