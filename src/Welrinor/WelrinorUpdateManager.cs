using System.Collections.Generic;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Calls each registered IUpdate once per its interval, instead of every frame.
    /// </summary>
    public class WelrinorUpdateManager : WelrinorSingleton<WelrinorUpdateManager>
    {
        private class Entry
        {
            public IUpdate updater;
            public float interval;
            public bool realTime;
            public float due;
        }

        private static int nextId;
        private readonly Dictionary<int, Entry> entries = new Dictionary<int, Entry>();

        /// <summary>
        /// The first call comes on the next frame. realTime keeps it running while game time is stopped.
        /// </summary>
        public static int? Register(IUpdate updater, float interval, bool realTime)
        {
            int id = ++nextId;
            Instance.entries[id] = new Entry { updater = updater, interval = interval, realTime = realTime, due = Now(realTime) };
            return id;
        }

        /// <summary>
        /// Always gives back null, for the caller to store in place of its id.
        /// </summary>
        public static int? DeRegister(int? id)
        {
            if (id != null && HasInstance)
            {
                Instance.entries.Remove(id.Value);
            }
            return null;
        }

        private static float Now(bool realTime)
        {
            return realTime ? Time.unscaledTime : Time.time;
        }

        private void Update()
        {
            foreach (KeyValuePair<int, Entry> pair in new List<KeyValuePair<int, Entry>>(entries))
            {
                Entry e = pair.Value;
                if (!entries.ContainsKey(pair.Key) || Now(e.realTime) < e.due)
                {
                    continue;
                }
                e.due = Now(e.realTime) + e.interval;
                e.updater.WelrinorUpdate();
            }
        }
    }
}
