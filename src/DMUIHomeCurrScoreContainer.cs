/*
 * Shows the last round's score on the home panel. Create only finds the text, which stays as built
 * until SetScore is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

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

    public void SetScore(long score) {
        if (score < 1000) {
            scoreText.text = score.ToString();
        }
        else {
            // The invariant culture keeps the comma as the separator, so 1234 gives "1,234"
            // whatever the locale.
            scoreText.text = score.ToString("0,0", CultureInfo.InvariantCulture);
        }
    }
}
