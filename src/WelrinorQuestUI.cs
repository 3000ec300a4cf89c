/*
 * Shows the active quest: one row per task, a reward icon with its quantity, a claim button and a
 * footer with a countdown. On enable every row is hidden, then rows are filled in task order.
 * CheckQuest then sets the button, the back light and the labels from the quest state. Each update
 * tick rewrites the footer with the remaining time.
 */
using UnityEngine;
using UnityEngine.UI;



using System;

using Google2u;
using Welrinor;

public class WelrinorQuestUI : WelrinorUpdater{
    public WelrinorQuestTaskUI[] taskList;
    public Image rewardIcon;
    public WelrinorText collectWinText;
    public WelrinorText rewardQuantity;
    public Button rewardButton;
    public WelrinorText footerText;
    string preFixFooter = string.Empty;
    public Transform rewardSpawnPoint;
    [SerializeField]
    GameObject backLight;
    [SerializeField]
    WelrinorText collectedWinText;

    WelrinorQuest quest{
        get{
            return  WelrinorQuestManager.Instance.ActiveQuest;
        }
    }
    void EnsureTaskItems(int size){
        if (taskList.Length < size)
            WelrinorLog.Error("Quest have more than planned ["+taskList.Length+"] items :"+size);
    }
    void DeActiveAll(){
        foreach(var item in taskList)
            item.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        base.OnEnable();
        DeActiveAll();
        if (quest != null){
            int index = 0;
            EnsureTaskItems(quest.tasks.Count);
            foreach(var task in quest.tasks){
                taskList[index++].Initialize(task);
            }
            CheckQuest();
        }
    }
    void CheckQuest(){
        var textId = Google2u.Localization.rowIds.ID_WIN;
        preFixFooter = TextStrings.Get(Google2u.Localization.rowIds.ID_NEXT_IN);
        // There are three states. Awarded disables the button, and completed but unclaimed enables
        // it with the back light. In progress keeps the button disabled and switches the footer
        // prefix to the ending text.
        if (quest.IsAwarded){
            backLight.SetActive(false);
            rewardButton.interactable = false;
            textId = Google2u.Localization.rowIds.ID_AWARDED;
        } else if (quest.IsCompleted()){
            backLight.SetActive(true);
            rewardButton.interactable = true;
            textId = Google2u.Localization.rowIds.ID_COLLECT;
        }else{
            backLight.SetActive(false);
            rewardButton.interactable = false;
            textId = Google2u.Localization.rowIds.ID_COLLECT;
            preFixFooter = TextStrings.Get(Google2u.Localization.rowIds.ID_ENDING_IN);
        }
        preFixFooter = preFixFooter + " ";
        collectWinText.Set(TextStrings.Get(textId));
        collectedWinText.Set(TextStrings.Get(textId));
        collectWinText.gameObject.SetActive(quest.IsCompleted() && !quest.IsAwarded);
        // The collected label shows exactly when the collect label is not active in the hierarchy,
        // so it also shows whenever this object's parents are inactive.
        collectedWinText.gameObject.SetActive(!collectWinText.gameObject.activeInHierarchy);
        rewardIcon.sprite = GiftManager.Instance.GetGiftIcon(quest.reward.type);
        // A quantity of 0 or 1 is displayed as 1.
        rewardQuantity.Set(quest.reward.quantity > 1 ? quest.reward.quantity.ToString() : "1");
    }
    /// <summary>
    /// The button is disabled first, and the quest is marked awarded before GiveGift runs;
    /// CheckQuest then redraws the awarded state, and nothing here saves the quest.
    /// </summary>
    public void ClaimReward(){
        rewardButton.interactable = false;
        quest.IsAwarded = true;
        GiftManager.Instance.GiveGift(WelrinorQuestManager.Instance.ActiveQuest.reward);
        CheckQuest();
    }

    protected override void WelrinorUpdate()
    {
        base.WelrinorUpdate();
        footerText.Set(preFixFooter + quest.GetTimeRemaining().ToWelrinorString());
    }
}
