using UnityEngine;

public class DMTDPlayPlayer : MonoBehaviour {
    //***public vars***//
    public Sprite standSprite;
    public Sprite sitSprite;
    public Sprite defeatSprite;
    //end***public vars***//

    private SpriteRenderer spriteRenderer;

    protected static DMTDPlayPlayer instance = null;

    public static DMTDPlayPlayer Instance {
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
        spriteRenderer = GetComponent<SpriteRenderer>();
        SetStand();
    }

    public void StartHomeMode() {
        SetStand();
    }

    /// <summary>
    /// A round starts at the end of a long press, so the finger is still down and the player seated.
    /// </summary>
    public void StartPlayMode() {
        SetSit();
    }

    public void SetSit() {
        spriteRenderer.sprite = sitSprite;
    }

    public void SetStand() {
        spriteRenderer.sprite = standSprite;
    }

    public void SetDefeat() {
        spriteRenderer.sprite = defeatSprite;
    }
}
