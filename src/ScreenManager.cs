/*
 * Each frame, drives every child ScreenContainer's DoGame.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasRenderer))]
public class ScreenManager : AppSingleton<ScreenManager>
{

    protected override void Init()
    {
    }

    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // A child without a ScreenContainer yields null here.
            var screenContainer = transform.transform.GetChild(i).gameObject.GetComponent<ScreenContainer>();
            screenContainer.DoGame();
        }
    }
}
