/*
 * Top-level UI hub: Create initialises five panel singletons in a fixed order, and mode changes
 * are forwarded only to the home and play panels, which cross-fade. Each panel's Awake must have
 * run before Create, since each is reached through its static Instance.
 */
using UnityEngine;

public class DMUIContainer : MonoBehaviour {
    protected static DMUIContainer instance = null;

    public static DMUIContainer Instance {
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
        DMUIScreenBlockBtn.Instance.Create();
        DMUIHomePanel.Instance.Create();
        DMUIPlayPanel.Instance.Create();
        DMUISettingsPanel.Instance.Create();
        DMUIRankingPanel.Instance.Create();
    }

    public void StartHomeMode() {
        DMUIHomePanel.Instance.StartHomeMode();
        DMUIPlayPanel.Instance.StartHomeMode();
    }

    public void StartPlayMode() {
        DMUIHomePanel.Instance.StartPlayMode();
        DMUIPlayPanel.Instance.StartPlayMode();
    }
}
