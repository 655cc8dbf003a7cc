using UnityEngine;
using System.Collections;

public class DMTDPlaySnakeBody : MonoBehaviour {
    //***public vars***//
    public Sprite[] arrSprite;
    //end***public vars***//

    private SpriteRenderer spriteRenderer;

    public void Create() {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void StartHomeMode() {
        // Started by name, so it is stopped by the same name, as the head's idle loop.
        StopCoroutine("EnuChangeSprite");
    }

    public void StartPlayMode() {
        StartCoroutine("EnuChangeSprite");
    }

    /// <summary>
    /// Steps through arrSprite in order, a sprite each 0.1 seconds, while the round runs.
    /// </summary>
    private IEnumerator EnuChangeSprite() {
        for (int i = 0; ; i = (i + 1) % arrSprite.Length) {
            spriteRenderer.sprite = arrSprite[i];
            yield return new WaitForSeconds(0.1f);
        }
    }
}
