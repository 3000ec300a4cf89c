/*
 * Counts down a given number of seconds measured on Time.time, so it pauses while timeScale is 0.
 * It shows whole seconds as text and the fractional part as the image fill, and on timeout it
 * deactivates itself and calls the callback. Stop halts it without calling the callback.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CountdownTimer : MonoBehaviour
{
    public Image fillImage;
    public TextMeshProUGUI timeText;

    float totalTime;
    System.Action onComplete;
    bool isCountdownActive = false;
    float timeStart;

    public void Stop()
    {
        isCountdownActive = false;
    }

    public void StartTimer(float totalTime, System.Action onComplete = null)
    {
        this.totalTime = totalTime;
        this.onComplete = onComplete;
        gameObject.SetActive(true);
        isCountdownActive = true;
        timeStart = Time.time;
    }

    void Update()
    {
        if (isCountdownActive)
        {
            // For example, with a total of 9 and 2.3 s elapsed, time is 6.7, the text shows 6 and
            // the fill is about 0.7.
            float time = totalTime - (Time.time - timeStart);
            int intTime = (int)time;
            float floatTime = time - intTime;
            // On an exact whole second the fill shows full rather than empty.
            if (floatTime == 0 && intTime > 0)
            {
                floatTime = 1;
            }
            timeText.text = WelrinorStringLib.getNumberString(intTime);
            fillImage.fillAmount = floatTime;
            if (time <= 0)
            {
                Timeout();
            }
        }
    }

    void Timeout()
    {
        isCountdownActive = false;
        gameObject.SetActive(false);
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
