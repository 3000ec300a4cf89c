using UnityEngine;
using System.Collections;

using Spine;
using Spine.Unity;

using Welrinor;

public class DragonItem : MonoBehaviour, IGameplayAnim {

    public SkeletonAnimation spineAnimator;

    public Vector3 startPosition = Vector3.zero;
    public Vector3 endPosition = Vector3.zero;
    public EnemyTheme me;

    private const float TOTAL_MOVE_TIME = 1.9f;

    private bool isHit;
    private float hitTime;
    private float hitDuration = 1f;

    WelrinorAudioSource audioSource;

    public float idleTimeScale;
    public float hitTimeScale;
    public float sadTimeScale;
    public float happyTimeScale;

    [Header("Boss Particle Effect")]
    [SerializeField]
    private GameObject[] thrustEffect;
    [SerializeField]
    private GameObject[] antennaEffect;

    private float HitAnimDelay {
        get {
            switch (me)
            {
                case EnemyTheme.Boss_MadDoc:
                    return 0.45f;
                case EnemyTheme.MiniBoss_Darla:
                    return 0.45f;
                case EnemyTheme.Minion_Third:
                    return 0.45f;
                case EnemyTheme.Minion_Second:
                    return 0.45f;
                case EnemyTheme.Minion_First:
                    return 0.57f;
                default:
                    return 0f;
            }
        }
    }

    private float DieAnimDelay
    {
        get
        {
            switch (me)
            {
                case EnemyTheme.Boss_MadDoc:
                    return 2f;
                case EnemyTheme.MiniBoss_Darla:
                    return 2f;
                case EnemyTheme.Minion_Third:
                    return 0f;
                case EnemyTheme.Minion_Second:
                    return 0f;
                case EnemyTheme.Minion_First:
                    return 0f;
                default:
                    return 0f;
            }
        }
    }

    void Awake()
    {
        if (startPosition != Vector3.zero)
        {
            transform.localPosition = startPosition;
        }

        audioSource = GetComponent<WelrinorAudioSource>();
        gameObject.SetActive(false);
    }

    void Update()
    {
        FixingHitAnimation();
    }

    /// <summary>
    /// Having that smooth hit animation
    /// </summary>
    private void FixingHitAnimation() {
        if(this.isHit) {
            if (this.hitTime < this.hitDuration)
            {
                this.hitTime += Time.deltaTime;
            }
            else if (this.hitTime > this.hitDuration)
            {
                this.PlayNormal();
                this.isHit = false;
            }
        }
    }

    protected void OnDestroy() {
        LeanTween.cancel(gameObject);
    }
    #region IGameplayAnim implementation

    void IGameplayAnim.GameStarting()
    {
        gameObject.transform.localPosition = startPosition;
        this.audioSource.PlayOneShot(this.GetAudioClip(1));

        LeanTween.moveLocal(gameObject, endPosition, TOTAL_MOVE_TIME).setDelay(1.5f).setOvershoot(0.5f).setEase(LeanTweenType.easeOutBack)
            .setOnStart(() =>
            {
                gameObject.SetActive(true);

                this.PlayNormal();
            });
    }

    private void PlayNormal() {
        if (this != null)
            (this as IGameplayAnim).Normal();
    }

    private void SpawnDeathPrefab() {
        GameObject effect = Instantiate(SpriteLoader.Instance.effects.DragonDeathEffect);
        effect.transform.SetParent(this.transform, false);
    }

    void IGameplayAnim.Throw()
    {

    }
    void IGameplayAnim.BirdLanded(bool final)
    {
        StartCoroutine(this.BirdLandedCor(final));
    }

