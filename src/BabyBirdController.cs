/*
 * Flies a freed baby bird once InitializeForLevel has attached its animated child: Start launches
 * FlySquirrel, which plays sounds, picks a destination by bird type and moves the bird along a
 * LeanTween Bezier path. Landing birds report their landing, idle and then hop now and then
 * through MovingQueue. Fly-away birds leave toward an off-screen point, and attacking birds visit
 * three dragon path points; both kinds are then destroyed. The IGameplayAnim callbacks swap the
 * looping coroutines for idle, sad or happy behaviour, calling OnDisable directly to stop all
 * running coroutines first.
 */
using DG.Tweening;
using GUIAnimator;
using Welrinor;
using Welrinor.Level;
using Spine.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BabyBirdController : MonoBehaviour, IGameplayAnim
{
    //DEBUG
    private static bool TEST_LANDING = false;

    //CONST
    public const float WIN_FLY_DELAY = 3f;

    //Components
    public Image[] landingAreas;
    public Transform[] flyAwayBirdScreenOutPoint;
    public WelrinorAudioSource audioSource;

    //Animator
    public SkeletonAnimation spineAnimator;
    /// <summary>
    /// Copied from the child in InitializeForLevel; FlipForTarget mirrors the bird only for LEFT or
    /// RIGHT.
    /// </summary>
    public FaceDirection flipStyle;//child

    //Type
    public BabyBirdType babybirdType;

    /// <summary>
    /// Fetched only after a landing bird lands; until then the jump methods do nothing.
    /// </summary>
    MovingQueue movingQueue; // used to make birds jump
    public Transform[] dragonPath { get { return LevelCharacterManager.Instance.dragonPath; } }

    /// <summary>
    /// A dragon level overrides the child's flyAwayBird flag. The type is first read after
    /// FlySquirrel's one-frame yield.
    /// </summary>
    public void InitializeForLevel(BabyBirdItem child)
    {
        child.transform.SetParent(transform, false);
        spineAnimator = child.GetComponent<SkeletonAnimation>();
        flipStyle = child.faceFlyDirection;

        if (GlobalData.IsDragonLevel())
        {
            babybirdType = BabyBirdType.Attacking_Bird;
        }
        else if (child.flyAwayBird)
        {
            babybirdType = BabyBirdType.Fly_Away_Bird;
        }
        else
        {
            babybirdType = BabyBirdType.Landing_Bird;
        }

        if (audioSource == null)
            audioSource = GetComponent<WelrinorAudioSource>();
        audioSource.Check();

        child.gameObject.SetActive(true);
    }

    void Start()
    {
        StartCoroutine(FlySquirrel());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Example: a LEFT-facing bird whose target lies to its right is turned 180 degrees about Y,
    /// mirroring it to face the target.
    /// </summary>
    void FlipForTarget(Vector2 targetPosition)
    {
        if (flipStyle == FaceDirection.LEFT)
        {
            Flip(targetPosition.x > transform.position.x ? 180f : 0f);
        }
        else if (flipStyle == FaceDirection.RIGHT)
        {
            Flip(targetPosition.x < transform.position.x ? 180f : 0f);
        }
    }

    void Flip(float finalY)
    {
        // A duration of 0 applies the rotation at once.
        LeanTween.rotateY(gameObject, finalY, 0f);
    }

    Vector2 GetTarget()
    {
        if (babybirdType == BabyBirdType.Attacking_Bird)
        {
            return dragonPath[0].position;
        }
        else if (babybirdType == BabyBirdType.Fly_Away_Bird)
        {
            return Welrinor.WelrinorRandom.pickRandom(flyAwayBirdScreenOutPoint).position;
        }

        // pick a random landing area and a random point inside its corners
        Vector3[] corners = new Vector3[4];
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 0 to 2
        // spans the width and 0 to 1 the height.
        Welrinor.WelrinorRandom.pickRandom(landingAreas).GetComponent<RectTransform>().GetWorldCorners(corners);
        if (TEST_LANDING)
        {
            Debug.LogError("-- TEST LANDING bird at corner");
            return Welrinor.WelrinorRandom.pickRandom(corners);
        }
        else
        {
            // Example: corners (0,0), (0,2), (4,2), (4,0) give x in 0..4 and y in 0..2, which
            // holds for an unrotated area.
            float targetX = Random.Range(corners[0].x, corners[2].x);
            float targetY = Random.Range(corners[0].y, corners[1].y);
            return new Vector2(targetX, targetY);
        }
    }

    Vector2 GetSecondTarget()
    {
        if (babybirdType == BabyBirdType.Attacking_Bird)
        {
            // The point is offset by half a unit right and up from the dragon path point.
            return dragonPath[1].position + new Vector3(0.5f, 0.5f, 0);
        }

        // Other bird types fall back to GetTarget, which picks a new random target.
        WelrinorLog.Error("2nd target does not exist");
        return GetTarget();
    }

    Vector2 getThirdTarget()
    {
        if (babybirdType == BabyBirdType.Attacking_Bird)
        {
            return dragonPath[2].position + new Vector3(0.5f, 0.5f, 0);
        }

        // Same fallback as GetSecondTarget.
        WelrinorLog.Error("2nd target does not exist");
        return GetTarget();
    }

    /// <summary>
    /// Returns delay plus flyTime, the tween's full length, so callers can wait exactly that long.
    /// </summary>
    float FlyMe(Vector2 destination, float flyTime, float delay, Vector2 manipulate, bool easeInBack = true)
    {
        FlipForTarget(destination);

        LeanTweenType easeType = LeanTweenType.linear;
        if (easeInBack)
        {
            // Half the time easeInBack is used, which with the 0.3 overshoot makes the bird pull
            // back before flying.
            easeType = WelrinorRandom.pickRandom(LeanTweenType.easeInBack, LeanTweenType.linear);
        }

        // Custom path
        // Tween us the to the desired location
        LTBezierPath path = new LTBezierPath(new Vector3[]{ transform.position, destination, destination + manipulate, destination });
        // The middle control points sit at the destination and the destination offset by
        // manipulate, so manipulate bends the curve; a zero offset keeps every point on the line
        // to the destination, which has z 0.
        LeanTween.move(gameObject, path, flyTime).setEase(easeType).setDelay(delay).setOvershoot(0.3f);

        return delay + flyTime;
    }

    IEnumerator FlySquirrel()
    {
        yield return null; // let this not die from tweens

        if (babybirdType == BabyBirdType.Landing_Bird)
        {
            // Only landing birds are added to the reporter; the other types are destroyed after
            // their flight.
            GameplayAnimReporter.Instance.Add(this);
        }

        audioSource.loop = false;
        audioSource.PlayOneShot(BaseManager.Instance.birdFree);

        yield return new WaitForSeconds(0.5f);

        audioSource.loop = true;
        audioSource.clip = BaseManager.Instance.birdFlying;
        audioSource.Play();

        Vector2 targetPosition = GetTarget();

        float flyTime = 0;

        // flyTime stays 0 only if the type matches none of these.
        if (babybirdType == BabyBirdType.Landing_Bird)
            flyTime = 2f;
        else if (babybirdType == BabyBirdType.Fly_Away_Bird)
            flyTime = 2f;
        else if (babybirdType == BabyBirdType.Attacking_Bird)
            flyTime = 1.8f;

        Vector2 manipulate = Vector2.zero;

        // Fly-away example: target to the right, factor 2, gives (-2,-2), a bend downward and away
        // from the travel direction.
        if (babybirdType == BabyBirdType.Landing_Bird)
            manipulate = WelrinorRandom.pickRandom(Vector2.left, Vector2.up, Vector2.zero) * Random.Range(1f, 3f);
        else if (babybirdType == BabyBirdType.Fly_Away_Bird)
            manipulate = (Vector2.down + ((targetPosition.x > transform.position.x) ? Vector2.left : Vector2.right)) * Random.Range(1f, 5f);
        else if (babybirdType == BabyBirdType.Attacking_Bird)
            manipulate = WelrinorRandom.pickRandom(Vector2.left, Vector2.zero) * Random.Range(1f, 3f);

        // The wait equals the tween's length, so the steps below run on arrival.
        yield return new WaitForSeconds(FlyMe(targetPosition, flyTime, 0f, manipulate, true));
        // Stops the flying clip from repeating after its current play.
        audioSource.loop = false;

        if (babybirdType == BabyBirdType.Landing_Bird)
        {
            PlayAnim("Fly_Down", true, 1f);

            movingQueue = this.gameObject.GetComponent<MovingQueue>();

            // Reported after the flight and before the idle pose.
            GameplayAnimReporter.Instance.BirdLanded();

            yield return new WaitForSeconds(0.2f);

            audioSource.PlayOneShot(BaseManager.Instance.birdReached);
            PlayAnim("Idle", true, 1f);

            // Idle was just set, so WaitForIdle does not block and the jumping loop starts almost
            // at once.
            StartCoroutine(WaitForIdle(() => { StartCoroutine(NormalJumping()); }, 0f));
        }
        else if (babybirdType == BabyBirdType.Fly_Away_Bird)
        {
            // Removed one second after reaching the off-screen point.
            Destroy(gameObject, 1f);
        }
        else if (babybirdType == BabyBirdType.Attacking_Bird)
        {
            PlayAnim(AnimName.AttackingBirdAnimationName.Flying, true, 1);
            // A straight 0.1-second dash after a 0.1-second delay to the second dragon point.
            yield return new WaitForSeconds(FlyMe(GetSecondTarget(), 0.1f, 0.1f, Vector2.zero, easeInBack: false));
            PlayAnim(AnimName.AttackingBirdAnimationName.Attack, true, 1.2f);
            // Landing is reported at the moment of attack.
            GameplayAnimReporter.Instance.BirdLanded();
            yield return new WaitForSeconds(0.5f);
            PlayAnim(AnimName.AttackingBirdAnimationName.Flying, true, 1);
            // Leaves for the third point using the same 1.8-second flyTime.
            yield return new WaitForSeconds(FlyMe(getThirdTarget(), flyTime, 0.1f, Vector2.zero, easeInBack: false));
            yield return new WaitForSeconds(0.5f);

            Destroy(gameObject, .55f);
        }
    }

    /// <summary>
    /// Polls each frame until the Spine animation is Idle, skipping the wait without an animator;
    /// the delay uses real time, ignoring time scale.
    /// </summary>
    IEnumerator WaitForIdle(System.Action toAct, float delay = 0)
    {
        if (spineAnimator != null)
        {
            while (spineAnimator.AnimationName != "Idle")
                yield return null;
        }

        yield return new WaitForSecondsRealtime(delay);

        toAct();
    }

    IEnumerator NormalJumping()
    {
        StopCoroutine(NormalJumping());
        // Each round waits 4 to 9 seconds, jumps, and starts a fresh copy of itself, so the loop
        // runs until coroutines are stopped.
        yield return new WaitForSeconds(Random.Range(4f, 9f));
        SmallJump();
        StartCoroutine(NormalJumping());
    }

    IEnumerator WinJumping()
    {
        StopCoroutine(WinJumping());
        yield return new WaitForSeconds(Random.Range(2f, 4f));
        // A weighted random choice, with weight 35, between a double jump and a big jump.
        if (WelrinorRandom.getRandomWeightageBool(35f))
            DoubleJump();
        else
            BigJump();
        StartCoroutine(WinJumping());
    }

    public void SmallJump()
    {
        // this != null uses Unity's destroyed-object check.
        if (this != null && movingQueue != null)
        {
            movingQueue.Jump(0.6f, Random.Range(0.15f, 0.25f));
        }
    }

    public void BigJump()
    {
        if (this != null && movingQueue != null)
        {
            movingQueue.Jump(0.9f, Random.Range(0.25f, 0.5f));
        }
    }

    public void DoubleJump()
    {
        if (this != null && movingQueue != null)
        {
            movingQueue.DoubleJump(1.2f, Random.Range(0.2f, 0.4f), 0.0f);
        }
    }

    void IGameplayAnim.GameStarting()
    {

    }

    void IGameplayAnim.Throw()
    {

    }

    void IGameplayAnim.BirdLanded(bool final)
    {

    }

    /// <summary>
    /// GameOver reuses Lose, and Continue reuses Normal.
    /// </summary>
    void IGameplayAnim.GameOver()
    {
        ((IGameplayAnim)this).Lose();
    }

    void IGameplayAnim.Continue()
    {
        ((IGameplayAnim)this).Normal();
    }

    void IGameplayAnim.WinOver()
    {

    }

    void IGameplayAnim.Normal()
    {
        // Stops any jumping or pending WaitForIdle before starting one fresh loop.
        OnDisable();

        PlayAnim("Idle", true, 1f);
        StartCoroutine(NormalJumping());
    }

    void IGameplayAnim.Lose()
    {
        // A random delay of 0 to 1 seconds after reaching Idle lets birds turn sad at different
        // moments.
        StartCoroutine(WaitForIdle(() =>
        {
            OnDisable();
            PlayAnim("Sad", true, 1f);
        }, Random.Range(0f, 1f)));
    }

    void IGameplayAnim.Win()
    {
        // Up to 2 seconds of random delay spreads the happy reactions before the win jumps start.
        StartCoroutine(WaitForIdle(() =>
        {
            OnDisable();
            PlayAnim("Happy", true, 1f);

            StartCoroutine(WinJumping());
        }, UnityEngine.Random.Range(0f, 2f)));
    }

    void PlayAnim(string animName, bool loop, float timeScale)
    {
        // Without an animator the request is ignored.
        if (spineAnimator != null)
        {
            spineAnimator.AnimationName = animName;
            spineAnimator.loop = loop;
            spineAnimator.timeScale = timeScale;
        }
    }
}
