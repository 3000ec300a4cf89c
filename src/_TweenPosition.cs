/*
 * Moves this object's local position through a list of points supplied at runtime. The duration is
 * split evenly across segments, and x, y and z are eased by separate curves. Tween activates the
 * object and sets the direction and indices. Update advances segment by segment, calls the
 * callback after the last one, and can then deactivate the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class _TweenPosition : MonoBehaviour
{
    [SerializeField]
    private float duration;
    [SerializeField]
    private AnimationCurve animCurveX;
    [SerializeField]
    private AnimationCurve animCurveY;
    [SerializeField]
    private AnimationCurve animCurveZ;
    [SerializeField]
    private bool isTweening;
    [SerializeField]
    private bool deactiveOnEnd;

    /// <summary>
    /// Not serialized and set only by the list overload of Tween, so that overload must run before
    /// the others, which read points.Count.
    /// </summary>
    private List<Vector3> points;
    private int startIndex;
    private int endIndex;
    private int direction = 1;
    private float startTime;
    private float factorX;
    private float factorY;
    private float factorZ;
    private Vector3 tempPosition;
    private float singlePointDuration;
    private System.Action onTweenComplete;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isTweening)
        {
            // Clamping makes elapsedTime equal singlePointDuration exactly at the segment end,
            // which the check below relies on.
            var elapsedTime = Mathf.Min(Time.time - startTime, singlePointDuration);
            factorX = animCurveX.Evaluate(elapsedTime / singlePointDuration);
            factorY = animCurveY.Evaluate(elapsedTime / singlePointDuration);
            factorZ = animCurveZ.Evaluate(elapsedTime / singlePointDuration);
            // Each axis uses its own factor: if at some moment animCurveX gives 1 and animCurveY
            // gives 0, x is already at the segment's end while y is still at its start.
            tempPosition.x = points[startIndex].x * (1 - factorX) + points[endIndex].x * factorX;
            tempPosition.y = points[startIndex].y * (1 - factorY) + points[endIndex].y * factorY;
            tempPosition.z = points[startIndex].z * (1 - factorZ) + points[endIndex].z * factorZ;
            transform.localPosition = tempPosition;
            if (elapsedTime == singlePointDuration)
            {
                tempPosition.x = points[startIndex].x * (1 - factorX) + points[endIndex].x * factorX;
                tempPosition.y = points[startIndex].y * (1 - factorY) + points[endIndex].y * factorY;
                tempPosition.z = points[startIndex].z * (1 - factorZ) + points[endIndex].z * factorZ;
                transform.localPosition = tempPosition;
                // The next segment is timed from this frame, dropping any overshoot.
                startTime = Time.time;
                startIndex = endIndex;
                endIndex += direction;
                if (endIndex < 0 || endIndex >= points.Count)
                {
                    isTweening = false;
                    if (onTweenComplete != null)
                        onTweenComplete();
                    // Deactivation comes after the callback, so the callback still runs while the
                    // object is active.
                    if (deactiveOnEnd)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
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

    public void Tween(bool reverse = false, System.Action callback = null)
    {
        if (points.Count <= 1)
            return;

        //for 4 points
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
        tempPosition = transform.localPosition;
        // The object is activated here because Update runs only on an active object.
        gameObject.SetActive(true);
        isTweening = true;
    }
}
