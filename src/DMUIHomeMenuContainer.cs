using UnityEngine;

public class DMUIHomeMenuContainer : MonoBehaviour {
    protected static DMUIHomeMenuContainer instance = null;

    public static DMUIHomeMenuContainer Instance {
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
        // With the no-ads purchase the menu is moved down 8% of the screen size (153.6 units), into the
        // space kept for the banner.
        if (DMDataManager.Instance.HasBuyIAPNOADS()) {
            MoveToBannerAdPos();
        }
    }

    public void MoveToBannerAdPos() {
        // Offset is relative to the current position, so each call moves the menu down again; x is
        // forced to 0.
        transform.localPosition = new Vector3(0, transform.localPosition.y - DMGameManager.ScreenSize * 0.08f, 0);
    }
}
