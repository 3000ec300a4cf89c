/*
 * Every LateUpdate, swaps the sprite of the attached Image and SpriteRenderer for a themed one
 * when the lookup returns one. GetBabyBirdThemeSprite returns null, so neither sprite is ever
 * replaced.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Obsolete("Not using BubbleThemeItem.GetBabyBirdThemeSprite returns null")]
public class BubbleThemeItem : MonoBehaviour
{
	private Image img;

	private SpriteRenderer sr;

	private void Awake()
	{
		img = GetComponent<Image>();
		sr = GetComponent<SpriteRenderer>();
	}

	private void LateUpdate()
	{
		if (img != null && img.sprite != null)
		{
			Sprite sprite = GetSprite(img.sprite);
			if (sprite != null)
			{
				img.sprite = sprite;
			}
		}
		if (sr != null && sr.sprite != null)
		{
			Sprite sprite = GetSprite(sr.sprite);
			if (sprite != null)
			{
				sr.sprite = sprite;
			}
		}
	}

	private Sprite GetSprite(Sprite currentSprite)
	{
		return GetBabyBirdThemeSprite(currentSprite);
	}

	public Sprite GetBabyBirdThemeSprite(Sprite currentSprite)
	{
		return null;
	}
}
