/*
 * Holds the player's persistent state: play counts, current and best score, ranking, the no-ads
 * purchase flag and sound volume. Most values go to PlayerPrefs and the best score to
 * ObscuredPrefs; each setter marks the matching dirty flag, and Save flushes only flagged stores,
 * also when the app pauses. Create must run first (DMGameManager calls it) to set crypto keys,
 * start cheat detectors, load values and add the ad managers unless no-ads was bought.
 * StartPlayMode and StartHomeMode bracket each round: the first resets the score, and the second
 * records the best score, reports to game services and may show an interstitial.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

public class DMDataManager : MonoBehaviour {

	protected static DMDataManager 	instance		= null;
	public static DMDataManager Instance			{ get { return instance; } }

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

	/// <summary>
	/// Dirty flags are set after writing to ObscuredPrefs or PlayerPrefs and cleared by Save just
	/// before it flushes that store.
	/// </summary>
	public bool needToObscuredPrefSave {
		get; set;
	}

	public bool needToPlayerPrefSave {
		get; set;
	}

	// play count
	public int playCountAllTime {
		get; private set;
	}
	private const string strPlayCountAllTime = "playcountalltime";
	
	/// <summary>
	/// Counts rounds since launch and is not persisted. StartHomeMode uses 0 to tell the first home
	/// screen apart from a return after play.
	/// </summary>
	public int playCountThisSession {
		get; private set;
	}

	// score
	private ObscuredLong currScoreObscured = 0L;

	private ObscuredLong bestScoreObscured = 0L;
	private const string strBestScoreObscured = "best_score";

	/// <summary>
	/// Loaded as 999999 when no ranking has been stored.
	/// </summary>
	private int scoreRankingAllTime;
	private const string strScoreRankingAllTime = "scoreRankAT";

	// Game status
	public bool isPlayFinished {
		get; set;
	}
	
	// Game Mode
	private float lastAdInterstitialTime;
	private int lastAdInterstitialPlayCount;
	
	// Game IAP
	private const string strBuyIAPNOADS = "buy_noads";

	// sound
	public float soundVolume {
		get; private set;
	}
	private const string strSoundVolume = "Sound";

	/// <summary>
	/// Flushes pending changes when the app goes to the background, since Save otherwise runs only
	/// from the game's own actions.
	/// </summary>
	void OnApplicationPause (bool pauseStatus) {
		if ( pauseStatus ) {
			Save ();
		}
	}

	public void Save () {
		if ( needToObscuredPrefSave ) {
			needToObscuredPrefSave = false;
			ObscuredPrefs.Save ();
		}
		
		if ( needToPlayerPrefSave ) {
			needToPlayerPrefSave = false;
			PlayerPrefs.Save ();
		}
	}



	/// <summary>
	/// Clears both stores on disk but leaves the values already loaded into fields unchanged.
	/// </summary>
	public void ResetAllData () {
		PlayerPrefs.DeleteAll ();
		ObscuredPrefs.DeleteAll ();
	}

	public void Create () {
		// play count
		ObscuredInt.SetNewCryptoKey(475839329); // optional, generate your own random int value
		ObscuredFloat.SetNewCryptoKey(583829274);
		ObscuredLong.SetNewCryptoKey(9345738692L);
		ObscuredString.SetNewCryptoKey("YOUR_CRYPTO_KEY");
		
		// Each registered detection callback runs ForceQuit.
		ObscuredPrefs.onAlterationDetected = OnAlterationDetected;
		ObscuredCheatingDetector.StartDetection(OnObscuredTypeCheatingDetected);
		SpeedHackDetector.StartDetection(OnSpeedHackDetected);
		
		playCountThisSession = 0;
		playCountAllTime = PlayerPrefs.GetInt (strPlayCountAllTime, 0);

		// score
		bestScoreObscured = ObscuredPrefs.GetLong (strBestScoreObscured, 0);
		scoreRankingAllTime = PlayerPrefs.GetInt (strScoreRankingAllTime, 999999);

		// Game Mode
		lastAdInterstitialTime = 0.0f;
		lastAdInterstitialPlayCount = 0;


		// The ad managers are added to this object only when no-ads was not bought; otherwise
		// their Instance stays null, which callers such as StartHomeMode check.
		if ( HasBuyIAPNOADS() == false ) {
			gameObject.AddComponent<DMADBannerManager>();
			gameObject.AddComponent<DMADInterstitialManager>();
		}
		// sound
		soundVolume = PlayerPrefs.GetFloat (strSoundVolume, 1.0f);
	}

	public void StartHomeMode () {
		// play Status
		isPlayFinished = true;

		// Skipped on the first home screen of a session, when no round has been played and the
		// score is still its initial 0.
		if ( playCountThisSession != 0 ) {
			// best score
			if ( bestScoreObscured <= currScoreObscured ) {
				bestScoreObscured = currScoreObscured;
				ObscuredPrefs.SetLong (strBestScoreObscured, bestScoreObscured);
				needToObscuredPrefSave = true;
			}
			
			DMManagerGameService.Instance.ReportScore (currScoreObscured);
			DMManagerGameService.Instance.SubmitAchievementScorePoints (currScoreObscured);
		}

		DMUIHomeBestScoreContainer.Instance.SetScore (bestScoreObscured);
		DMUIHomeCurrScoreContainer.Instance.SetScore (currScoreObscured);

		// An interstitial needs a manager, a ready ad (this call also fetches), over 120 seconds
		// since the last ad, and more than two rounds since then. Example: last ad after round 3
		// at time 100; after round 5 at time 300 the round gap is 2, so no ad; after round 6 at
		// time 350 it shows. With the starting values of 0, the first ad needs at least three
		// rounds.
		if ( DMADInterstitialManager.Instance != null && 
		    DMADInterstitialManager.Instance.HasInterstitial() &&
		    Time.time - lastAdInterstitialTime > 120.0f && 
		    playCountThisSession - lastAdInterstitialPlayCount > 2 ) {
			lastAdInterstitialTime = Time.time;
			lastAdInterstitialPlayCount = playCountThisSession;

			DMADInterstitialManager.Instance.ShowInterstitial();
		}
		
		Save ();
	}

	public void StartPlayMode () {
		// play count
		playCountThisSession++;
		playCountAllTime++;
		PlayerPrefs.SetInt (strPlayCountAllTime, playCountAllTime);
		needToPlayerPrefSave = true;
		
		// Fires on every fifth all-time round, such as 5, 10 and 15, passing 5 and the running
		// total.
		if ( playCountAllTime % 5 == 0 ) {
			DMManagerGameService.Instance.SubmitAchievementPlayCount (5, playCountAllTime);
		}

		// score
		currScoreObscured = 0;
		
		// play status
		isPlayFinished = false;
		
		Save ();
	}

	public void UpdateCurrentScore () {
		// Adds the frame's elapsed time in milliseconds, truncated per frame; for example, a 0.025
		// s frame adds 25.
		currScoreObscured = currScoreObscured + (long)(Time.deltaTime * 1000.0f);
	}

	public long GetCurrentScore () {
		return currScoreObscured;
	}

	public long GetBestScore () {
		return bestScoreObscured;
	}

	/// <summary>
	/// Only raises the stored best; an equal or lower value returns without writing or saving.
	/// </summary>
	public void SetBestScore (long newScore) {
		if ( bestScoreObscured >= newScore ) return;

		bestScoreObscured = newScore;
		ObscuredPrefs.SetLong (strBestScoreObscured, bestScoreObscured);
		needToObscuredPrefSave = true;

		Save ();
	}

	public int GetScoreRankingAllTime () {
		return scoreRankingAllTime;
	}

	public void SetScoreRankingAllTime (int newRanking) {
		// Skips the write and the UI refresh when the ranking is unchanged.
		if ( scoreRankingAllTime == newRanking ) return;

		scoreRankingAllTime = newRanking;
		PlayerPrefs.SetInt (strScoreRankingAllTime, newRanking);
		needToPlayerPrefSave = true;

		DMUIHomeRankContainer.Instance.UpdateRanking (newRanking);

		Save ();
	}
	
	/// <summary>
	/// Persists the purchase, updates the UI, hides the current banner and then destroys both ad
	/// manager components on this object.
	/// </summary>
	public void SuccessIAPNOADS () {
		PlayerPrefs.SetInt (strBuyIAPNOADS, 1);
		needToPlayerPrefSave = true;
		
		DMUISettingsPanel.Instance.HideADs ();
		DMUIHomeMenuContainer.Instance.MoveToBannerAdPos ();
		if ( DMADBannerManager.Instance != null ) {
			DMADBannerManager.Instance.HideBannerAD ();
		}
		
		Destroy (gameObject.GetComponent<DMADBannerManager>());
		Destroy (gameObject.GetComponent<DMADInterstitialManager>());
		
		Save ();
	}

	public bool HasBuyIAPNOADS () {
		if ( PlayerPrefs.GetInt (strBuyIAPNOADS, 0) > 0 ) {
			return true;
		}
		
		return false;
	}

	public void SetSoundVolume (float volume) {
		soundVolume = volume;
		PlayerPrefs.SetFloat (strSoundVolume, volume);
		needToPlayerPrefSave = true;

		Save ();
	}

	/// <summary>
	/// Wipes obscured storage, including the saved best score, and zeroes the current round's
	/// score; PlayerPrefs and the in-memory best score are not reset.
	/// </summary>
	private void ForceQuit () {
		ObscuredPrefs.DeleteAll ();

		currScoreObscured = 0;
	}
	
	private void OnObscuredTypeCheatingDetected() {
		Debug.Log ("Anti Cheat : OnObscuredTypeCheatingDetected");
		ForceQuit ();
	}

	private void OnAlterationDetected() {
		Debug.Log ("Anti Cheat : OnAlterationDetected");
		ForceQuit ();
	}
	
	private void OnPossibleForeignSavesDetected() {
		Debug.Log ("Anti Cheat : OnPossibleForeignSavesDetected");
		ForceQuit ();
	}
	
	private void OnSpeedHackDetected() {
		Debug.Log ("Anti Cheat : OnSpeedHackDetected");
		ForceQuit ();
	}

	private void OnInjectionDetected() {
		Debug.Log ("Anti Cheat : OnInjectionDetected");
		ForceQuit ();
	}
}
