/*
 * Gem-priced purchase dialog. Show fills the texts and animates in. Purchased subtracts the cost
 * via CoinManager and reports true through Result, or opens the diamond shop. Closed reports false
 * and removes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using System;

[Obsolete("to deprecate")]
public class BuyDialogUsingGems : MonoBehaviour
{
	public Text banner;

	public Text heading;

	public Text description;

	public Text cost;

	private int costValue;

	private GEAnim myAnim;

	/// <summary>
	/// Starts as an empty delegate so it can be invoked with no subscribers.
	/// </summary>
	public Action<bool> Result = delegate (bool a)
	{
	};

	private void Awake()
	{
		myAnim = GetComponent<GEAnim>();
	}

	public void Show(string banner, string heading, string description, int cost)
	{
		this.banner.text = banner;
		this.heading.text = heading;
		this.description.text = description;
		costValue = cost;
		this.cost.text = WelrinorStringLib.getNumberString(cost);
		myAnim.MoveIn();
	}

	private void OnDestroy()
	{
		LeanTween.cancel(gameObject);
	}

	public void Closed()
	{
		Result(false);
		myAnim.MoveOut();
		// Destruction waits for the move-out time; OnDestroy cancels any tweens left on the
		// object.
		LeanTween.delayedCall(gameObject, myAnim.m_MoveOut.Time, delegate
		{
			Destroy(gameObject);
		});
		gameObject.SetActive(false);
	}

	public void Purchased()
	{
		if (CoinManager.Instance.Subtract(costValue))
		{
			Result(true);
		}
		else
		{
			PopupCanvas.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP);
		}
	}
}
