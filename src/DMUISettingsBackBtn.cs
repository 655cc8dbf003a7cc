/*
 * Plays the normal click sound and hides the settings panel with its fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class DMUISettingsBackBtn : MonoBehaviour
{
    public void OnClick()
    {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        
        DMUISettingsPanel.Instance.Hide(true);
    }   
}
