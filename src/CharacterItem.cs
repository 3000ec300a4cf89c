/*
 * Drives a player character's Spine body skeleton and optional hand skeleton through the
 * IGameplayAnim states. Awake hides the object and detects a Santa variant from the object name,
 * which switches the idle, win, lose and game-over clips. GameStarting plays the entry clip and
 * either moves the character or waits 1.9 s before idling; on a second witch attack it jumps
 * straight to idle. A throw starts a 1.5 s counter in Update that returns to idle once it runs
 * out, and Win and Lose clear that counter so it cannot override them. LeanTween calls are tied to
 * the GameObject and cancelled on destroy.
 */
using System.Collections.Generic;
using Welrinor;
using Spine.Unity;
using UnityEngine;

public class CharacterItem : MonoBehaviour, IGameplayAnim
{
    public SkeletonAnimation spineAnimator;
    public SkeletonAnimation handSpineAnimator;
    public CharacterTheme me;
    public bool moveMe;
    public Vector3 startPosition = Vector3.zero;
    public Vector3 endPosition = Vector3.zero;

    const float TOTAL_MOVE_TIME = 1.9f;

    [SerializeField] GameObject shadow;

    /// <summary>
    /// throwTime counts the seconds since the last Throw, and isThrow keeps FixingThrowAnimation
    /// counting until throwTime passes throwDuration.
    /// </summary>
    float throwTime = 0;
    float throwDuration = 1.5f;
    bool isThrow = false;
    string objectName;
    const string SANTA = "Santa";
    bool isSanta = false;
    /// <summary>
    /// The hand animation for each body animation; any other name falls back to "Normal".
    /// </summary>
    Dictionary<string, string> handAnimations = new Dictionary<string, string>
    {
        { "Idle_Tensed", "NormalTense" },
        { "Shoot", "Throw" },
        { "Shoot_Tensed", "ThrowTense" },
    };
    const string handDefaultAnim = "Normal";

    void Awake()
    {
        if (moveMe)
        {
            transform.localPosition = startPosition;
        }
        gameObject.SetActive(false);
        objectName = gameObject.name;
        // The match is on the name, so any object whose name contains "Santa" uses the alternate
        // clips.
        isSanta = objectName.Contains(SANTA) ? true : false;
    }

    protected void OnDestroy()
    {
        LeanTween.cancel(gameObject);
    }

    void IGameplayAnim.GameStarting()
    {
        if (LevelSelectController.IsSecondWitchAttack)
        {
            transform.localPosition = endPosition;
            PlayNormal();
        }
        else
        {
            gameObject.SetActive(true);
            PlayAnim("Entry", 0.9f, true);
            if (moveMe)
            {
                LeanTween.moveLocal(gameObject, endPosition, TOTAL_MOVE_TIME).setOnComplete(() =>
                {
                    PlayNormal();
                });
            }
            else
            {
                LeanTween.delayedCall(gameObject, TOTAL_MOVE_TIME, PlayNormal);
            }
        }
    }

    void PlayNormal()
    {
        if (this != null)
        {
            shadow.SetActive(true);
            ((IGameplayAnim)this).Normal();
        }
    }

    void Update()
    {
        FixingThrowAnimation();
    }

    void FixingThrowAnimation()
    {
        // Counting is skipped when no throw is pending, or when RemainBubbleShoot plus 2 is below
        // 1.
        if (!isThrow || GameplayController.Instance.RemainBubbleShoot + 2 < 1)
        {
            return; 
        }

        if (throwTime < throwDuration)
        {
            throwTime += Time.deltaTime;
        }
        else if (throwTime > throwDuration)
        {
            PlayNormal();
            isThrow = false;
        }
    }

    void IGameplayAnim.Throw()
    {
        PlayAnim(GameplayAnimReporter.Instance.IsTension ? "Shoot_Tensed" : "Shoot", 1.5f, false);
        throwTime = 0;
        isThrow = true;
    }

    void IGameplayAnim.BirdLanded(bool final)
    {
    }

    void IGameplayAnim.Normal()
    {
        // The tension idle takes priority over the Santa idle.
        PlayAnim(GameplayAnimReporter.Instance.IsTension ? "Idle_Tensed" : isSanta ? "Idle2" : "Idle", 0.5f, true);
    }

    void IGameplayAnim.Win()
    {
        isThrow = false;
        PlayAnim(isSanta ? "Win2" : "Win", 0.7f, true);
    }

    void IGameplayAnim.WinOver()
    {
    }

    void IGameplayAnim.Lose()
    {
        isThrow = false;
        PlayAnim(isSanta ? "Lose_Continue_Test2" : "Lose_Continue", 0.8f, true);
    }

    void IGameplayAnim.Continue()
    {
        PlayNormal();
    }

    void IGameplayAnim.GameOver()
    {
        // The clip starts one second later; the this != null check skips it if the component was
        // destroyed during the delay.
        LeanTween.delayedCall(gameObject, 1, () =>
        {
            if (this != null)
            {
                PlayAnim(isSanta ? "GameOver2" : "GameOver", 0.8f, true);
            }
        });
    }

    /// <summary>
    /// The body clip goes on track 0 at the given speed. The hand skeleton, only while it is active
    /// in the hierarchy, gets the mapped name: for example "Shoot" becomes "Throw", and "Win" falls
    /// back to "Normal".
    /// </summary>
    void PlayAnim(string animName, float timeScale, bool loop)
    {
        if (spineAnimator != null)
        {
            spineAnimator.state.SetAnimation(0, animName, loop);
            spineAnimator.timeScale = timeScale;
        }

        if (handSpineAnimator != null && handSpineAnimator.gameObject.activeInHierarchy)
        {
            // On a miss, TryGetValue overwrites animName with null, so the fallback assignment is
            // required.
            if (!handAnimations.TryGetValue(animName, out animName))
            {
                animName = handDefaultAnim;
            }
            handSpineAnimator.state.SetAnimation(0, animName, loop);
            handSpineAnimator.timeScale = timeScale;
        }
    }
}
