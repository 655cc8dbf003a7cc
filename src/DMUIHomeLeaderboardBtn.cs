/*
 * Plays the click sound, then opens the game service's score leaderboard.
 */
using UnityEngine;

public class DMUIHomeLeaderboardBtn : MonoBehaviour {
    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        DMManagerGameService.Instance.ShowLeaderboardScore();
    }
}
