/*
 * Scene-wide interstitial controller built like DMADBannerManager, but its provider list is set up
 * in Start rather than Awake and nothing is shown on creation. HasInterstitial asks the provider
 * at showIndex to fetch, then checks availability, rotating round-robin. ShowInterstitial stops
 * background music, shows the ad and sets isShown, which stays true until a provider callback
 * calls DidClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class DMADInterstitialManager : MonoBehaviour {

	protected static DMADInterstitialManager instance		= null;
	public static DMADInterstitialManager Instance				{ get { return instance; } }
	
	// Singleton
	void Awake() {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
	}
	
	void OnApplicationQuit () {
		instance = null;
	}

	// AD Frame Layer
	private List<DMADFrame> lAdFrame;

	private int showIndex;

	/// <summary>
	/// Read by DMGameManager to ignore the Escape key while an ad is on screen.
	/// </summary>
	public bool isShown {
		get; private set;
	}

	// Method
	void Start () {
		// do not use bidding method but random method
		lAdFrame = new List<DMADFrame> (1);
		
		// Heyzap
		DMADFrame adFrame = gameObject.GetComponent<DMADHeyzap>();
		if (adFrame == null) {
			adFrame = gameObject.AddComponent<DMADHeyzap>();
		}
		lAdFrame.Add(adFrame);
		
		showIndex = Random.Range(0, lAdFrame.Count);
	}

	public bool HasInterstitial () {
		// Before Start runs, lAdFrame is null, so this returns false and DMDataManager skips the
		// ad.
		if ( lAdFrame != null ) {
			for ( int i=0; i<lAdFrame.Count; ++i ) {
				lAdFrame[showIndex].FetchInterstitial();
				
				if ( lAdFrame[showIndex].HasInterstitial() ) {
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

	public void ShowInterstitial () {
		if ( lAdFrame != null ) {
			DMSoundManager.Instance.StopBGM();

			lAdFrame[showIndex].ShowInterstitial ();
			isShown = true;

			showIndex++;
			if (showIndex >= lAdFrame.Count) {
				showIndex = 0;
			}
		}
	}

	public void DidShow () {
	}

	public void DidClose () {
		isShown = false;

		DMSoundManager.Instance.PlayBGM();
	}

}
