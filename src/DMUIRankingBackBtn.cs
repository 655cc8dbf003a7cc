/*
 * Plays the click sound, then hides the ranking panel, passing true to Hide.
 */
using UnityEngine;

public class DMUIRankingBackBtn : MonoBehaviour {
    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        DMUIRankingPanel.Instance.Hide(true);
    }
}
