/*
 * Keeps the GameObject it sits on alive across scene loads.
 */
using UnityEngine;

public class DoNotDestroy : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
