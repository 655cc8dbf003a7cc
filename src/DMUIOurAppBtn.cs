/*
 * Maps the app type chosen in the inspector to a store bundle id and opens that app's store page.
 * Any type without a case leaves the id null, and the general site address is opened instead.
 */
using UnityEngine;

public class DMUIOurAppBtn : MonoBehaviour {
    public DMOurAppType appType;

    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();

        string bundleId = null;

        switch (appType) {
            case DMOurAppType.BrainScore: {
                    bundleId = "YOUR_BRAIN_SCORE_BUNDLE_ID";
                    break;
                }
            case DMOurAppType.PrisonBreak: {
                    bundleId = "YOUR_PRISON_BREAK_BUNDLE_ID";
                    break;
                }
            case DMOurAppType.SnakePlane: {
                    bundleId = "YOUR_SNAKE_PLANE_BUNDLE_ID";
                    break;
                }
        }

        if (bundleId != null) {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleId);
        }
        else {
            Application.OpenURL("http://games.example/");
        }
    }
}
