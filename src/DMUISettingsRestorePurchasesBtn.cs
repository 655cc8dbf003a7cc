/*
 * Plays a click, shows the purchase-waiting block, then asks the purchase manager to restore
 * purchases.
 */
using UnityEngine;

public class DMUISettingsRestorePurchasesBtn : MonoBehaviour
{   
    public void OnClick()
    {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
        
        DMUIScreenBlockBtn.Instance.ShowIAPWaiting();
        
        DMIAPManager.Instance.RestorePurchases();
    }
}
