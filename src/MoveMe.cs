/*
 * Animates a collectible icon. It fades and grows in, waits, then shrinks while flying to a
 * destination. On arrival it runs an optional award callback, plays a sound, spawns an optional
 * object that removes itself after three seconds, and destroys itself. Sizes are set as localScale
 * multiples of the one vector. The first child is a particle effect that switches on when the grow
 * tween ends. A separate delayed tween fades the icon out, and disabling the object cancels all of
 * its tweens.
 */
using Welrinor;
using System;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class MoveMe : MonoBehaviour
{
    public Transform destination;
    public LeanTweenType moveType = LeanTweenType.linear;
    private GameObject particleEffect;

    public float delay = 0;
    public float travelTime;
    public TextMeshProUGUI counter;
    public GameObject toSpawn;

    private CanvasGroup cg;
    private WelrinorAudioSource audioSource;

    public bool autoShow;
    private Action toAward;

    [SerializeField]
    private float maxSize = 150;

    [SerializeField]
    private float minSize = 40;

    private float showTime = .5f;

    private void Awake()
    {
        cg = GetComponent<CanvasGroup>();
        audioSource = GetComponent<WelrinorAudioSource>();

        particleEffect = transform.GetChild(0).gameObject;
        particleEffect.SetActive(false);

        transform.localScale = Vector3.one * minSize;

        // Because of this call, every instance starts the sequence as soon as it wakes, with no
        // counter number shown.
        Show(1);
    }

    private void OnEnable()
    {
        if (autoShow)
        {
            Show(0);
        }
    }

    public void Show(int count, Action award = null, bool unscaledTime = false)
    {
        gameObject.SetActive(true);
        toAward = award;

        if (counter != null)
        {
            // A count of 1 shows no number, and a count of 3 shows "3".
            counter.text = (count == 1) ? string.Empty : count.ToString();
        }

        cg.alpha = 0;
        LeanTween.value(gameObject, val =>
        {
            cg.alpha = val;
        }, 0, 1, showTime).setUseEstimatedTime(unscaledTime);

        // The wait is delay plus showTime, the same on every call.
        float wait = delay + showTime;
        // With delay 0 and travelTime 1, growth ends at 0.3 s, the flight starts at 0.8 s and the
        // icon arrives at 1.8 s.
        LeanTween.scale(this.gameObject, Vector3.one * maxSize, 0.3f).setOnComplete(() =>
        {
            particleEffect.SetActive(true);
            LeanTween.delayedCall(gameObject, wait, () =>
            {
                LeanTween.scale(gameObject, Vector3.one * minSize, travelTime).setUseEstimatedTime(unscaledTime);
                // The award runs before the object is destroyed.
                LeanTween.move(gameObject, destination.position, travelTime).setOnComplete(() =>
                {
                    AwardNow();

                    if (audioSource != null)
                    {
                        audioSource.Play();
                    }

                    if (toSpawn != null)
                    {
                        GameObject inst = Instantiate(toSpawn, transform.position, Quaternion.identity);
                        inst.AddComponent<SelfDestroy>().life = 3;
                    }

                    Destroy(gameObject);
                }).setEase(moveType).setUseEstimatedTime(unscaledTime);
            }).setUseEstimatedTime(unscaledTime);
        }).setUseEstimatedTime(unscaledTime);

        // Fades out starting at wait + 2.05 × travelTime over 0.4 × travelTime; with travelTime 1
        // and wait 0.5, it starts at 2.55 s.
        LeanTween.value(gameObject, val =>
        {
            cg.alpha = val;
        }, 1, 0, travelTime * 0.4f).setDelay(wait + travelTime * 2.05f).setOnComplete(() =>
        {
        }).setUseEstimatedTime(unscaledTime);
    }

    private void AwardNow()
    {
        if (toAward != null)
        {
            toAward();
            // Cleared so that a later arrival can't pay the same award twice.
            toAward = null;
        }
    }

    private void OnDisable()
    {
        // Cancelling also drops pending completion callbacks, so an icon disabled before it
        // arrives never awards.
        LeanTween.cancel(gameObject);
    }
}
