/*
 * Plays the click sound, then opens the game service's achievements view.
 */
using UnityEngine;

public class DMUIHomeAchievementBtn : MonoBehaviour {
    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        DMManagerGameService.Instance.ShowAchievements();
    }
}
