/*
 * Keeps one shared UI Image overlay that can be shown tinted or hidden by deactivating its
 * GameObject. Create must run first, because it fetches the Image and starts hidden.
 */
using UnityEngine;

public class DMUIScreenBlockBtn : MonoBehaviour {
    // Inst
    protected static DMUIScreenBlockBtn instance = null;
    public static DMUIScreenBlockBtn Instance {
        get { return instance; }
    }
    void Awake() {
        // The first instance wins; any later duplicate destroys its whole GameObject.
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }
    void OnApplicationQuit() {
        instance = null;
    }
    ///////////////////////////////////////////////////////////////////////////
    private UnityEngine.UI.Image image = null;

    // Create
    public void Create() {
        // Show writes image.color, which fails until this has run.
        image = GetComponent<UnityEngine.UI.Image>();
        this.Hide();
    }
    // Show/Hide
    public void Show(Color color) {
        this.gameObject.SetActive(true);
        image.color = color;
    }
    public void ShowIAPWaiting() {
        this.Show(new Color(0.0f, 0.0f, 0.0f, 0.5f));
    }
    public void ShowTransparent() {
        // Alpha zero leaves the object active but invisible.
        this.Show(new Color(0.0f, 0.0f, 0.0f, 0.0f));
    }
    public void Hide() {
        this.gameObject.SetActive(false);
    }
}
