using System.Collections.Generic;

namespace Welrinor
{
    /// <summary>
    /// Values kept only while the app runs, by key; a new start begins empty.
    /// </summary>
    public class InMemoryMap : WelrinorSingleton<InMemoryMap>
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The value set under key, or defaultValue when none is set or it is not a T.
        /// </summary>
        public T Get<T>(string key, T defaultValue = default(T))
        {
            object value;
            if (key != null && values.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        public void Set<T>(string key, T value)
        {
            values[key] = value;
        }
    }
}
