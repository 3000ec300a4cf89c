using System.Collections.Generic;

namespace Welrinor
{
    /// <summary>
    /// Random picks drawn from UnityEngine.Random, so a run with the same seed picks the same things.
    /// </summary>
    public static class WelrinorRandom
    {
        /// <summary>
        /// One of the given items, each equally likely; a repeated item is picked that much more often.
        /// No items gives the type's default.
        /// </summary>
        public static T pickRandom<T>(params T[] items)
        {
            return Pick(items);
        }

        public static T pickRandom<T>(List<T> items)
        {
            return Pick(items);
        }

        private static T Pick<T>(IList<T> items)
        {
            if (items == null || items.Count == 0)
            {
                WelrinorLog.Error("pickRandom: nothing to pick from");
                return default(T);
            }
            return items[UnityEngine.Random.Range(0, items.Count)];
        }

        /// <summary>
        /// True with the given chance in percent: 0 or less never, 100 or more always.
        /// </summary>
        public static bool getRandomWeightageBool(float percent)
        {
            return UnityEngine.Random.value * 100f < percent;
        }

        public static bool getRandomBool()
        {
            return UnityEngine.Random.Range(0, 2) == 0;
        }
    }
}
