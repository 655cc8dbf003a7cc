/*
 * Holds a singleton settings panel that fades in and out through its CanvasGroup and the shared
 * screen-block button, in the same way as the ranking panel. Create must be called before Show or
 * an animated Hide, because it fetches the CanvasGroup. It also removes the restore and no-ads
 * controls when the stored data reports the no-ads purchase, then deactivates the panel at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DMUISettingsPanel : MonoBehaviour
{
    private CanvasGroup canvasGroup;
    
    protected static DMUISettingsPanel instance = null;
    public static DMUISettingsPanel Instance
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
        instance = null;
    }
    
    /// <summary>
    /// Set before any fade runs, so it reads false while a fade-out is still playing.
    /// </summary>
    public bool isShown{ get; private set; }
    
    public void Create()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        
        // Checked only here in Create, so a purchase made later takes a separate call to HideADs.
        if (DMDataManager.Instance.HasBuyIAPNOADS())
        {
            HideADs();
        }
        
        Hide(false);
    }
    
    public void Show()
    {
        gameObject.SetActive(true);
        
        isShown = true;
        
        DMUIScreenBlockBtn.Instance.ShowTransparent();
        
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
                    gameObject.SetActive(false);
                });
        }
    }
    
    /// <summary>
    /// Deactivates the four restore and no-ads children by name; if any name is missing, Find
    /// returns null and the call throws.
    /// </summary>
    public void HideADs()
    {
        transform.Find("Restore Title").gameObject.SetActive(false);
        transform.Find("Restore Btn").gameObject.SetActive(false);
        transform.Find("No ADs Title").gameObject.SetActive(false);
        transform.Find("No ADs Btn").gameObject.SetActive(false);
    }
}
