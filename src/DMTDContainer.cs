using UnityEngine;

/// <summary>
/// Root of the world. It creates the home and play containers and switches them with the game mode.
/// </summary>
public class DMTDContainer : MonoBehaviour {
    protected static DMTDContainer instance = null;

    public static DMTDContainer Instance {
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
        DMTDHomeContainer.Instance.Create();
        DMTDPlayContainer.Instance.Create();
    }

    public void StartHomeMode() {
        DMTDHomeContainer.Instance.StartHomeMode();
        DMTDPlayContainer.Instance.StartHomeMode();
    }

    public void StartPlayMode() {
        DMTDHomeContainer.Instance.StartPlayMode();
        DMTDPlayContainer.Instance.StartPlayMode();
    }
}
