/*
 * Applies a region's visual theme when the object is enabled. OnEnable resolves the current
 * level's region and falls back to region 0 on a bad index. Test builds pick a random region
 * instead. Activate then puts that region's background sprite on all three top backgrounds, starts
 * its music clip and tints every wall by the region's wall colour. Region data is read from
 * SpriteLoader's shared views array on each access.
 */
using UnityEngine;
using System;
using Welrinor;

public class LevelThemeManager : MonoBehaviour
{
    private const string DEFAULT_BG = "upper-beach";
    private const string DEFAULT_PIPE = "upper-beach-pipe";
    private const string DEFAULT_CLIP = "Farm12";

    public SpriteRenderer[] topBgs;
    public SpriteRenderer [] walls;
    /// <summary>
    /// Gray has alpha 0.6, so walls with no colour set are drawn translucent, while black is
    /// opaque.
    /// </summary>
    Color gray = new Color(0.1f, 0.1f, 0.1f, 0.6f);
    Color black = new Color(0.1f, 0.1f, 0.1f, 1f);
    Color white = Color.white;
    Color blue = Color.blue;

    public SpriteLoader.GameView[] views
    {
        get
        {
            return SpriteLoader.Instance.views;
        }
    }

    void OnEnable()
    {
        int regionId = UnlockManager.Instance.GetMyRegion(GlobalData.GetCurrentLevel());
        // Valid region ids run from 0 to views.Length - 1. Anything else is logged and replaced by
        // 0.
        if (regionId < 0 || regionId >= views.Length)
        {
            WelrinorLog.Error("Invalid Index: " + regionId + " for level : " + GlobalData.GetCurrentLevel(), null);
            regionId = 0;
        }
        // In test builds this replaces even a valid region, so each enable shows a random theme.
        if (AppConfig.TEST) regionId = UnityEngine.Random.Range(0, views.Length);
        Activate(regionId);
    }

    public void Activate(int index)
    {
        if (index < 0 || index >= views.Length)
        {
            WelrinorLog.Error("Invalid index to activate: " + index, null);
            // On a bad index only the three backgrounds get the default sprite. Music and wall
            // colours are left as they were.
            topBgs[0].sprite = ResourceLoader.Instance.GetSprite(DEFAULT_BG);
            topBgs[1].sprite = ResourceLoader.Instance.GetSprite(DEFAULT_BG);
            topBgs[2].sprite = ResourceLoader.Instance.GetSprite(DEFAULT_BG);
            return;
        }
        SpriteLoader.GameView v = views[index];
        if (string.IsNullOrEmpty(v.topBgName))
        {
            WelrinorLog.Error("Top bg name is empty: " + index, null);
            // Empty names are logged and swapped for the default background or clip before any
            // sprite or audio lookup.
            v.topBgName = DEFAULT_BG;
        }
        if (string.IsNullOrEmpty(v.bgClipName))
        {
            WelrinorLog.Error("Top bg clip name is empty: " + index, null);
            v.bgClipName = DEFAULT_CLIP;
        }
        topBgs[0].sprite = ResourceLoader.Instance.GetSprite(v.topBgName);
        topBgs[1].sprite = ResourceLoader.Instance.GetSprite(v.topBgName);
        topBgs[2].sprite = ResourceLoader.Instance.GetSprite(v.topBgName);
        BgMusicManager.Instance.PlayGameClip(ResourceLoader.Instance.GetAudio(v.bgClipName));

        // A wall colour that matches none of the four cases leaves each wall's existing colour in
        // place.
        foreach (var w in walls) {
            if (v.wallColor == WallColor.NONE) {
                w.color = gray;
            } else if (v.wallColor == WallColor.WHITE) {
                w.color = white;
            } else if (v.wallColor == WallColor.BLACK) {
                w.color = black;
            } else if (v.wallColor == WallColor.BLUE) {
                w.color = blue;
            }
        }
    }

    public void Set(Sprite top, Sprite bottom, Sprite pipe)
    {
        // Only the top sprite is assigned, to all three top backgrounds.
        topBgs[0].sprite = top;
        topBgs[1].sprite = top;
        topBgs[2].sprite = top;
    }
}
