using UnityEngine;

/// <summary>
/// The plane's world: the snake and the seated player. Touch input reaches both through here.
/// </summary>
public class DMTDPlayContainer : MonoBehaviour {
    protected static DMTDPlayContainer instance = null;

    public static DMTDPlayContainer Instance {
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
        DMTDPlaySnakeContainer.Instance.Create();
        DMTDPlayPlayer.Instance.Create();
    }

    public void StartHomeMode() {
        DMTDPlaySnakeContainer.Instance.StartHomeMode();
        DMTDPlayPlayer.Instance.StartHomeMode();
    }

    public void StartPlayMode() {
        DMTDPlaySnakeContainer.Instance.StartPlayMode();
        DMTDPlayPlayer.Instance.StartPlayMode();
    }

    /// <summary>
    /// The player sits; a sit-down during the snake's retreat draws an instant strike.
    /// </summary>
    public void UserSitDown() {
        DMTDPlayPlayer.Instance.SetSit();
        DMTDPlaySnakeContainer.Instance.UserSitDown();
    }

    public void UserDodge() {
        DMTDPlayPlayer.Instance.SetStand();
    }
}
