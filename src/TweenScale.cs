/*
 * Eases this object's local scale between from and to over duration using animCurve. StartTween
 * runs from to to, ReverseTween runs to to from, and DelayTween starts a forward tween after a
 * wait. The stored callback runs once when the tween ends.
 */
using System.Collections;
using UnityEngine;

public class TweenScale : MonoBehaviour {
    [SerializeField]
    private Vector3 from;
    [SerializeField]
    private Vector3 to;
    [SerializeField]
    private AnimationCurve animCurve;
    [SerializeField]
    private bool isTweening;

    /// <summary>
    /// start and end hold the current direction's endpoints, so from and to keep their configured
    /// values.
    /// </summary>
    private Vector3 start;
    private Vector3 end;
    private float startTime;
    private float factor;

    [SerializeField]
    private System.Action onComplete;
    [SerializeField]
    private float duration = 0.5f;

    public bool IsTweening
    {
        get
        {
            return isTweening;
        }
    }

    // Use this for initialization
    void Start () {
        startTime = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
        if (isTweening)
        {
            var elapsedTime = Mathf.Min(Time.time - startTime, duration);
            factor = animCurve.Evaluate(elapsedTime / duration);
            transform.localScale = start * (1 - factor) + end * factor;
            // Mathf.Min returns duration itself at the end, so this exact comparison is reached.
            if (elapsedTime == duration)
            {
                transform.localScale = start * (1 - factor) + end * factor;
                isTweening = false;
                if (onComplete != null)
                    onComplete();
            }
        }
    }

    public void StartTween(Vector3 start, Vector3 end, float duration, System.Action callback = null)
    {
        this.from = start;
        this.to = end;
        this.duration = duration;
        StartTween(callback);
    }

    public void StartTween(float duration, System.Action callback = null)
    {
        this.duration = duration;
        StartTween(callback);
    }

    public void StartTween(System.Action callback = null)
    {
        start = from;
        end = to;
        // The scale jumps to the starting value at once instead of easing from the current scale.
        transform.localScale = from;
        onComplete = callback;
        isTweening = true;
        startTime = Time.time;
    }

    /// <summary>
    /// A call with no arguments binds to this overload rather than the one with an optional
    /// callback, and forwards null.
    /// </summary>
    public void StartTween()
    {
        StartTween(null);
    }

    public void ReverseTween(float duration, System.Action callback = null)
    {
        this.duration = duration;
        ReverseTween(callback);
    }

    public void ReverseTween(System.Action callback = null)
    {
        start = to;
        end = from;
        transform.localScale = to;
        onComplete = callback;
        isTweening = true;
        startTime = Time.time;
    }

    public void DelayTween(float delaySecond, System.Action callback = null)
    {
        // The callback is stored now and passed to StartTween when the delay ends; the scale does
        // not change during the wait.
        onComplete = callback;
        StartCoroutine(Delay(delaySecond));
    }

    IEnumerator Delay(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StartTween(onComplete);
    }


}
