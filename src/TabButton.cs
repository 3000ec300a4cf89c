/*
 * Tab inside ThemeUI: a click reports its TabType to the manager, and TabValueChanged restyles it
 * as selected or unselected.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

public class TabButton : WelrinorButtonBase
{
	#region Inspectors.
	public ThemeUI.TabType	me;
	public ThemeUI			manager;

	public Sprite selected;
	public Sprite unselected;
	#endregion Inspectors
	
	#region Members.
	Image img;
	#endregion Members
	
  
  #region This region is to satisfy WelrinorButtonBase
  void Awake()
	{
    base.Awake();
		img = GetComponent<Image>();
	}
	#endregion This region is to satisfy WelrinorButtonBase
	
	protected override void OnClick()
	{
    base.OnClick();
		manager.TabClicked(me);
	}

	public void TabValueChanged(ThemeUI.TabType selectedType)
	{
		if(img == null)
		{
			// Handles a call that arrives before this object's own Awake has cached the Image.
			Awake();
		}
		if (selectedType == me)
		{
      // Moved to last sibling so it draws on top, letting the larger 200x150 selected tab overlap
      // its 175x130 neighbours.
      transform.SetAsLastSibling();
			img.sprite = selected;
			GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 150f);
		}
		else
		{
			img.sprite = unselected;
			GetComponent<RectTransform>().sizeDelta = new Vector2(175f, 130f);
		}
	}
}
