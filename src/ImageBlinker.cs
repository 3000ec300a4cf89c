/*
 * Cycles an image through a list of sprites, one sprite per WelrinorUpdate tick. The component is
 * registered with WelrinorUpdateManager using blinkTime only while it is enabled.
 */
using Welrinor;
using UnityEngine;

public class ImageBlinker : WelrinorImage, IUpdate
{
    public Sprite[] images;

    public float blinkTime = BLINK_TIME;

    private const float BLINK_TIME = 0.5f;

    private int count;

    private int? updateId;

    protected void OnEnable()
    {
        // The count restarts at 0 and is incremented before use, so with three sprites the order
        // shown is 1, 2, 0, 1.
        count = 0;
        UpdateBlinkTime(blinkTime);
    }

    public void UpdateBlinkTime(float time)
    {
        blinkTime = time;
        updateId = WelrinorUpdateManager.DeRegister(updateId);
        updateId = WelrinorUpdateManager.Register(this, blinkTime, true);
    }

    protected void OnDisable()
    {
        updateId = WelrinorUpdateManager.DeRegister(updateId);
    }

    private int IncrementCount()
    {
        count = (count + 1) % images.Length;
        return count;
    }

    void IUpdate.WelrinorUpdate()
    {
        // The empty check also keeps IncrementCount from taking a modulo by zero.
        if (images != null && images.Length > 0)
        {
            Set(images[IncrementCount()]);
        }
    }

    public void CopyFrom(ImageBlinker blinker)
    {
        images = blinker.images;
        UpdateBlinkTime(blinker.blinkTime);
    }
}
