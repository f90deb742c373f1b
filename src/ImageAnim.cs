/*
 * Copies the SpriteRenderer's current sprite into the UI Image every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAnim : MonoBehaviour
{
    public SpriteRenderer SprRenderer;
    public UnityEngine.UI.Image Spr;

    private void Update()
    {
        Spr.sprite = SprRenderer.sprite;
    }
}
