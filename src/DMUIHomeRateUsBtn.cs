/*
 * Plays the click sound, then asks UniRate to prompt for a rating if a network is available.
 */
using UnityEngine;

public class DMUIHomeRateUsBtn : MonoBehaviour {
    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        UniRate.Instance.RateIfNetworkAvailable();
    }
}
