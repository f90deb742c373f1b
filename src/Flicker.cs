/*
 * Makes every UI graphic under this object pulse by fading their alpha out over 1.5 seconds and
 * back in over 0.75 seconds. Two coroutines do this, and each one starts the other when its wait
 * ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class Flicker : MonoBehaviour {
    private const float fadeInDuration = 0.75f;
    private const float fadeOutDuration = 1.5f;
    private MaskableGraphic[] graphics;
    private void Awake() {
        graphics = GetComponentsInChildren<MaskableGraphic>();
        return;
    }
    private void Start() {
        StartCoroutine(Fadeout());
        return;
    }
    private void OnEnable() {
        StartCoroutine(Fadeout());
        return;
    }
    /// <summary>
    /// Stopping the coroutines breaks the fade-out/fade-in chain, so enabling the object again
    /// begins a fresh cycle with a fade-out.
    /// </summary>
    private void OnDisable() {
        StopAllCoroutines();
        return;
    }
    private IEnumerator Fadein() {
        int i;
        for (i = 0; i < graphics.Length; i = i + 1) {
            graphics[i].CrossFadeAlpha(1f, fadeInDuration, false);
        }
        yield return new WaitForSeconds(fadeInDuration);
        StartCoroutine(Fadeout());
    }
    private IEnumerator Fadeout() {
        int i;
        for (i = 0; i < graphics.Length; i = i + 1) {
            graphics[i].CrossFadeAlpha(0.0f, fadeOutDuration, false);
        }
        yield return new WaitForSeconds(fadeOutDuration);
        StartCoroutine(Fadein());
    }
}
