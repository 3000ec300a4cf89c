/*
 * Fills one quest row with an icon and mission line chosen by task type, plus a progress bar and
 * counter text. Initialize sets the bar's range to the task target before its value. A completed
 * task shows a completed label with the bar forced full, and the row is activated last.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

using rowIds = Google2u.Localization.rowIds;

public class WelrinorQuestTaskUI : MonoBehaviour{
    public Image icon;
    public WelrinorText mission;
    public WelrinorText progress;
    [SerializeField]
    ProgressBar_Controller fill;

    public void Initialize(WelrinorQuestTask task){
        SetTaskData(task);
        fill.MaxRange = task.endCounter;
        fill.CurValue = task.counter;
        // Example: counter 120 of 200 shows 120/200. Once the task is complete, the label replaces
        // the numbers and the bar is pinned to the target even if the counter went past it.
        if(task.IsCompleted()){
            progress.Set(TextStrings.Get(rowIds.ID_COMPLETED));
            fill.CurValue = task.endCounter;
        }else{
            progress.Set(task.counter + "/" + task.endCounter);
        }
        gameObject.SetActive(true);
    }
    void SetTaskData(WelrinorQuestTask task){
        if (task.type == WelrinorQuestType.BUBBLE){
            // Identifiers 1 to 3 map to the first three bubble sprites; any other identifier
            // leaves the icon and text as an earlier use of this row set them.
            switch(task.identifier){
                case "1":
                    icon.sprite = BubbleHolder.Instance.BubbleSprites[0];
                    mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_YELLOW_BUBBLE,task.endCounter));
                    break;
                case "2":
                    icon.sprite = BubbleHolder.Instance.BubbleSprites[1];
                    mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_PINK_BUBBLE,task.endCounter));
                    break;
                case "3":
                    icon.sprite = BubbleHolder.Instance.BubbleSprites[2];
                    mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_GREEN_BUBBLE,task.endCounter));
                    break;
            }
        }
        else if (task.type == WelrinorQuestType.BABY_BIRD){
            // The identifier is parsed back into the enum it was created from with ToString, so
            // the names must match for the icon and name lookups.
            var babyBird = task.identifier.ToEnum<RescueBirdTheme>();
            icon.sprite = SpriteLoader.Instance.GetBabyBirdIcon(babyBird);
            mission.Set(string.Format("{0} {1} {2}", TextStrings.Get(rowIds.ID_RESCUE), task.endCounter,babyBird.GetName()));
        }
        else if (task.type == WelrinorQuestType.BOOST){
            var boostType = task.identifier.ToEnum<BoostType>();
            icon.sprite = SpriteLoader.Instance.GetBoostIconSprite(boostType);
            mission.Set(string.Format("{0} {1} {2} {3}", TextStrings.Get(rowIds.ID_USE), task.endCounter, boostType.GetName(),TextStrings.Get(rowIds.ID_BOOST)));
        }
        else if (task.type == WelrinorQuestType.DRAGON){
            var dragon = task.identifier.ToEnum<EnemyTheme>();
            icon.sprite = SpriteLoader.Instance.GetDragonIcon(dragon);
            mission.Set(string.Format("{0} {1} {2} {3}", TextStrings.Get(rowIds.ID_KILL), task.endCounter, dragon.GetName(),TextStrings.Get(rowIds.ID_DRAGON)));
        }else if (task.type == WelrinorQuestType.STARS){
            icon.sprite = SpriteLoader.Instance.others.questStar;
            mission.Set("Collect " + task.endCounter + " stars");
            mission.Set(string.Format("{0} {1} {2}", TextStrings.Get(rowIds.ID_COLLECT), task.endCounter, TextStrings.Get(rowIds.ID_STARS)));
        }
    }
}
