using UnityEngine;

/// <summary>
/// The home world: its Progress bar shows how far the long press to play has gone.
/// </summary>
public class DMTDHomeContainer : MonoBehaviour {
    private Transform progressBar;

    protected static DMTDHomeContainer instance = null;

    public static DMTDHomeContainer Instance {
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
        progressBar = transform.Find("Progress");
        gameObject.SetActive(false);
    }

    public void StartHomeMode() {
        gameObject.SetActive(true);
        SetHomeToPlayPercent(0f);
    }

    public void StartPlayMode() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 0 is empty and 1 full; DMUITouchWidget feeds it while the finger is down and 0 when let go.
    /// </summary>
    public void SetHomeToPlayPercent(float percent) {
        progressBar.localScale = new Vector3(percent, 1f, 1f);
    }
}
