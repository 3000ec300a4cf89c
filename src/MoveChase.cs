using System;
using System.Collections;
using UnityEngine;

public class MoveChase : MonoBehaviour {
    public void Chase(Transform dest, float totalTime, Action onComplete = null) {
        StartCoroutine(ChaseCor(dest, totalTime, onComplete));
    }

    private IEnumerator ChaseCor(Transform dest, float totalTime, Action onComplete = null) {
        // Unscaled time keeps the chase moving while timeScale is 0.
        float startTime = Time.unscaledTime;
        float lerpFactor = 0f;
        while (lerpFactor < 1f) {
            float prevTime = Time.unscaledTime;
            Vector2 prevPos = transform.position;
            yield return null;
            // This frame's share of the remaining time. For example, with 1s left and a 0.1s frame
            // it is 0.1. Once a frame reaches or passes the deadline the factor is 1 and the object
            // lands on the target.
            float remaining = (totalTime + startTime) - Time.unscaledTime;
            lerpFactor = remaining > 0f ? (Time.unscaledTime - prevTime) / remaining : 1f;
            transform.position = Vector2.Lerp(prevPos, dest.position, lerpFactor);
        }
        if (onComplete != null) {
            onComplete();
        }
    }
}
