/*
 * Once, at Start, sets scene pieces by SeasonalPackManager's Christmas flag. The enableComponent
 * and enableObject entries turn on during Christmas and off otherwise, and the disable lists get
 * the opposite state. The flag is not checked again afterwards.
 */
using UnityEngine;
using Welrinor;


public class ChristmasTime : MonoBehaviour
{
    [SerializeField] MonoBehaviour[] enableComponent;
    [SerializeField] MonoBehaviour[] disableComponent;
    [SerializeField] GameObject[] enableObject;
    [SerializeField] GameObject[] disableObject;

    void Start()
    {
        var state = SeasonalPackManager.Instance.IsChristmas;
        Set_ObjectState(state);
    }


    void Set_ObjectState(bool state)
    {
        for (int i = 0; i < enableComponent.Length; i++)
            enableComponent[i].enabled = state;
        for (int i = 0; i < disableComponent.Length; i++)
            disableComponent[i].enabled = !state;
        for (int i = 0; i < enableObject.Length; i++)
            enableObject[i].SetActive(state);
        for (int i = 0; i < disableObject.Length; i++)
            disableObject[i].SetActive(!state);
    }
}