    private System.Collections.IEnumerator BirdLandedCor(bool final)
    {
        yield return new WaitForSeconds(HitAnimDelay);

        if(this.GetAnimName() == "Idle") {
            this.PlayAnim(GetAnimationName("Hit"), false, this.hitTimeScale);
            this.isHit = true;
            this.hitTime = 0f;
        }

        this.audioSource.PlayOneShot(this.GetAudioClip(2), 1.0f);

        if (final)
        {
            this.isHit = false;
            GameplayController.Instance.isBossDeathAnimationStart = true;
            yield return new WaitForSeconds(0.7f);

            SetActiveParticle(false);

            PlayAnim(GetAnimationName("Sad"), false, sadTimeScale);
#if UNITY_EDITOR
            Debug.Log("Dragon item booost");
#endif
            yield return new WaitForSeconds(DieAnimDelay);
            this.audioSource.PlayOneShot(this.GetAudioClip(4), 1.0f);
        }
    }

    void IGameplayAnim.Normal()
    { 
        audioSource.Stop();
        PlayAnim(GetAnimationName("Idle"), true, idleTimeScale);
    }

    void IGameplayAnim.Win()
    {
    }

    void IGameplayAnim.WinOver()
    {
    }

    void IGameplayAnim.Lose()
    {
        (this as IGameplayAnim).GameOver();
    }
    void IGameplayAnim.Continue()
    {
        (this as IGameplayAnim).Normal();
    }

    void IGameplayAnim.GameOver()
    {
        PlayAnim(GetAnimationName("Happy"), true, happyTimeScale);
        this.audioSource.Play(this.GetAudioClip(3), 1.0f, true);
    }

    private void PlayAnim(string animName, bool loop, float timeScale)
    {
        if (spineAnimator != null)
        {
#if UNITY_EDITOR
            Debug.Log(animName);
#endif
            spineAnimator.state.SetAnimation(0, animName, loop);
            spineAnimator.timeScale = timeScale;
        }
    }

    private string GetAnimName() {
        if(this.spineAnimator != null) {
            return this.spineAnimator.AnimationName;
        }

        return string.Empty;
    }

    #endregion

    #region Animation names and audio clips

    public string GetAnimationName(string name) {
        switch(name) {
            case "Idle":
                return (int)this.me > 3 ? "Idle" : "Idle";
            case "Happy":
                return (int)this.me > 3 ? "Happy" : "laugh";
            case "Hit":
                return (int)this.me > 3 ? this.me == EnemyTheme.MiniBoss_Darla ? "Hit" : "Hit2" : "Hit";
            case "Sad":
                return (int)this.me > 3 ? this.me == EnemyTheme.MiniBoss_Darla ? "GameOver" : "GameOver_v3" : "Death";

            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// 0 = None, 1 = Entry, 2 = Hit, 3 = Happy, 4 = Sad
    /// </summary>
    /// <param name="clipIndex"></param>
    /// <returns></returns>
    public AudioClip GetAudioClip(int clipIndex)
    {
        BaseManager baseManager = BaseManager.Instance;

        switch (clipIndex)
        {
            case 1:
                return (int)this.me > 3 ? 
                    this.me == EnemyTheme.MiniBoss_Darla ? baseManager.miniBossEntry : baseManager.bossEntry
                    : baseManager.minionEntry;
            case 2:
                return (int)this.me > 3 ? 
                    this.me == EnemyTheme.MiniBoss_Darla ? baseManager.miniBossHit : baseManager.bossHit
                    : baseManager.minionHit;
            case 3:
                return (int)this.me > 3 ?
                    this.me == EnemyTheme.MiniBoss_Darla ? baseManager.miniBossHappy : baseManager.bossHappy
                    : baseManager.minionHappy;
            case 4:
                return (int)this.me > 3 ?
                    this.me == EnemyTheme.MiniBoss_Darla ? baseManager.miniBossDie : baseManager.bossDie
                    : baseManager.minionDie;
            default:
                return null;
        }
    }

    #endregion

    public void SetActiveParticle(bool state)
    {
        if(this.me == EnemyTheme.Boss_MadDoc)
        {
            for(int i = 0; i < 2; i++)
            {
                this.thrustEffect[i].SetActive(state);
                this.antennaEffect[i].SetActive(state);
            }
        }
        
    }
}
