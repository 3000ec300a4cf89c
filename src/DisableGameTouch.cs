/*
 * While enabled, sets GameplayController's IsGameTouchActive to false every frame so no other
 * writer can turn it back on, and sets it to true when disabled.
 */
using Welrinor;
using UnityEngine;

public class DisableGameTouch : MonoBehaviour
{
    GameplayController gamePlayController
    {
        get
        {
            return GameplayController.Instance;
        }
    }

    void Update()
    {
        gamePlayController.IsGameTouchActive = false;
    }

    void OnDisable()
    {
        gamePlayController.IsGameTouchActive = true;
    }
}
