/*
 * Heyzap-backed provider that overrides the banner and interstitial methods; Awake starts the SDK,
 * registers an interstitial display listener that reports back to DMADInterstitialManager, and
 * prefetches an interstitial.
 */
using UnityEngine;
public class DMADHeyzap : DMADFrame {

	void Awake () {
		Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", 0);

		// The hide, failed and click states all call DidClose, which clears isShown and resumes
		// background music; other states are ignored.
		Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if (adState.Equals("hide")) {
				// Interstital ad hidden.
				DMADInterstitialManager.Instance.DidClose();
			}
			else if (adState.Equals("failed")) {
				// Interstital ad failed to show.
				DMADInterstitialManager.Instance.DidClose();
			}
			else if (adState.Equals("click")) {
				// Interstitial ad clicked.
				DMADInterstitialManager.Instance.DidClose();
			}
		};
		Heyzap.HZInterstitialAd.SetDisplayListener(listener);
		Heyzap.HZInterstitialAd.Fetch ();

		Heyzap.HeyzapAds.HideDebugLogs();
		Heyzap.HeyzapAds.HideThirdPartyDebugLogs();
	}

	/// <summary>
	/// Returns true unconditionally, so the banner manager's probe stops at this provider.
	/// </summary>
	public override bool HasBannerAD () { return true; }

	public override void ShowBannerAD () {
		Heyzap.HZBannerShowOptions bannerOptions = new Heyzap.HZBannerShowOptions ();
		bannerOptions.Position = "bottom";
		Heyzap.HZBannerAd.ShowWithOptions(bannerOptions);

	}

	public override void HideBannerAD () {
		Heyzap.HZBannerAd.Destroy();
		Heyzap.HZBannerAd.Hide ();
	}

	public override bool HasInterstitial () { return Heyzap.HZInterstitialAd.IsAvailable (); }

	public override void ShowInterstitial () {
		Heyzap.HZInterstitialAd.Show ();
	}

}
