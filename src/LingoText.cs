/*
 * Debug language switcher: it loads a random one of three language codes at start and again on
 * each press of the on-screen button.
 */
using Welrinor;
using UnityEngine;

public class LingoText : MonoBehaviour
{
	private void Start()
	{
		string[] languages= new string[]{ "EN", "ZH", "FR" };
		TextStrings.Instance.Initialize(WelrinorRandom.pickRandom(languages));

	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(20, 20, 180, 80), TextStrings.Instance.LanguageCode))
		{
			Start();
		}
	}
}
