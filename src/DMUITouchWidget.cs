/*
 * Pointer input for both modes. In Home mode, holding for one second starts play; progress is sent
 * to the home container each frame and reset on release. In Play mode, a press calls UserSitDown
 * on the play container and a release or exit calls UserDodge. While the pointer is held, the
 * score is updated and displayed every frame, and all of this stops once isPlayFinished is set.
 * The snake container also reads isPointerDown to decide the result of its attacks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DMUITouchWidget : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
    // time constants
    const float HomeToPlayPressDuration = 1f;

    // local
    private bool homeLongPressTriggered;
    private float homeTimePressStarted;

    /// <summary>
    /// Set on press and cleared on release or exit; other code polls it, so leaving the widget
    /// counts as letting go.
    /// </summary>
    public bool isPointerDown {
        get;
        private set;
    }

    protected static DMUITouchWidget instance = null;

    public static DMUITouchWidget Instance {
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

    void Update() {
        if (isPointerDown) {
            switch (DMGameManager.Instance.currGameMode) {
                case DMGameMode.Home: {
                        if (!homeLongPressTriggered) {
                            // Elapsed seconds over the one-second target: held 0.25 s gives 0.25.
                            // The frame that crosses the target may pass a value a little over 1,
                            // such as 1.02.
                            float percent = (Time.time - homeTimePressStarted) / HomeToPlayPressDuration;
                            DMTDHomeContainer.Instance.SetHomeToPlayPercent(percent);

                            // The flag makes the switch fire once per press; the flag and the
                            // start time are reset only by a press made in Home mode.
                            if (percent >= 1f) {
                                homeLongPressTriggered = true;
                                DMGameManager.Instance.StartPlayMode();
                            }
                        }

                        break;
                    }
                case DMGameMode.Play: {
                        // The score keeps counting only while the pointer is held and the round is
                        // not over.
                        if (!DMDataManager.Instance.isPlayFinished) {
                            DMDataManager.Instance.UpdateCurrentScore();
                            DMUIPlayScoreContainer.Instance.SetScore(DMDataManager.Instance.GetCurrentScore());
                        }

                        break;
                    }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        isPointerDown = true;

        switch (DMGameManager.Instance.currGameMode) {
            case DMGameMode.Home: {
                    homeTimePressStarted = Time.time;
                    homeLongPressTriggered = false;
                    break;
                }
            case DMGameMode.Play: {
                    if (!DMDataManager.Instance.isPlayFinished) {
                        DMTDPlayContainer.Instance.UserSitDown();
                    }

                    break;
                }
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        PointerRelease();
    }

    /// <summary>
    /// Exit is handled like a release, so dragging off the widget ends the press.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData) {
        PointerRelease();
    }

    private void PointerRelease() {
        isPointerDown = false;

        switch (DMGameManager.Instance.currGameMode) {
            case DMGameMode.Home: {
                    // Resets the long-press progress so an early release starts the next press
                    // from zero.
                    DMTDHomeContainer.Instance.SetHomeToPlayPercent(0f);
                    break;
                }
            case DMGameMode.Play: {
                    if (!DMDataManager.Instance.isPlayFinished) {
                        DMTDPlayContainer.Instance.UserDodge();
                    }

                    break;
                }
        }
    }
}
