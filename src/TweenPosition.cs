/*
 * Moves this object's local position along a list of points one segment at a time. The total
 * duration is split evenly across segments, and each segment is eased by animCurve. Tween sets the
 * direction and indices. Update advances to the next segment when its time is up and calls the
 * callback after the last one.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenPosition : MonoBehaviour {
    [SerializeField]
    private List<Vector3> points;
    [SerializeField]
    private float duration;
    [SerializeField]
    private AnimationCurve animCurve;
    [SerializeField]
    private bool isTweening;

    private int startIndex;
    private int endIndex;
    private int direction = 1;
    private float startTime;
    private float factor;
    private float singlePointDuration;
    private System.Action onTweenComplete;
	
	// Update is called once per frame
	void Update ()
    {
        if (isTweening)
        {
            // Clamping makes the exact equality below hit once a segment ends; with 4 points and
            // duration 1, each segment lasts 1/3 s.
            var elapsedTime = Mathf.Min(Time.time - startTime, singlePointDuration);
            factor = animCurve.Evaluate(elapsedTime / singlePointDuration);
            transform.localPosition = points[startIndex] * (1 - factor) + points[endIndex] * factor;
            if (elapsedTime == singlePointDuration)
            {
                transform.localPosition = points[startIndex] * (1 - factor) + points[endIndex] * factor;
                // The next segment is timed from this frame, so any overshoot past the segment end
                // is dropped.
                startTime = Time.time;
                startIndex = endIndex;
                endIndex += direction;
                // Forward on 4 points runs 0-1, 1-2 and 2-3, stopping when endIndex reaches 4;
                // reverse stops when it reaches -1.
                if (endIndex < 0 || endIndex >= points.Count)
                {
                    isTweening = false;
                    if (onTweenComplete != null)
                        onTweenComplete();
                }
            }
        }
        // The A and B keys start a forward or reverse tween on any frame, whether or not a tween
        // is running.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Tween();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            Tween(true);
        }
    }

    public void Tween(List<Vector3> points, float duration, System.Action callback = null)
    {
        this.points = points;
        this.duration = duration;
        Tween(false, callback);
    }

    public void Tween(float duration, System.Action callback = null)
    {
        this.duration = duration;
        Tween(false, callback);
    }

    public void Tween(bool reverse, float duration, System.Action callback = null)
    {
        this.duration = duration;
        Tween(reverse, callback);
    }

    public void Tween(bool reverse = false, System.Action callback = null)
    {
        // With fewer than two points, the object and any running tween stay unchanged and the
        // callback is never called.
        if (points.Count <= 1)
            return;

        // 0, 100 | 2, 80 | 4, 200 | 6, 100
        startIndex = reverse ? points.Count - 1 : 0;
        // 1, 2,  |  3,  |   5,   | 
        endIndex = reverse ? points.Count - 2 : 1;
        //0 --> 1 (1)          1 ---> 0 (-1)
        direction = reverse ? -1 : 1;
        //333 for 4 points (3)
        singlePointDuration = duration / (points.Count - 1);
        transform.localPosition = points[startIndex];
        onTweenComplete = callback;
        startTime = Time.time;
        isTweening = true;
    }
}
