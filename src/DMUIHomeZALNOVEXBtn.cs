/*
 * Plays the click sound, then opens the store's developer page URL with Application.OpenURL.
 */
using UnityEngine;

public class DMUIHomeZALNOVEXBtn : MonoBehaviour {
    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }
}
