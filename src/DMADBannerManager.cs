/*
 * Keeps one scene-wide banner ad controller that, on Awake, builds a list of ad providers (here
 * only a DMADHeyzap component), picks a random starting index and immediately shows a banner.
 * ShowBannerAD and HasBannerAD move showIndex round-robin across the list. shownADFrame remembers
 * which provider showed last, so HideBannerAD hides that one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DMADBannerManager : MonoBehaviour {

	protected static DMADBannerManager 	instance		= null;
	public static DMADBannerManager Instance				{ get { return instance; } }

	// Singleton
	void Awake() {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;

		Create ();
	}
	
	void OnApplicationQuit () {
		instance = null;
	}

	// AD Frame Layer
	private List<DMADFrame> lAdFrame;

	private DMADFrame shownADFrame;

	private int showIndex;

	// Method
	private void Create () {
		// do not use bidding method but random method
		lAdFrame = new List<DMADFrame> (1);
		
		// Heyzap
		DMADFrame adFrame = gameObject.GetComponent<DMADHeyzap>();
		if (adFrame == null) {
			adFrame = gameObject.AddComponent<DMADHeyzap>();
		}
		lAdFrame.Add(adFrame);
		
		// With one provider, Random.Range(0, 1) returns 0, because the int overload excludes the
		// upper bound.
		showIndex = Random.Range(0, lAdFrame.Count);
		
		ShowBannerAD ();
	}

	public bool HasBannerAD () {
		if ( lAdFrame != null ) {
			for ( int i=0; i<lAdFrame.Count; ++i ) {
				// Probes at most Count providers, starting from showIndex and advancing past ones
				// without a banner; on success showIndex stays on the ready provider, so the next
				// ShowBannerAD uses it.
				if ( lAdFrame[showIndex].HasBannerAD() ) {
					return true;
				}
				
				showIndex++;
				if (showIndex >= lAdFrame.Count) {
					showIndex = 0;
				}
			}
		}
		
		return false;
	}
	
	public void ShowBannerAD () {
		if ( lAdFrame != null ) {
			lAdFrame[showIndex].ShowBannerAD ();
			shownADFrame = lAdFrame[showIndex];

			showIndex++;
			if (showIndex >= lAdFrame.Count) {
				showIndex = 0;
			}
		}
	}
	
	public void HideBannerAD () {
		if ( shownADFrame != null ) {
			shownADFrame.HideBannerAD ();
		}
	}
}
