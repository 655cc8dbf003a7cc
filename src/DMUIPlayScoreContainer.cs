/*
 * Shows the live score text during play. Create must cache the Text before SetScore is called, and
 * StartPlayMode resets the display to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class DMUIPlayScoreContainer : MonoBehaviour {
    private Text scoreText;

    protected static DMUIPlayScoreContainer instance = null;

    public static DMUIPlayScoreContainer Instance {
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

    public void SetScore(long score) {
        // Below 1000, plain ToString is used because the "0,0" pattern pads to two digits, turning
        // 5 into "05". From 1000 on, digits are grouped with invariant commas, e.g. 1234567 gives
        // "1,234,567".
        if (score < 1000) {
            scoreText.text = score.ToString();
        }
        else {
            scoreText.text = score.ToString("0,0", CultureInfo.InvariantCulture);
        }
    }

    public void StartPlayMode() {
        SetScore(0);
    }
}
