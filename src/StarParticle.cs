/*
 * Falling UI star that respawns near the top with a random size, mass and sideways push once it
 * falls below -800 on the anchored y axis.
 */
using UnityEngine;

public class StarParticle : MonoBehaviour
{

    RectTransform rtransform;

    // Use this for initialization
    void Start()
    {
        rtransform = GetComponent<RectTransform>();
        ResetPosition();
    }

    // Update is called once per frame
    void Update()
    {
        if (rtransform.anchoredPosition.y < -800)
        {
            ResetPosition();
        }
    }

    void ResetPosition()
    {
        // The same random value sets size and inverse mass: m 0.8 gives size 40 and mass 0.1, so
        // larger stars are lighter and drift further from the same push.
        float mass = Random.Range(0.0f, 1.0f);

        rtransform.GetComponent<Rigidbody2D>().mass = (1.0f - mass) * 0.5f;

        rtransform.anchoredPosition =
            new Vector2(0, Random.Range(200, 300));
        rtransform.GetComponent<Rigidbody2D>().AddForce(
            new Vector2(Random.Range(-80, 80), 0.0f));

        int size = (int)(mass * 50.0f);
        rtransform.sizeDelta = new Vector2(size, size);
    }
}
