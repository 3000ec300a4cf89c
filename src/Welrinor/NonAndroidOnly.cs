/*
 * Destroys its own game object as soon as the component wakes.
 */
namespace Welrinor
{
    using System;
    using UnityEngine;

    public class NonAndroidOnly : MonoBehaviour
    {
        private void Awake()
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }
    }
}
