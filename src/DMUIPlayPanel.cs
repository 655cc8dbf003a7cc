/*
 * Play-screen panel that mirrors the home panel. On StartHomeMode it fades out and deactivates. On
 * StartPlayMode it reactivates, resets the score and fades in after a delay.
 */
using UnityEngine;

public class DMUIPlayPanel : MonoBehaviour {
    private CanvasGroup canvasGroup;

    protected static DMUIPlayPanel instance = null;

    public static DMUIPlayPanel Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    void OnApplicationQuit() {
        instance = null;
    }

    public void Create() {
        canvasGroup = GetComponent<CanvasGroup>();
        transform.Find("Score Container").GetComponent<DMUIPlayScoreContainer>().Create();
        gameObject.SetActive(false);
    }

    public void StartHomeMode() {
        LeanTween.value(gameObject, 1f, 0f, DMGameManager.GameModeChangeDuration).setOnUpdate((float value) => {
            canvasGroup.alpha = value;
        }).setOnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    public void StartPlayMode() {
        // Cancels a pending fade-out first; otherwise its OnComplete could deactivate the panel
        // just after it is shown again.
        LeanTween.cancel(gameObject);
        gameObject.SetActive(true);
        DMUIPlayScoreContainer.Instance.StartPlayMode();
        // Delayed by one GameModeChangeDuration so it begins as the home panel's fade-out ends.
        LeanTween.value(gameObject, 0f, 1f, DMGameManager.GameModeChangeDuration).setDelay(DMGameManager.GameModeChangeDuration).setOnUpdate((float value) => {
            canvasGroup.alpha = value;
        });
    }
}
