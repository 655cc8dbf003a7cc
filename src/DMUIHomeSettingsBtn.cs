/*
 * Plays the click sound, then shows the settings panel singleton.
 */
using UnityEngine;

public class DMUIHomeSettingsBtn : MonoBehaviour {
    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        DMUISettingsPanel.Instance.Show();
    }
}
