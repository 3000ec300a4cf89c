/*
 * Fades an object in, then moves it along a Bezier path from its position to the destination, with
 * the curve shaped by the manipulate offset. On arrival it plays an optional sound, optionally
 * fades out and destroys itself, and invokes the caller's callback. The sequence starts after
 * delay seconds, either from Show or on enable when autoShow is set. Disabling the object cancels
 * its tweens.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class MoveMeManipulated : MonoBehaviour
{
    public Transform destination;

    public float travelTime;

    public float delay = 0;

    public GameObject toSpawn;

    private CanvasGroup cg;
    private AudioSource audioSource;

    public Vector3 manipulate;
    public bool autoShow;
    private float showTime = .4f;
    private float closeTime = 0.3f;

    public bool destroyOnReach = true;

    private void Awake()
    {
        cg = GetComponent<CanvasGroup>();
        audioSource = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        if (autoShow)
        {
            Show();
        }
    }

    public void Show(Action onComplete = null)
    {
        gameObject.SetActive(true);
        cg.alpha = 0;

        LeanTween.value(gameObject, val =>
        {
            cg.alpha = val;
        }, 0, 1, showTime).setOnComplete(() =>
        {
            // Three of the four points sit on the destination, so only manipulate bends the curve.
            LTBezierPath path = new LTBezierPath(new Vector3[] { transform.position, destination.position, destination.position + manipulate, destination.position });
            LeanTween.move(this.gameObject, path, travelTime).setOnComplete(() =>
            {
                if (audioSource != null)
                {
                    audioSource.Play();
                }

                if (destroyOnReach)
                {
                    LeanTween.value(gameObject, val =>
                    {
                        cg.alpha = val;
                    }, 1, 0, closeTime).setOnComplete(() =>
                    {
                        if (this != null)
                        {
                            Destroy(this.gameObject);
                        }
                    });
                }

                // The callback runs as soon as the path ends, without waiting for the fade-out.
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }).setDelay(delay);
    }

    private void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
