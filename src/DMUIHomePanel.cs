/*
 * Home screen panel that fades its CanvasGroup in and out on mode changes and reveals the score
 * area after a round. Create caches the group, initialises the menu and score children and hides
 * the panel. StartHomeMode activates it and fades it in; StartPlayMode fades it out and
 * deactivates it.
 */
using UnityEngine;

public class DMUIHomePanel : MonoBehaviour {
    private CanvasGroup canvasGroup;

    protected static DMUIHomePanel instance = null;

    public static DMUIHomePanel Instance {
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
        transform.Find("Menu Container").GetComponent<DMUIHomeMenuContainer>().Create();
        transform.Find("Score Container").GetComponent<DMUIHomeScoreContainer>().Create();
        gameObject.SetActive(false);
    }

    public void StartHomeMode() {
        gameObject.SetActive(true);
        // The fade-in waits one GameModeChangeDuration, the length of the play panel's fade-out,
        // so the two panels do not overlap. A previous fade-out leaves alpha at 0, which keeps the
        // panel hidden during the wait.
        LeanTween.value(gameObject, 0f, 1f, DMGameManager.GameModeChangeDuration).setDelay(DMGameManager.GameModeChangeDuration).setOnUpdate((float value) => {
            canvasGroup.alpha = value;
        });

        // The score area is activated only when the session count is exactly 1; after that it is
        // only told to switch, so a count of 3 skips Show.
        if (DMDataManager.Instance.playCountThisSession >= 1) {
            if (DMDataManager.Instance.playCountThisSession == 1) {
                DMUIHomeScoreContainer.Instance.Show();
            }

            DMUIHomeScoreContainer.Instance.StartHomeMode();
        }
    }

    public void StartPlayMode() {
        LeanTween.value(gameObject, 1f, 0f, DMGameManager.GameModeChangeDuration).setOnUpdate((float value) => {
            canvasGroup.alpha = value;
        }).setOnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}
