/*
 * Shows the local player's all-time rank on the home panel, both as a number and as a badge icon
 * on the list button. Create must run first to find both children and prepare the button;
 * StartHomeMode then refreshes them from the rank saved in DMDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class DMUIHomeRankContainer : MonoBehaviour {
    private Text numText;
    private DMUIRankingListBtn rankingListBtn;

    protected static DMUIHomeRankContainer instance = null;

    public static DMUIHomeRankContainer Instance {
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
        numText = transform.Find("Number").GetComponent<Text>();
        rankingListBtn = transform.Find("List Btn").GetComponent<DMUIRankingListBtn>();
        rankingListBtn.Create();
    }

    public void UpdateRanking(int ranking) {
        // For example, 1234 gives "1,234"; the icon comes from DMUIRankingPanel, so that panel's
        // instance must exist by this point.
        if (ranking < 1000) {
            numText.text = ranking.ToString();
        }
        else {
            numText.text = ranking.ToString("0,0", CultureInfo.InvariantCulture);
        }

        rankingListBtn.SetIcon(DMUIRankingPanel.Instance.GetRankSprite(ranking));
    }

    public void StartHomeMode() {
        UpdateRanking(DMDataManager.Instance.GetScoreRankingAllTime());
    }
}
