/*
 * Static StartCo and StopCo run coroutines on the singleton instance, returning null or false when
 * no instance exists; AppIsQuiting stops every coroutine running on it.
 */
using Welrinor;
using UnityEngine;

[System.Obsolete("Not using as of now")]
public class WelrinorCoroutineManager : WelrinorSingleton<WelrinorCoroutineManager>
{
    public void Initialize() { }

    protected override void AppIsQuiting()
    {
        base.AppIsQuiting();
        StopAllCoroutines();
    }

    public static Coroutine StartCo(System.Collections.IEnumerator co)
    {
        if (HasInstance)
        {
            return Instance._StartCo(co);
        }
        return null;
    }

    public static bool StopCo(Coroutine co)
    {
        if (HasInstance)
        {
            return Instance._StopCo(co);
        }
        return false;
    }

    private Coroutine _StartCo(System.Collections.IEnumerator co)
    {
        return StartCoroutine(co);
    }

    /// <summary>
    /// Reports true for any non-null handle, including one whose coroutine has already ended.
    /// </summary>
    private bool _StopCo(Coroutine co)
    {
        if (co != null)
        {
            StopCoroutine(co);
            return true;
        }
        return false;
    }
}
