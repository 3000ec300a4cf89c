// Stand-in for the game engine (Unity): AndroidJavaObject and AndroidJavaClass, the calls into the device's Java side.
// There is no Java here: a call that returns an object answers a new object named after the call, and a string read
// from the device's settings (Settings$Secure.getString) answers the stand-in device's value, or null for a setting it
// does not have.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, string> settings = new Dictionary<string, string>
        {
            { "android_id", SystemInfo.deviceUniqueIdentifier }
        };

        readonly string name;

        public AndroidJavaObject(string className, params object[] args) { name = className; }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }

        T Answer<T>(string member, object[] args)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name + "." + member);
            string value = null;
            if (typeof(T) == typeof(string) && member == "getString" && args.LastOrDefault() is string key) settings.TryGetValue(key, out value);
            return (T)(object)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
