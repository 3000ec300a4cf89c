/*
 * Its Start and OnGUI methods are empty, so it performs no work.
 */
using UnityEngine;

public class DebugConsoleManager : MonoBehaviour
{
    void Start()
    {

    }

    void OnGUI()
    {

    }
}
