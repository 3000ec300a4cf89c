/*
 * Mirrors this object's active state onto two lists. While it is enabled, every enableObjects
 * entry is active and every disableObjects entry is inactive. Disabling it swaps both. The empty
 * Start and Update take no part.
 */
using Google2u;
using UnityEngine;	

public class ManageGameObjectState : MonoBehaviour {

    [SerializeField]
    private GameObject[] enableObjects;
    [SerializeField]
    private GameObject[] disableObjects;

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        for (int index = 0; index < enableObjects.Length; index++)
        {
            enableObjects[index].SetActive(true);
        }
        for (int index = 0; index < disableObjects.Length; index++)
        {
            disableObjects[index].SetActive(false);
        }
    }

    private void OnDisable()
    {
        for (int index = 0; index < enableObjects.Length; index++)
        {
            enableObjects[index].SetActive(false);
        }
        for (int index = 0; index < disableObjects.Length; index++)
        {
            disableObjects[index].SetActive(true);
        }
    }
}
