/*
 * Shows the best score on the home panel. Create finds the "Score" text and fills it from
 * DMDataManager; later changes come through SetScore.
 */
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

    public void SetScore(long score) {
        // Scores below 1000 print as plain digits and larger ones are grouped with commas, so 999
        // gives "999" and 60000 gives "60,000".
        if (score < 1000) {
            scoreText.text = score.ToString();
        }
        else {
            scoreText.text = score.ToString("0,0", CultureInfo.InvariantCulture);
        }
    }
}
