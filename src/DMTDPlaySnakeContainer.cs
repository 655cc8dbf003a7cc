/*
 * Drives the enemy snake in play mode as a chain of LeanTween moves on this object. Random idle
 * wanders repeat until one ends while the pointer is held, which starts an attack lunge. When the
 * lunge lands, the snake either retreats to a new idle spot (pointer released) or ends the round
 * (pointer still held). Each tween's OnComplete starts the next step, and LeanTween.cancel in Init
 * and UserSitDown cuts the chain where needed. Create must run before the mode methods because
 * they use the head and body it finds.
 */
using UnityEngine;
using System.Collections;

public class DMTDPlaySnakeContainer : MonoBehaviour {
    // speed constants
    const float MaxIdleSpeed = 150f;
    /// <summary>
    /// Idle speed bounds in local units per second; a wander's duration is its distance divided by
    /// a speed drawn between these.
    /// </summary>
    const float MinIdleSpeed = 50f;
    const float MinMoveDuration = 0.5f;
    /// <summary>
    /// Elastic eases are allowed only for wanders longer than this, e.g. a 2 s wander may get one
    /// but a 1 s wander keeps easeInOutQuad.
    /// </summary>
    const float LongMoveDurThreshold = 1.5f;
    const float MinAttackDuration = 0.05f;
    const float MaxAttackDuration = 0.15f;

    // time constants
    const float MaxAttackDelay = 0.5f;
    const float MinAttackDelay = 0f;
    const float ReduceAttackDelay = -0.05f;
    const float MinRetreatDuration = 1f;
    const float MaxRetreatDuration = 2f;
    const float RetreatDelay = 0.3f;

    // local
    private DMTDPlaySnakeHead snakeHead;
    private DMTDPlaySnakeBody snakeBody;
    /// <summary>
    /// Starts at MaxAttackDelay each round and drops by 0.05 s per attack down to MinAttackDelay:
    /// 0.5, 0.45, 0.4 and so on, reaching 0 after ten attacks.
    /// </summary>
    private float attackDelay;
    /// <summary>
    /// True from the start of a retreat tween, including its 0.3 s delay, until the tween finishes
    /// or UserSitDown interrupts it; UserSitDown launches an attack only in that window.
    /// </summary>
    private bool isBeingRetreated;

    // position constants
    private static readonly Vector3 vec3IdleMinPos = new Vector3(0, 500, 0);
    /// <summary>
    /// Idle spots are drawn uniformly in this box: x 0–250, y 500–750, z 0.
    /// </summary>
    private static readonly Vector3 vec3IdleMaxPos = new Vector3(250, 750, 0);
    private static readonly Vector3 vec3AttackTargetPos = new Vector3(-35, -64, 0);

    protected static DMTDPlaySnakeContainer instance = null;

    public static DMTDPlaySnakeContainer Instance {
        get {
            return instance;
        }
    }

    /// <summary>
    /// Keeps the first instance as the singleton and destroys the whole GameObject of any later
    /// duplicate.
    /// </summary>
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

    /// <summary>
    /// Looks up the children named Head and Body. Both must exist with the matching components, or
    /// the lookup chain throws; every later method relies on these cached references.
    /// </summary>
    public void Create() {
        snakeHead = transform.Find("Head").GetComponent<DMTDPlaySnakeHead>();
        snakeHead.Create();
        snakeBody = transform.Find("Body").GetComponent<DMTDPlaySnakeBody>();
        snakeBody.Create();
    }

    public void StartHomeMode() {
        snakeHead.StartHomeMode();
        snakeBody.StartHomeMode();
    }

    public void StartPlayMode() {
        Init();
        MoveIdle();
        snakeHead.StartPlayMode();
        snakeBody.StartPlayMode();
    }

    /// <summary>
    /// Cancelling first drops any tween left from the last round, so its OnComplete cannot start a
    /// second chain alongside the new wander.
    /// </summary>
    private void Init() {
        LeanTween.cancel(gameObject);
        transform.localPosition = GetRandIdlePos();
        attackDelay = MaxAttackDelay;
        isBeingRetreated = false;
    }

    private Vector3 GetRandIdlePos() {
        return new Vector3(Random.Range(vec3IdleMinPos.x, vec3IdleMaxPos.x), Random.Range(vec3IdleMinPos.y, vec3IdleMaxPos.y), 0);
    }

    /// <summary>
    /// Duration is distance over a random speed, floored at MinMoveDuration: 200 units at speed 100
    /// gives 2 s, while 40 units at speed 150 gives 0.27 s, which is raised to 0.5 s.
    /// </summary>
    private float GetRandIdleMoveDuration(Vector3 vec3TargetPos) {
        float moveDuration = Vector3.Distance(vec3TargetPos, transform.localPosition) / Random.Range(MinIdleSpeed, MaxIdleSpeed);

        if (moveDuration < MinMoveDuration) {
            moveDuration = MinMoveDuration;
        }

        return moveDuration;
    }

