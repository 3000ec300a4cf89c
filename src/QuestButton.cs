/*
 * Map button that opens the quest panel. The button is shown only in test builds or once level 15
 * is unlocked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class QuestButton : CancelAutoPlayButton
{
    private string resourceName = "WelrinorQuestUI";
    private WelrinorQuestUI questUI;
    public Transform parent;

    private void OnEnable()
    {
        base.OnEnable();
        if (!AppConfig.TEST && (UnlockManager.Instance.MaxLevelUnlocked < 15))
        {
            gameObject.SetActive(false);
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "MapButtonClicked", "MapQuest", -1, null, null, null, false);
        WelrinorFirebaseAnalytics.SendButtonHit("Quest", "MapButton");
        // The panel is loaded from Resources on the first click and reused afterwards. It is
        // created inactive and parented before being activated.
        if (this.questUI == null)
        {
            GameObject go = Instantiate(Resources.Load(this.resourceName)) as GameObject;
            go.name = this.resourceName;
            go.transform.SetParent(this.parent, false);
            go.SetActive(false);
            this.questUI = go.GetComponent<WelrinorQuestUI>();
        }
        this.questUI.gameObject.SetActive(true);
    }
}
