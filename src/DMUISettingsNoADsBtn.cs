/*
 * Plays a click, shows the purchase-waiting block, then starts the no-ads purchase.
 */
using UnityEngine;

public class DMUISettingsNoADsBtn : MonoBehaviour
{   
    public void OnClick()
    {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        
        DMUIScreenBlockBtn.Instance.ShowIAPWaiting();
        
        DMIAPManager.Instance.BuyNoADs();
    }
}
