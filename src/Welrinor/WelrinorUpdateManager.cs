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
        /// The entries as each frame began, so callbacks may register and deregister meanwhile.
        /// </summary>
        private readonly List<KeyValuePair<int, Entry>> snapshot = new List<KeyValuePair<int, Entry>>();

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
            snapshot.Clear();
            snapshot.AddRange(entries);
            foreach (KeyValuePair<int, Entry> pair in snapshot)
            {
                Entry e = pair.Value;
                float now = Now(e.realTime);
                if (!entries.ContainsKey(pair.Key) || now < e.due)
                {
                    continue;
                }
                e.due = now + e.interval;
                e.updater.WelrinorUpdate();
            }
        }
    }
}
