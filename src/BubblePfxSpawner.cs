/*
 * Spawns burst particle effects for popped bubbles and bombs. Bubble bursts come from a pool that
 * starts with ten instances and grows when all are active. Bomb bursts are always new instances
 * returned to the caller. A pooled burst is reused only after something sets it inactive again,
 * which nothing in this class does.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public class BubblePfxSpawner : WelrinorSingletonScene<BubblePfxSpawner>
{
	[SerializeField]
	private GameObject bubbleBurstParticle;
	[SerializeField]
	private GameObject bombBurstParticle;
	[SerializeField]
	private Color[] bubbleBurstColors;
	[SerializeField]
	private Gradient[] bubbleBurstGradient;
	private List<GameObject> bubbleBurstParticleList = new List<GameObject>();

	void Start()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject bubble = Instantiate(bubbleBurstParticle);
			bubble.transform.SetParent(transform, true);
			bubbleBurstParticleList.Add(bubble);
		}
	}

	public GameObject SpawnBombParticleEffect(Vector3 spawnPosition)
	{
		GameObject bomb = Instantiate(bombBurstParticle, spawnPosition, Quaternion.identity);
		bomb.transform.SetParent(transform, true);
		bomb.transform.position = spawnPosition;
		bomb.SetActive(true);
		return bomb;
	}

	/// <summary>
	/// index selects both the start color and the lifetime gradient, so it must be valid in both
	/// arrays.
	/// </summary>
	public void SpawnColoredParticleEffect(int index, Vector3 spawnPosition)
	{
		GameObject bubbleBurst = GetBubbleBurstParticle(spawnPosition);
		var bubbleBurstPfx = bubbleBurst.GetComponent<ParticleSystem>();
		bubbleBurstPfx.startColor = bubbleBurstColors[index];
		var col = bubbleBurstPfx.colorOverLifetime;
		col.color = bubbleBurstGradient[index];
		bubbleBurstPfx.Play();
	}

	private GameObject GetBubbleBurstParticle(Vector3 spawnPosition)
	{
		foreach (GameObject bubble in bubbleBurstParticleList)
		{
			if (!bubble.activeSelf)
			{
				bubble.transform.position = spawnPosition;
				bubble.SetActive(true);
				return bubble;
			}
		}

		// Every pooled burst is active, so the pool grows by one and keeps the new instance.
		GameObject newBubble = Instantiate(bubbleBurstParticle, spawnPosition, Quaternion.identity);
		newBubble.transform.SetParent(transform, true);
		newBubble.transform.position = spawnPosition;
		bubbleBurstParticleList.Add(newBubble);
		newBubble.SetActive(true);
		return newBubble;
	}
}
