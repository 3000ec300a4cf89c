/*
 * Shows a row of star images for a level. Awake resets three star slots to the empty star sprite,
 * and SetStars turns on a filled child image in each of the first `star` slots. GetSprite maps a
 * star count to one of the level's zero-to-three star sprites.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Welrinor;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LevelStars : MonoBehaviour
{
    [SerializeField]
    private Image [] stars;

    private void Awake()
    {
        // Awake indexes slots 0 to 2 directly, so stars must hold at least three entries.
        stars[0].sprite = SpriteLoader.Instance.emptyStar;
        stars[1].sprite = SpriteLoader.Instance.emptyStar;
        stars[2].sprite = SpriteLoader.Instance.emptyStar;
    }

    public void SetStars(int star, int level)
    {
        // star must not exceed stars.Length, and each slot needs an Image on its first child. The
        // slot's own empty sprite stays underneath.
        for (int i = 0; i < star; i++)
        {
            Image img = stars[i].transform.GetChild(0).GetComponent<Image>();
            img.sprite = SpriteLoader.Instance.fillStar;
            img.gameObject.SetActive(true);
        }
    }

    private Sprite GetSprite(int star, int level)
    {
        if (star < 0 || star > 3)
        {
            WelrinorLog.Error("Invalid number of stars: " + star, null);
            // An out-of-range count is logged and then clamped, so -1 becomes 0 and 5 becomes 3.
            star = Mathf.Clamp(star, 0, 3);
        }
        if (star == 1)
        {
            return SpriteLoader.Instance.GetLevel(level).oneStar;
        }
        else if (star == 2)
        {
            return SpriteLoader.Instance.GetLevel(level).twoStar;
        }
        else if (star == 3)
        {
            return SpriteLoader.Instance.GetLevel(level).threeStar;
        }
        return SpriteLoader.Instance.GetLevel(level).zeroStar;
    }
}
