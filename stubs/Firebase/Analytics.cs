// Stand-in for Firebase Analytics: nothing goes over the network; each event, user property and screen is printed to
// the log.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string name;
        readonly object value;

        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { name = parameterName; value = parameterValue; }

        public override string ToString() { return name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture); }
    }

    public static class FirebaseAnalytics
    {
        public const string ParameterSignUpMethod = "sign_up_method";

        /// <summary>
        /// Prints any name, while Firebase Analytics drops events named other than by up to 40
        /// letters, digits and underscores, starting with a letter.
        /// </summary>
        public static void LogEvent(string name)
        {
            Debug.Log("[Firebase] event " + name);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[Firebase] event " + name + " (" + string.Join(", ", parameters.Select(p => p.ToString())) + ")");
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("[Firebase] user property " + name + "=" + property);
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Debug.Log("[Firebase] screen " + screenName + " (" + screenClass + ")");
        }
    }
}
