/*
 * Tracks when the next free play gift becomes available, as a Time.time deadline in nextHit. Each
 * interval comes from AppConfig's gift times, indexed by how many gifts this session has
 * scheduled. Save stores the remaining seconds and the matching wall-clock date. Initialize uses
 * them to restore either a ready gift or a position in the schedule.
 */
using UnityEngine;
using Welrinor;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayGiftManager : WelrinorSingleton<PlayGiftManager> {

    public float nextHit;
    int sessionHitIndex = 0;
    const string PP_KEY = "PlayGiftManager.NextLocalGift";
    const string PP_KEY_SECOND = "PlayGiftManager.RemainingSeconds";

    public void Initialize()
    {
        sessionHitIndex = 0;
        if (ObscuredPrefs.HasKey(PP_KEY_SECOND))
        {
            int remainingSeconds = ObscuredPrefs.GetInt(PP_KEY_SECOND);
            // A negative saved count means the gift was already due, so it is made available now.
            if (remainingSeconds < 0)
            {
                MarkReady();
            }
            else
            {
                SetSessionHit();
            }
        }
        else
        {
            SetSessionHit();
        }
    }

    public float GetRemainingSeconds()
    {
        return nextHit - Time.time;
    }

    public string GetRemainingTimeString(string readyText = null)
    {
        int sec = (int)GetRemainingSeconds();
        if (sec <= 0 && readyText != null)
        {
            return readyText;
        }
        return new TimeSpan(0, 0, sec).ToWelrinorString();
    }

    /// <summary>
    /// Each call starts the next interval and advances the index, so successive gifts use
    /// successive configured times.
    /// </summary>
    public void Reset()
    {
        nextHit = Time.time + AppConfig.GetLocalGiftTime(sessionHitIndex++);
    }

    public bool IsAvailable()
    {
        return Time.time > nextHit;
    }

    public void MarkReady()
    {
        if (!IsAvailable())
        {
            nextHit = Time.time;
        }
    }

    void SetSessionHit()
    {
        if (WelrinorObscuredPrefs.HasKey(PP_KEY))
        {
            // Seconds until the saved date. When positive, the loop stops at the first index whose
            // time exceeds them, and the index moves one past it. Example: 200 seconds left, with
            // times of 60 and 600 for indexes 0 and 1. The loop stops at 1, Reset uses index 2 and
            // leaves the index at 3.
            int secondsLeft = (int)(WelrinorObscuredPrefs.GetDate(PP_KEY).Subtract(DateTime.Now).TotalSeconds);
            if (secondsLeft > 0)
            {
                for (sessionHitIndex = 0; sessionHitIndex < AppConfig.LocalGiftTime.Length; sessionHitIndex++)
                {
                    if (secondsLeft < AppConfig.GetLocalGiftTime(sessionHitIndex))
                    {
                        break;
                    }
                }
                sessionHitIndex++;
            }
        }
        Reset();
    }

    protected override void Save()
    {
        base.Save();
        ObscuredPrefs.SetInt(PP_KEY_SECOND, (int)GetRemainingSeconds());
        WelrinorObscuredPrefs.SetDate(PP_KEY, DateTime.Now.AddSeconds(GetRemainingSeconds()));
    }
}
