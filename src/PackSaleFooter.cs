/*
 * Shows a special-deal countdown that closes the footer and fires onDurationComplete when time
 * runs out. startTime, duration and durationComplete are static, so the timer outlives this object
 * being disabled and is shared by all instances. StartCounter either resumes it or starts a fresh
 * random length.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.Events;

public class PackSaleFooter : WelrinorUpdater
{
    [SerializeField]
    private WelrinorText saleText;
    [SerializeField]
    private TweenMe tweenMe;
    [SerializeField]
    private UnityEngine.Events.UnityEvent onDurationComplete;

    private static float startTime;
    private static float duration;

    private float RandomDuration
    {
        get
        {
            // Random.Range with ints excludes the maximum, so this yields 3 to 9 minutes, which is
            // 180 to 540 seconds.
            return Random.Range(MIN_MINS, MAX_MINS) * 60;
        }
    }

    private const int MIN_MINS = 3;
    private const int MAX_MINS = 10;
    private static bool durationComplete = true;
    private bool isRunning;
    private float currentTime = 0;


    void Start()
    {
        StartCounter();
    }

    private void OnDisable()
    {
        base.OnDisable();

        isRunning = false;
    }

    protected override void WelrinorUpdate()
    {
        base.WelrinorUpdate();

        if (isRunning)
        {
            currentTime = Mathf.Min(Time.unscaledTime - startTime, duration);
            // Remaining time is truncated to whole seconds: with 125.7 left, this shows 02 : 05.
            saleText.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_SPECIAL_DEAL) + " " + string.Format("{0:00} : {1:00}", ((int)(duration - currentTime) / 60), ((int)(duration - currentTime) % 60)).FixRTL());

            // The exact comparison holds because Mathf.Min returns duration itself once elapsed
            // time reaches it.
            if (currentTime == duration)
            {
                tweenMe.Close();

                onDurationComplete.Invoke();

                durationComplete = true;
                isRunning = false;
            }
        }
    }

    /// <summary>
    /// Should be called afer showing from another screen.
    /// </summary>
    public void StartCounter()
    {
        // Before any run both statics are 0, so this reads as complete and a new random duration
        // starts.
        durationComplete = Mathf.Min(Time.unscaledTime - startTime, duration) == duration;
        startTime = !durationComplete ? startTime : Time.unscaledTime;
        StartCounter(!durationComplete ? duration : RandomDuration);
    }

    private void StartCounter(float d)
    {
        gameObject.SetActive(true);
        duration = d;
        currentTime = 0;
        isRunning = true;
        durationComplete = false;
        tweenMe.Show();
    }
}
