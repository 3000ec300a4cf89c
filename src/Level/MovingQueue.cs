/*
 * Makes an object hop in place. Jump and DoubleJump both start the Hops coroutine, which owns the
 * jumping flag, so a call made during a hop is ignored instead of stacking a second one.
 */
using System.Collections;
using UnityEngine;

namespace Welrinor.Level
{
    /// <summary>
    /// Makes its object hop: up by a height and back down over a time, one hop after another.
    /// </summary>
    public class MovingQueue : MonoBehaviour
    {
        private bool jumping;

        public void Jump(float height, float time)
        {
            if (!jumping)
            {
                StartCoroutine(Hops(new[] { height }, time, 0f));
            }
        }

        public void DoubleJump(float height, float time, float gap)
        {
            if (!jumping)
            {
                StartCoroutine(Hops(new[] { height, height / 2f }, time, gap));
            }
        }

        private IEnumerator Hops(float[] heights, float time, float gap)
        {
            jumping = true;
            // Each hop rises from and returns to this position, so the object ends where it began.
            Vector3 ground = transform.localPosition;
            foreach (float height in heights)
            {
                float start = Time.time;
                while (Time.time - start < time)
                {
                    float t = (Time.time - start) / time;
                    // 4t(1−t) is 0 at both ends and 1 at t = 0.5, so a hop of height 2 peaks 2
                    // units up halfway through.
                    transform.localPosition = ground + Vector3.up * height * 4f * t * (1f - t);
                    yield return null;
                }
                transform.localPosition = ground;
                // The gap follows every hop, including the last, so jumping stays set through that
                // extra wait.
                yield return new WaitForSeconds(gap);
            }
            jumping = false;
        }
    }

    /// <summary>
    /// The names of the actors' animations.
    /// </summary>
    public static class AnimName
    {
        public static class AttackingBirdAnimationName
        {
            public const string Flying = "Flying";
            public const string Attack = "Attack";
        }
    }
}
