/*
 * Runs the start splash: an opaque white panel with a logo that fades in, holds and fades out.
 * After that the game manager is notified, and the panel fades out and destroys itself. Each stage
 * starts the next from its OnComplete, giving 1 s fade-in, 1 s hold, 1 s fade-out, then a 1 s
 * panel fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DMUISplashPanel : MonoBehaviour {
    // time constants
    const float FadeDuration = 1f;
    const float ShowDuration = 1f;
    public const float SceneDuration = 3f;

    // local
    private Image panelImg;
    private Image logoImg;
    /// <summary>
    /// Color is a struct, so alpha is changed on these cached copies and then reassigned to each
    /// Image.
    /// </summary>
    private Color panelColor = Color.white;
    private Color logoColor = Color.white;

    void Awake() {
        panelImg = GetComponent<Image>();
        panelImg.color = panelColor;
        logoImg = transform.Find("Logo").GetComponent<Image>();
        logoColor.a = 0f;
        logoImg.color = logoColor;
    }

    void Start() {
        StartCoroutine(EnuStart());
    }

    private IEnumerator EnuStart() {
        yield return null;
        LeanTween.value(gameObject, 0f, 1f, FadeDuration).setEase(LeanTweenType.easeOutCubic)
            .setOnUpdate((float alpha) => {
                logoColor.a = alpha;
                logoImg.color = logoColor;
            }).setOnComplete(OnFinishLogoFadeIn);
    }

    private void OnFinishLogoFadeIn() {
        LeanTween.value(gameObject, 1f, 0f, FadeDuration).setEase(LeanTweenType.easeInCubic).setDelay(ShowDuration)
            .setOnUpdate((float alpha) => {
                logoColor.a = alpha;
                logoImg.color = logoColor;
            }).setOnComplete(OnFinishLogoFadeOut);
    }

    private void OnFinishLogoFadeOut() {
        // The notification comes at the start of the panel fade, not after it, so whatever the
        // manager starts runs while the white panel is still clearing.
        DMGameManager.Instance.FinishStartSplashPanel();

        LeanTween.value(gameObject, 1f, 0f, FadeDuration).setEase(LeanTweenType.easeInCubic)
            .setOnUpdate((float alpha) => {
                panelColor.a = alpha;
                panelImg.color = panelColor;
            }).setOnComplete(() => {
                Destroy(gameObject);
            });
    }
}
