using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class DMUIHomeBestScoreContainer : MonoBehaviour {
    private Text scoreText;

    protected static DMUIHomeBestScoreContainer instance = null;

    public static DMUIHomeBestScoreContainer Instance {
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
        scoreText = transform.Find("Score").GetComponent<Text>();
        SetScore(DMDataManager.Instance.GetBestScore());
    }

    /// <summary>
    /// Below 1000 plain digits are shown; from 1000 "0,0" with the invariant culture gives 12,345,
    /// always with commas whatever the device locale.
    /// </summary>
    public void SetScore(long score) {
        if (score < 1000) {
            scoreText.text = score.ToString();
        }
        else {
            scoreText.text = score.ToString("0,0", CultureInfo.InvariantCulture);
        }
    }
}

public class DMUIHomeCurrScoreContainer : MonoBehaviour {
    private Text scoreText;

    protected static DMUIHomeCurrScoreContainer instance = null;

    public static DMUIHomeCurrScoreContainer Instance {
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
        scoreText = transform.Find("Score").GetComponent<Text>();
    }

    /// <summary>
    /// Same formatting as the best score: 999 stays 999, 1234 shows as 1,234.
    /// </summary>
    public void SetScore(long score) {
        if (score < 1000) {
            scoreText.text = score.ToString();
        }
        else {
            scoreText.text = score.ToString("0,0", CultureInfo.InvariantCulture);
        }
    }
}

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

    /// <summary>
    /// The rank number uses the same comma formatting, and the list icon is updated to that rank's
    /// sprite.
    /// </summary>
    public void UpdateRanking(int ranking) {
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
