/*
 * Top-level controller that switches the game between Home and Play modes and passes each switch
 * on to the data, UI, DMTDContainer and sound managers. Awake runs Create, which sets screen and
 * frame-rate options and initializes DMDataManager and DMSoundManager on the same GameObject.
 * Start then creates the UI and DMTDContainer, so those exist before the splash panel triggers the
 * first StartHomeMode. Update handles the Escape key on the home screen.
 */
using UnityEngine;

public class DMGameManager : MonoBehaviour {

	// Game Active
	public DMGameMode currGameMode {
		get; private set;
	}

	// Game Constants
	public const string AppName				= "Snake on a Plane";
	public const string AppHashTag			= @"#SnakeOnAPlane";
	public const int ThisAppStoreID			= 1174291456;
	public const string ThisAppBundleID		= "com.zalnovex.games.snakeonaplane00";
	public const string ThisAppSiteUrl		= "http://snakeonaplane.example/";

	public const float GameModeChangeDuration	= 0.3f;
	public const float UIFadeDuration			= 0.3f;

	public const float ScreenSize		= 1920.0f;

	protected static DMGameManager instance = null;
	public static DMGameManager Instance				{ get { return instance; } }
	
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

	void Update () {
		// Escape is acted on only in Home mode and not while an interstitial is shown; it closes
		// the ranking panel, else the settings panel, else quits.
		if ( Input.GetKeyUp (KeyCode.Escape) ) {
			if ( currGameMode != DMGameMode.Home ) {
				return;
			}
			
			if ( DMADInterstitialManager.Instance != null && DMADInterstitialManager.Instance.isShown ) {
				return;
			}
			
			DMSoundManager.Instance.PlaySoundUIClickNormal ();
			
			if (DMUIRankingPanel.Instance.isShown) {
				DMUIRankingPanel.Instance.Hide (true);
			} 
			else if (DMUISettingsPanel.Instance.isShown) {
				DMUISettingsPanel.Instance.Hide (true);
			} 
			else {
				Application.Quit ();
			}
		}
	}

	// Create
	private void Create () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Caps rendering at 50 frames per second, so a typical frame adds about 20 to the score in
		// UpdateCurrentScore.
		Application.targetFrameRate = 50;

		// None matches neither mode, so the first StartHomeMode or StartPlayMode call passes its
		// guard.
		currGameMode = DMGameMode.None;

		// Data and sound setup run from this Awake, so both components must be on this GameObject
		// or GetComponent returns null here.
		gameObject.GetComponent<DMDataManager>().Create ();
		gameObject.GetComponent<DMSoundManager>().Create ();
	}

	// Manager UI/TD
	void Start () {
		DMUIContainer.Instance.Create ();
		DMTDContainer.Instance.Create ();
	}

	public void FinishStartSplashPanel () {
		StartHomeMode ();
	}

	// Game Mode
	public void StartHomeMode () {
		// The guard keeps repeated calls from re-saving scores or re-running the ad check.
		if ( currGameMode == DMGameMode.Home ) return;

		currGameMode = DMGameMode.Home;

		DMDataManager.Instance.StartHomeMode ();
		DMUIContainer.Instance.StartHomeMode ();
		DMTDContainer.Instance.StartHomeMode ();
		
		DMSoundManager.Instance.PlaySoundPlayToHome ();
	}

	public void StartPlayMode () {
		if ( currGameMode == DMGameMode.Play ) return;

		currGameMode = DMGameMode.Play;

		DMDataManager.Instance.StartPlayMode ();
		DMUIContainer.Instance.StartPlayMode ();
		DMTDContainer.Instance.StartPlayMode ();
		
		DMSoundManager.Instance.PlaySoundHomeToPlay ();
	}

}
