/*
 * Swaps the head sprite by state. In idle, a coroutine picks a random idle sprite every 0.5–0.6 s;
 * attack and kiss stop that loop and show a fixed sprite. The coroutine is started by its string
 * name, which the string form of StopCoroutine needs to find it. Create must run first to cache
 * the renderer.
 */
using UnityEngine;
using System.Collections;

public class DMTDPlaySnakeHead : MonoBehaviour {
    //***public vars***//
    public Sprite[] arrIdleSprite;
    public Sprite attackSprite;
    public Sprite kissSprite;
    //end***public vars***//

    private SpriteRenderer spriteRenderer;

    public void Create() {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void StartHomeMode() {
        StopCoroutine("EnuChangeIdle");
    }

    public void StartPlayMode() {
        SetIdle();
    }

    public void SetIdle() {
        StartCoroutine("EnuChangeIdle");
    }

    private IEnumerator EnuChangeIdle() {
        while (true) {
            // arrIdleSprite needs at least one entry; the int Range excludes Length, so every
            // index can come up.
            spriteRenderer.sprite = arrIdleSprite[Random.Range(0, arrIdleSprite.Length)];
            yield return new WaitForSeconds(Random.Range(0.5f, 0.6f));
        }
    }

    public void SetAttack() {
        StopCoroutine("EnuChangeIdle");
        spriteRenderer.sprite = attackSprite;
    }

    public void SetKiss() {
        StopCoroutine("EnuChangeIdle");
        spriteRenderer.sprite = kissSprite;
    }
}
