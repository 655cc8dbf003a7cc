/*
 * Builds a native share sheet with a promotional text, a link and a screenshot of the current
 * screen. It places the popover at the last touch point and shows the sheet with no completion
 * callback.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class DMUIHomeShareBtn : MonoBehaviour {
    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();

        ShareSheet shareItem	= new ShareSheet()
        {
            Text							= "Download [Snake on a Plane] ",
            URL								= "http://games.example/snakeonaplane/"
        };

        shareItem.AttachScreenShot();

        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(shareItem, null);
    }
}
