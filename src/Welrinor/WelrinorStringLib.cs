using System.Globalization;
using System.Text;
using UnityEngine;

namespace Welrinor
{
    public static class WelrinorStringLib
    {
        /// <summary>
        /// The number as text; with withSeparator the thousands are grouped with commas, e.g. 12,345.
        /// </summary>
        public static string getNumberString(long number, bool withSeparator = false)
        {
            return number.ToString(withSeparator ? "#,0" : "0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The object's place in the hierarchy, e.g. "Canvas/Panel/Title". Without the root the path is
        /// the one that root.Find takes, e.g. "Panel/Title".
        /// </summary>
        public static string GetPath(Transform transform, bool includeRoot)
        {
            if (transform == null)
            {
                return "null";
            }
            StringBuilder path = new StringBuilder(transform.name);
            for (Transform t = transform.parent; t != null && (includeRoot || t.parent != null); t = t.parent)
            {
                path.Insert(0, t.name + "/");
            }
            return path.ToString();
        }
    }
}
