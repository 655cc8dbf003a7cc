/*
 * Ranking button whose icon can be swapped with a short pulse to draw attention; clicking it opens
 * the ranking panel. Create must run before SetIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public class DMUIRankingListBtn : MonoBehaviour {
    private Image iconImg;

    public void Create() {
        iconImg = transform.Find("Icon").GetComponent<Image>();
    }

    public void SetIcon(Sprite sprite) {
        iconImg.sprite = sprite;
        // Cancelling and resetting the scale lets a repeated call restart the pulse from size 1
        // rather than from a mid-tween size; each leg to 1.2 takes 0.3 s.
        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.one;
        const float targetScale = 1.2f;
        LeanTween.scale(gameObject, new Vector3(targetScale, targetScale, targetScale), 0.3f).setLoopPingPong(5).setEase(LeanTweenType.easeInOutQuad);
    }

    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        DMUIRankingPanel.Instance.Show();
    }
}