    /// <summary>
    /// Acts only during a retreat: it cancels the retreat tween and lunges straight from wherever
    /// the snake stopped, using the current attack delay. At any other time it does nothing.
    /// </summary>
    public void UserSitDown() {
        if (isBeingRetreated) {
            LeanTween.cancel(gameObject);
            isBeingRetreated = false;
            DoAttack();
        }
    }

    private void MoveIdle() {
        Vector3 vec3TargetPos = GetRandIdlePos();
        float moveDuration = GetRandIdleMoveDuration(vec3TargetPos);
        LeanTweenType easeType = LeanTweenType.easeInOutQuad;

        // The int overload excludes the upper bound, so values are 0–9. easeInBack and easeOutBack
        // get 10% each, and each elastic gets 10% but only on long moves; everything else keeps
        // easeInOutQuad.
        switch (Random.Range(0, 10)) {
            case 0: {
                    easeType = LeanTweenType.easeInBack;
                    break;
                }
            case 1: {
                    easeType = LeanTweenType.easeOutBack;
                    break;
                }
            case 2: {
                    if (moveDuration > LongMoveDurThreshold) {
                        easeType = LeanTweenType.easeInElastic;
                    }
                    break;
                }
            case 3: {
                    if (moveDuration > LongMoveDurThreshold) {
                        easeType = LeanTweenType.easeOutElastic;
                    }
                    break;
                }
        }

        LeanTween.moveLocal(gameObject, vec3TargetPos, moveDuration).setEase(easeType).setOnComplete(OnFinishMoveIdle);
    }

    /// <summary>
    /// Idle wandering keeps looping in any mode; an attack starts only when a wander ends in Play
    /// mode with the pointer held.
    /// </summary>
    private void OnFinishMoveIdle() {
        if (DMGameManager.Instance.currGameMode == DMGameMode.Play && DMUITouchWidget.Instance.isPointerDown) {
            DoAttack();
            return;
        }

        MoveIdle();
    }

    private void DoAttack() {
        snakeHead.SetAttack();
        LeanTweenType easeType = LeanTweenType.easeInCirc;

        // Values are 0–4: 0, 2 and 3 pick easeInBack, easeInElastic and easeInQuad, while 1 and 4
        // keep easeInCirc, so it is chosen 40% of the time.
        switch (Random.Range(0, 5)) {
            case 0: {
                    easeType = LeanTweenType.easeInBack;
                    break;
                }
            case 2: {
                    easeType = LeanTweenType.easeInElastic;
                    break;
                }
            case 3: {
                    easeType = LeanTweenType.easeInQuad;
                    break;
                }
        }

        // The lunge waits attackDelay, then takes 0.05–0.15 s to reach the fixed attack point.
        LeanTween.moveLocal(gameObject, vec3AttackTargetPos, Random.Range(MinAttackDuration, MaxAttackDuration)).setEase(easeType)
            .setDelay(attackDelay).setOnComplete(OnFinishAttack);

        // The delay is reduced after the tween is queued, so this attack still uses the old value;
        // the clamp catches a step that overshoots below zero.
        if (attackDelay > MinAttackDelay) {
            attackDelay += ReduceAttackDelay;

            if (attackDelay < MinAttackDelay) {
                attackDelay = MinAttackDelay;
            }
        }
    }

    /// <summary>
    /// The outcome depends on the pointer state at the moment the lunge lands: released means the
    /// snake retreats, still held means the round is lost.
    /// </summary>
    private void OnFinishAttack() {
        if (!DMUITouchWidget.Instance.isPointerDown) {
            snakeHead.SetIdle();
            isBeingRetreated = true;
            LeanTween.moveLocal(gameObject, GetRandIdlePos(), Random.Range(MinRetreatDuration, MaxRetreatDuration)).setEase(LeanTweenType.easeInOutQuad).setDelay(RetreatDelay)
                .setOnComplete(OnFinishRetreat);
        }
        else {
            // Set first so the touch widget stops updating the score and stops forwarding presses
            // and releases for this round.
            DMDataManager.Instance.isPlayFinished = true;
            snakeHead.SetKiss();
            DMTDPlayPlayer.Instance.SetDefeat();
            DMSoundManager.Instance.PlaySoundKiss();
            StartCoroutine(EnuPlayToHome());
        }
    }

    private void OnFinishRetreat() {
        isBeingRetreated = false;
        MoveIdle();
    }

    /// <summary>
    /// Waits one second so the kiss can be seen, then has the game manager switch to home mode.
    /// </summary>
    private IEnumerator EnuPlayToHome() {
        yield return new WaitForSeconds(1f);
        DMGameManager.Instance.StartHomeMode();
    }
}
