/*
 * Countdown widget for one timely bonus event. Every frame, Refresh reads the event's next fire
 * time and refresh delay from TimelyEventsManager.BonusEventInfo. Update then measures the time
 * left against UnbiasedTime, filling the image by elapsed fraction and hiding the animated
 * objects. When time runs out, the image fills completely and the objects are activated, or the
 * text reads "Ready" if there are none. The component disables itself when the event is None or
 * the delay is not positive, and destroyed entries are pruned from the object list by a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using Welrinor;
using System.Collections.Generic;

[System.Obsolete("Not using")]
public class BonusFillUI : MonoBehaviour {
	public TimelyEventsManager.BonusEvents bonusEvent;
	public Image image;
	public Text text;
	public Button interactiveButton;
	public List<GameObject> animatedObjToActivate;
	
	public bool CheckForDestroyedObjects = true;

	DateTime fireTime;
	bool bonusReady = false;
	float totalSeconds;

	void OnEnable()
	{
		Refresh();
	}

	void Start()
	{
		if (CheckForDestroyedObjects) {

			StartCoroutine (CheckNullListCoroutine ());
		}
	}

	IEnumerator CheckNullListCoroutine(){
		// Pruning waits until the end of the frame, and destroyed Unity objects compare equal to
		// null, so RemoveAll drops them.
		yield return new WaitForEndOfFrame ();
		if (animatedObjToActivate != null) {
			animatedObjToActivate.RemoveAll (item => item == null);
			if (animatedObjToActivate.Count == 0) {
				// An empty list becomes null, so Update takes the branch without objects and shows
				// the "Ready" text.
				animatedObjToActivate = null;
			}
		}
	}

	public void Refresh()
	{
		if(bonusEvent != TimelyEventsManager.BonusEvents.None)
		{
			if(bonusEvent != TimelyEventsManager.BonusEvents.None)
			{
				// The enum value is cast and used directly as the array index, so its order must
				// match BonusEventInfo.
				fireTime = TimelyEventsManager.BonusEventInfo[(int)bonusEvent].nextTime;
				totalSeconds = TimelyEventsManager.BonusEventInfo[(int)bonusEvent].refreshDelayInSeconds;
			}
			
			if (totalSeconds <= 0) {
				WelrinorLog.Error(gameObject.name + " totalSeconds <= 0.");
				enabled = false;
			}
		}
		else
		{
			WelrinorLog.Error (gameObject.name + " Only one event should be set.");
			enabled = false;
		}
	}

	void Update()
	{
		float timesLeft = 0;

		Refresh();
		
		if(bonusEvent != TimelyEventsManager.BonusEvents.None)
		{
			timesLeft = (float)fireTime.Subtract(UnbiasedTime.Instance.Now()).TotalSeconds;
		}
		
		// Lets not check for Window focus as this causes flickering when loading levels!
		if(timesLeft > 0)
		{
			bonusReady = false;
			
			// Fill is the elapsed fraction: with a 600 s delay and 150 s left, it is 1 - 0.25 =
			// 0.75.
			if(image != null) image.fillAmount = 1-(timesLeft/totalSeconds);
			if(animatedObjToActivate != null) foreach(GameObject anObj in animatedObjToActivate) 
			{
				if (anObj != null)
					anObj.SetActive (false);
				else {
					StartCoroutine(CheckNullListCoroutine());
					bonusReady = true;
				}
			}

			if (text != null)
				text.text = new System.TimeSpan (0, 0, (int)timesLeft).ToWelrinorString ();
		}
		else if(!bonusReady)
		{
			// bonusReady latches so this ready-state work runs once, until time remaining goes
			// positive again.
			bonusReady = true;
			if(image != null) image.fillAmount = 1;

			if(animatedObjToActivate != null)
			{
				if (text != null)
					text.text = string.Empty;
				
				foreach(GameObject anObj in animatedObjToActivate) 
				{
					if(anObj != null)
						anObj.SetActive (true);
					else {
						StartCoroutine (CheckNullListCoroutine ());
						// Clearing the latch makes the ready branch run again next frame, after
						// the coroutine has removed the destroyed entry.
						bonusReady = false;
					}
				}
			}
			else if (text != null)
				text.text = "Ready";
		}
	}
}
