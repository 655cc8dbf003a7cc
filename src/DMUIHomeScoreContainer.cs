/*
 * Holds the rank, best and current score sub-containers of the home screen. Create initialises the
 * three children by name and starts hidden. The home panel calls Show after the session's first
 * round and StartHomeMode on each return home, which is passed on to the rank container only.
 */
using UnityEngine;

public class DMUIHomeScoreContainer : MonoBehaviour {
    // Inst
    protected static DMUIHomeScoreContainer instance = null;
    public static DMUIHomeScoreContainer Instance {
        get { return instance; }
    }
    void Awake() {
        if (instance != null && instance != this) {
            Destroy (this.gameObject);
            return;
        }
        instance = this;
    }
    void OnApplicationQuit() {
        instance = null;
    }
    ///////////////////////////////////////////////////////////////////////////
    private DMUIHomeBestScoreContainer bestScoreContainer;
    private DMUIHomeCurrScoreContainer currScoreContainer;

    // Create
    public void Create() {
        transform.Find("Rank Container").GetComponent<DMUIHomeRankContainer>().Create();
        transform.Find("Best Container").GetComponent<DMUIHomeBestScoreContainer>().Create();
        transform.Find("Curr Container").GetComponent<DMUIHomeCurrScoreContainer>().Create();
        gameObject.SetActive(false);
    }
    // Show
    public void Show() {
        this.gameObject.SetActive(true);
    }
    // StartHomeMode - ランク表示に切り替えるときに呼ぶ
    public void StartHomeMode() {
        DMUIHomeRankContainer.Instance.StartHomeMode();
    }
}
