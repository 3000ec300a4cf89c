/*
 * Makes the bar draw above other canvases during a gift display without taking clicks, and Reset
 * undoes this, as Awake does at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour
{
	private Canvas myCanvas;
	private GraphicRaycaster rayCaster;

	[SerializeField] 
	private string sortingLayerName = "UI";
	[SerializeField] 
	private int sortingOrder = 103;

	void Awake()
	{
		myCanvas = GetComponent<Canvas>();
		rayCaster = GetComponent<GraphicRaycaster>();
		
		Reset();
	}

	public void ShowGift()
	{
		myCanvas.overrideSorting = true;
		myCanvas.sortingLayerName = sortingLayerName;
		myCanvas.sortingOrder = sortingOrder;
		
		rayCaster.enabled = false;
	}

	public void Reset()
	{
		myCanvas.overrideSorting = false;
		rayCaster.enabled = true;
	}

}
