/*
 * Toggles sound between fully on and fully off, saving the new volume, applying it to the sound
 * manager and swapping the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class DMUISettingsSoundBtn : MonoBehaviour
{   
    private Image image;

    public Sprite onSprite;
    public Sprite offSprite;
    
    void Start()
    {
        image = GetComponent<Image>();
        
        SetImageSprite(DMDataManager.Instance.soundVolume);
    }
    
    void SetImageSprite(float soundVolume)
    {
        // Only exactly 1.0 shows the on sprite; any other volume, such as 0.5, shows off.
        if (soundVolume == 1.0f)
        {
            image.sprite = onSprite;
        }
        else
        {
            image.sprite = offSprite;
        }
    }
    
    public void OnClick()
    {
        DMSoundManager.Instance.PlaySoundUIClickNormal();
    
        // Only exactly 0 becomes 1, and any other value, 0.5 included, becomes 0.
        float newVolume = DMDataManager.Instance.soundVolume == 0.0f ? 1.0f : 0.0f;
        
        DMDataManager.Instance.SetSoundVolume(newVolume);
        DMSoundManager.Instance.SetSoundVolume(newVolume);
        
        SetImageSprite(newVolume);
    }   
}
