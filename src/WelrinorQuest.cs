/*
 * A daily quest window running from 04:00 to 04:00 by the unbiased clock, holding tasks, a reward
 * and an awarded flag.
 */
using Welrinor;
using System;
using System.Collections.Generic;

public class WelrinorQuest {
    public DateTime start;
    public DateTime end;

    public WelrinorQuest() {
        this.start = UnbiasedTime.Instance.Now().Date.AddHours(4.0);
        // Before 04:00 the window runs from yesterday 04:00 to today 04:00, so at 02:00 start
        // becomes 04:00 the previous day; at 10:00 it runs from 04:00 today to 04:00 tomorrow.
        if (UnbiasedTime.Instance.Now() < this.start) {
            this.end = this.start;
            this.start = this.end.AddHours(-24.0);
        } else {
            this.end = this.start.AddHours(24.0);
        }
        this.tasks = new List<WelrinorQuestTask>();
    }

    public List<WelrinorQuestTask> tasks { get; set; }

    public GiftManager.GiftReward reward { get; set; }

    public bool IsAwarded { get; set; }

    public bool IsActive() {
        // Both bounds are exclusive, so exactly at start the quest is not active.
        return ((this.start < UnbiasedTime.Instance.Now()) && (UnbiasedTime.Instance.Now() < this.end));
    }

    public TimeSpan GetTimeRemaining() {
        return (this.end - UnbiasedTime.Instance.Now());
    }

    public bool IsCompleted() {
        foreach (WelrinorQuestTask task in this.tasks) {
            if (!task.IsCompleted()) {
                return false;
            }
        }
        // An empty task list counts as completed.
        return true;
    }

    public void UpdateTask(WelrinorQuestType type, string identifier, int count = 1) {
        foreach (WelrinorQuestTask task in this.tasks) {
            // Every task with the same type and identifier gets the count added.
            if ((task.type == type) && (task.identifier == identifier)) {
                task.counter += count;
            }
        }
    }

    public override string ToString() {
        return WelrinorJsonConvert.Serialize(this, string.Empty);
    }
}
