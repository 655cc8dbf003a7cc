/*
 * Holds a singleton ranking panel that caches the icon sprites of template items under its scroll
 * content and maps a numeric ranking to one of them. Create must run before Show, an animated Hide
 * or GetRankSprite, because it sets canvasGroup and every sprite field, and it ends by
 * deactivating the panel at once. Show and the animated Hide fade the CanvasGroup alpha over
 * DMGameManager.UIFadeDuration while the shared screen-block button is shown transparently, and
 * they release that block when the tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DMUIRankingPanel : MonoBehaviour
{
    private CanvasGroup canvasGroup;
    
    //sprites
    private Sprite rank_1_sprite;
    private Sprite rank_2_sprite;
    private Sprite rank_3_sprite;
    private Sprite rank_10_sprite;
    private Sprite rank_20_sprite;
    private Sprite rank_30_sprite;
    private Sprite rank_100_sprite;
    private Sprite rank_200_sprite;
    private Sprite rank_300_sprite;
    private Sprite rank_default_sprite;
    
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject in Awake and
    /// leaves this one in place.
    /// </summary>
    protected static DMUIRankingPanel instance = null;
    public static DMUIRankingPanel Instance
    {
        get
        {
            return instance;
        }
    }
    
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        
        instance = this;
    }
    
    void OnApplicationQuit()
    {
        // Cleared on quit, so Instance returns null from then on.
        instance = null;
    }

    
    /// <summary>
    /// Flips as soon as Show or Hide is called, not when the fade ends, so it is already false
    /// while the panel is still fading out.
    /// </summary>
    public bool isShown{ get; private set; }
    
    public void Create()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        
        //sprites
        Transform content = transform.Find("Scroll View").Find("Viewport").Find("Content");
        
        rank_1_sprite = content.Find("Item 1").Find("Icon").GetComponent<Image>().sprite;
        rank_2_sprite = content.Find("Item 2").Find("Icon").GetComponent<Image>().sprite;
        rank_3_sprite = content.Find("Item 3").Find("Icon").GetComponent<Image>().sprite;
        rank_10_sprite = content.Find("Item 10").Find("Icon").GetComponent<Image>().sprite;
        rank_20_sprite = content.Find("Item 20").Find("Icon").GetComponent<Image>().sprite;
        rank_30_sprite = content.Find("Item 30").Find("Icon").GetComponent<Image>().sprite;
        rank_100_sprite = content.Find("Item 100").Find("Icon").GetComponent<Image>().sprite;
        rank_200_sprite = content.Find("Item 200").Find("Icon").GetComponent<Image>().sprite;
        rank_300_sprite = content.Find("Item 300").Find("Icon").GetComponent<Image>().sprite;
        rank_default_sprite = content.Find("Item Default").Find("Icon").GetComponent<Image>().sprite;
        
        // Starts hidden with no tween, so canvasGroup is not needed here.
        Hide(false);
    }
    
    public void Show()
    {
        gameObject.SetActive(true);
        
        isShown = true;
        
        DMUIScreenBlockBtn.Instance.ShowTransparent();
        
        // The fade always starts from alpha 0, whatever the current alpha is.
        LeanTween.value(0.0f, 1.0f, DMGameManager.UIFadeDuration)
            .setEase(LeanTweenType.easeInQuad)
            .setOnUpdate((float value) => {
                canvasGroup.alpha = value;
            })
            .setOnComplete(() => {
                DMUIScreenBlockBtn.Instance.Hide();
            });
    }
    
    public void Hide(bool withAni)
    {
        isShown = false;
        
        if (withAni == false)
        {
            gameObject.SetActive(false);
        }
        else
        {
            DMUIScreenBlockBtn.Instance.ShowTransparent();
            
            LeanTween.value(1.0f, 0.0f, DMGameManager.UIFadeDuration)
                .setEase(LeanTweenType.easeInQuad)
                .setOnUpdate((float value) => {
                    canvasGroup.alpha = value;
                })
                .setOnComplete(() => {
                    DMUIScreenBlockBtn.Instance.Hide();
                    // Deactivation waits for the fade to finish, so the panel stays visible while
                    // it fades.
                    gameObject.SetActive(false);
                });
        }
    }
    
    /// <summary>
    /// Each branch takes rankings up to its bound, so 15 gives rank_20_sprite, 0 or any negative
    /// value gives rank_1_sprite, and 301 or more gives rank_default_sprite.
    /// </summary>
    public Sprite GetRankSprite(int ranking)
    {
        if (ranking <= 1)
        {
            return rank_1_sprite;
        }
        else if (ranking <= 2)
        {
            return rank_2_sprite;
        }
        else if (ranking <= 3)
        {
            return rank_3_sprite;
        }
        else if (ranking <= 10)
        {
            return rank_10_sprite;
        }
        else if (ranking <= 20)
        {
            return rank_20_sprite;
        }
        else if (ranking <= 30)
        {
            return rank_30_sprite;
        }
        else if (ranking <= 100)
        {
            return rank_100_sprite;
        }
        else if (ranking <= 200)
        {
            return rank_200_sprite;
        }
        else if (ranking <= 300)
        {
            return rank_300_sprite;
        }
        else
        {
            return rank_default_sprite;
        }
    }
}
