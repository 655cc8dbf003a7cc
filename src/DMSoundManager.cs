/*
 * Keeps two AudioSources on its own object, one looping the BGM and one playing one-shot effects,
 * and both share a single volume. Create must run before any other method, because it adds the
 * sources; it then applies the volume stored in DMDataManager and starts the BGM.
 */
using UnityEngine;

/// <summary>
/// Plays the looping BGM and the effect sounds at DMDataManager.soundVolume. It sits on the
/// DMGameManager object, and Create runs after DMDataManager.Create.
/// </summary>
public class DMSoundManager : MonoBehaviour {

	//***public vars***//
	public AudioClip bgmClip;
	public AudioClip uiClickNormalClip;
	public AudioClip homeToPlayClip;
	public AudioClip playToHomeClip;
	public AudioClip kissClip;
	//end***public vars***//

	private AudioSource bgmSource;
	private AudioSource effectSource;

	protected static DMSoundManager 	instance		= null;
	public static DMSoundManager Instance			{ get { return instance; } }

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

	public void Create () {
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.clip = bgmClip;
		bgmSource.loop = true;
		// Effects play on a source of their own, so they never replace the BGM clip, and StopBGM
		// leaves effects playing.
		effectSource = gameObject.AddComponent<AudioSource>();

		SetSoundVolume (DMDataManager.Instance.soundVolume);
		PlayBGM ();
	}

	public void SetSoundVolume (float volume) {
		// Both sources take the same value, so 0 mutes all sound.
		bgmSource.volume = volume;
		effectSource.volume = volume;
	}

	public void PlayBGM () {
		bgmSource.Play ();
	}

	public void StopBGM () {
		bgmSource.Stop ();
	}

	public void PlaySoundUIClickNormal () {
		effectSource.PlayOneShot (uiClickNormalClip);
	}

	public void PlaySoundHomeToPlay () {
		effectSource.PlayOneShot (homeToPlayClip);
	}

	public void PlaySoundPlayToHome () {
		effectSource.PlayOneShot (playToHomeClip);
	}

	public void PlaySoundKiss () {
		effectSource.PlayOneShot (kissClip);
	}
}
