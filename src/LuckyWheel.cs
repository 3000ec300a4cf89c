using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spin wheel: once set up, a tap spins it over its time to the section it was given, then reports it.
/// </summary>
[RequireComponent(typeof(Button))]
public class LuckyWheel : MonoBehaviour
{
    public const int SECTIONS = 8;
    private const int TURNS = 3;

    public float spinTime = 3f;

    private int targetSection;
    private bool ready;
    private Action onTapDown;
    private Action onStarted;
    private Action<int> onFinished;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Spin);
    }

    public void Initialize(int section, Action onTapDown, Action onStarted, Action<int> onFinished)
    {
        targetSection = section;
        this.onTapDown = onTapDown;
        this.onStarted = onStarted;
        this.onFinished = onFinished;
        ready = true;
    }

    private void Spin()
    {
        if (!ready)
        {
            return;
        }
        ready = false;
        onTapDown();
        onStarted();
        StartCoroutine(Turn());
    }

    /// <summary>
    /// Section i sits i eighths of a turn back from the top, so the wheel turns forward to bring it there.
    /// </summary>
    private IEnumerator Turn()
    {
        float from = transform.localEulerAngles.z % 360f;
        float to = TURNS * 360f + targetSection * 360f / SECTIONS;
        float start = Time.time;
        while (Time.time - start < spinTime)
        {
            float t = (Time.time - start) / spinTime;
            transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(from, to, 1f - (1f - t) * (1f - t)));
            yield return null;
        }
        transform.localEulerAngles = new Vector3(0, 0, to % 360f);
        onFinished(targetSection);
    }
}
