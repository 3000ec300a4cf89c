// Stand-in for the game engine (Unity): StackTraceUtility, the stack of the calling code as text.
namespace UnityEngine
{
    public static class StackTraceUtility
    {
        /// <summary>The managed stack above the caller, one frame a line.</summary>
        public static string ExtractStackTrace()
        {
            return new System.Diagnostics.StackTrace(1, true).ToString();
        }
    }
}
