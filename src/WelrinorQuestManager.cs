/*
 * Keeps the player's single active quest: up to three counted tasks plus a gift reward, stored as
 * JSON under one obscured prefs key. Initialize loads the quest, or builds a new random one if
 * none is stored or the stored one reports not active. Validate then forces one to three tasks and
 * saves. Game events reach the quest through BallBursed, KilledDragon, LevelWon and BoostUsed,
 * each of which updates the task matching its type and identifier.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Welrinor;

public class WelrinorQuestManager : WelrinorSingleton<WelrinorQuestManager>{
    static bool IS_TEST = false;
    public WelrinorQuestManager(){}
    const string PP_KEY_ACTIVE_QUEST = "WelrinorQuestManager.PP_KEY_ACTIVE_QUEST";
    WelrinorQuest activeQuest;
    /// <summary>
    /// After Initialize the field is non-null, because an empty or failed load leads to a newly
    /// built quest.
    /// </summary>
    public WelrinorQuest ActiveQuest{
        get{
            if (activeQuest == null)
                Initialize();
            return activeQuest;
        }
    }
    public void Initialize(){
        activeQuest = WelrinorJsonConvert.DeserializeObscuredPrefs<WelrinorQuest>(PP_KEY_ACTIVE_QUEST);
        if (activeQuest == null || (!activeQuest.IsActive()))
            IntitializeNewQuest();
        Validate();
    }
    void IntitializeNewQuest(){
        activeQuest = new WelrinorQuest();
        if (IS_TEST){
            CreateTestQuest();
        }else{
            int maxRounds = 20;
            int pickCount = WelrinorRandom.pickRandom<int>(2,3);
            // Each round gives every task kind its own chance (weight 50 for bubbles, 20 for the
            // others), so one round can overshoot pickCount; for example, pickCount 2 with three
            // hits gives 3 tasks. AddToQuest drops duplicates and nulls. The 20-round cap ends the
            // loop when few kinds qualify, which can leave fewer tasks than pickCount.
            while (maxRounds-- > 0 && activeQuest.tasks.Count < pickCount){
                if (WelrinorRandom.getRandomWeightageBool(50)) AddToQuest(newBubbleTask());
                if (WelrinorRandom.getRandomWeightageBool(20)) AddToQuest(newStarsTask());
                if (WelrinorRandom.getRandomWeightageBool(20)) AddToQuest(newDragonTask());
                if (WelrinorRandom.getRandomWeightageBool(20)) AddToQuest(newBoostTask());
            }
        }
        // The reward kind comes from the gift pool, but its quantity is replaced by GetMyQuantity
        // and tagged as a quest gift before the first save.
        activeQuest.reward = GiftManager.Instance.GetRandomGift();
        activeQuest.reward.quantity = GetMyQuantity(activeQuest.reward.type);
        activeQuest.reward.reason = ReasonLabel.QuestGift;
        Save();
    }
    /// <summary>
    /// Gems draw from one of two configured amount sets, using the first-gift set while
    /// GiftUI.IsFirstGift reports true for quest gifts. Lives are fixed at 3 and every other gift
    /// type at 1.
    /// </summary>
    int GetMyQuantity(GiftManager.GiftType myGiftType){
        switch(myGiftType){
            case GiftManager.GiftType.GEMS:
                return WelrinorRandom.pickRandom<int>(GiftUI.IsFirstGift(ReasonLabel.QuestGift) ? AppConfig.FirstGoldGift.GoldGiftQuest : AppConfig.GoldGiftQuest);
            case GiftManager.GiftType.LIFE:
                return 3;
            default :
                return 1;
        }
    }
    /// <summary>
    /// Enforces one to three tasks on every load: an empty list gets a bubble task, and a longer
    /// list keeps its first three (four loaded tasks become three). The result is saved either way.
    /// </summary>
    void Validate(){
        if (activeQuest.tasks.Count == 0)
            AddToQuest(newBubbleTask());
        if (activeQuest.tasks.Count > 3)
            activeQuest.tasks = activeQuest.tasks.GetRange(0,3);
        
        Save();
    }
    /// <summary>
    /// Rejects null tasks, which the dragon, boost and stars builders return when nothing
    /// qualifies. It also rejects a task matching an existing one in both type and identifier, so
    /// two bubble tasks for the same colour cannot coexist.
    /// </summary>
    void AddToQuest(WelrinorQuestTask task){
        if (task != null)
            if (activeQuest.tasks != null)
                if (!activeQuest.tasks.Any(existing => existing.type == task.type && existing.identifier == task.identifier))
                    activeQuest.tasks.Add(task);
    }
    protected override void RefreshPause(){
        base.RefreshPause();
        Initialize();
    }
    /// <summary>
    /// Writes the whole quest as JSON under the same key that Initialize reads.
    /// </summary>
    protected override void Save()
    {
        base.Save();
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(PP_KEY_ACTIVE_QUEST, WelrinorJsonConvert.Serialize(activeQuest));
    }

    WelrinorQuestTask newBubbleTask() {
        // The identifier is the ball id as text, matching the string BallBursed builds with
        // ToString. 300 appears twice, so with uniform picking it is drawn about twice as often as
        // 200 or 500.
        return new WelrinorQuestTask() {
            type = WelrinorQuestType.BUBBLE,
            identifier = WelrinorRandom.pickRandom<int>(1,2,3).ToString(),
            endCounter = WelrinorRandom.pickRandom(200,300,300,500)
        };
    }
    WelrinorQuestTask newDragonTask() {
        WelrinorQuestTask task =  new WelrinorQuestTask();
        task.type = WelrinorQuestType.DRAGON;
        List<EnemyTheme> dragons = new List<EnemyTheme>();
        // Only one dragon kind is checked, so this task exists only once that boss is unlocked;
        // otherwise null is returned and AddToQuest skips it.
        if (UnlockManager.Instance.IsUnlocked(EnemyTheme.Boss_MadDoc))
            dragons.Add(EnemyTheme.Boss_MadDoc);
        if (dragons.Count == 0)
            return null;
        task.identifier = WelrinorRandom.pickRandom(dragons).ToString();
        task.endCounter = WelrinorRandom.pickRandom(1,2,2,4,5);
        return task;
    }
    WelrinorQuestTask newBoostTask(){
        WelrinorQuestTask task =  new WelrinorQuestTask();
        task.type = WelrinorQuestType.BOOST;
        List<BoostType> boosts = new List<BoostType>();
        if (UnlockManager.Instance.IsUnlocked(BoostType.Arrow)) boosts.Add(BoostType.Arrow);
        if (UnlockManager.Instance.IsUnlocked(BoostType.Bomb)) boosts.Add(BoostType.Bomb);
        if (UnlockManager.Instance.IsUnlocked(BoostType.Magic)) boosts.Add(BoostType.Magic);
        if (UnlockManager.Instance.IsUnlocked(BoostType.Fireball)) boosts.Add(BoostType.Fireball);
        if (UnlockManager.Instance.IsUnlocked(BoostType.Snake)) boosts.Add(BoostType.Snake);

        if (boosts.Count == 0)
            return null;
        task.identifier = WelrinorRandom.pickRandom(boosts).ToString();
        task.endCounter = WelrinorRandom.pickRandom<int>(1,1,2,2,3);
        return task;
    }
    WelrinorQuestTask newStarsTask(){
        // No stars task is built once the highest unlocked level equals MAX_LEVELS.
        if (LevelPlayerPrefs.GetMaxUnlockedLevel() == ScoreManager.Instance.MAX_LEVELS)
            return null;
        return new WelrinorQuestTask() {
            type = WelrinorQuestType.STARS,
            identifier = WelrinorQuestType.STARS.ToString(),
            endCounter = WelrinorRandom.pickRandom(15,25,40)
        };
    }
    void CreateTestQuest(){
        WelrinorQuestTask bubble = new WelrinorQuestTask();
        bubble.type = WelrinorQuestType.BUBBLE;
        bubble.identifier = WelrinorRandom.pickRandom<int>(1,2,3).ToString();
        bubble.endCounter = 25;
        AddToQuest(bubble);
    }

    // External Methods
    /// <summary>
    /// id =1=> Yellow ball, id =2=> Pink Ball, id= 3=> Green Ball
    /// </summary>
    public void BallBursed(int id){
        // These handlers use the field, not ActiveQuest, so Initialize or a read of ActiveQuest
        // must happen first. The identifier string must equal the one stored when the task was
        // created.
        activeQuest.UpdateTask(WelrinorQuestType.BUBBLE, id.ToString());
    }
    public void KilledDragon(EnemyTheme dragon){
        activeQuest.UpdateTask(WelrinorQuestType.DRAGON, dragon.ToString());
    }
    public void LevelWon(int stars){
        // The clamp makes 0 count as 1 and 5 count as 3; the clamped value is passed as the
        // amount, while the other events pass none.
        stars = Mathf.Clamp(stars, 1, 3);
        activeQuest.UpdateTask(WelrinorQuestType.STARS, WelrinorQuestType.STARS.ToString(), stars);
    }
    public void BoostUsed(BoostType boost){
        activeQuest.UpdateTask(WelrinorQuestType.BOOST, boost.ToString());
    }
}
