/*
 * Tests the quest system through its singleton manager. A quest made at startup must survive a
 * restart until its end time and then give way to a fresh one. Game events must advance only the
 * matching task, and the quest panel must show progress and pay its reward once. Quest() re-reads
 * the manager's active quest on every call, so after Host.Restart it returns the reloaded quest.
 * CompleteAll sends the manager the same calls the game makes, but only for the four task types
 * its switch lists.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class QuestsTests : GameTest
    {
        /// <summary>
        /// The manager is read on each call so that, after Host.Restart, assertions see the quest
        /// as reloaded rather than a reference captured before the restart.
        /// </summary>
        static WelrinorQuest Quest() { return WelrinorQuestManager.Instance.ActiveQuest; }

        /// <summary>Plays the events each task counts until all are done.</summary>
        static void CompleteAll()
        {
            // Loops over a copy of the task list so the loop does not walk the manager's live list
            // while events are reported into it.
            foreach (WelrinorQuestTask task in Quest().tasks.ToArray())
            {
                // Starts from the current counter, so a partly done task gets only the events it
                // still needs: counter 1 and endCounter 5 give four events.
                for (int i = task.counter; i < task.endCounter; i++)
                {
                    switch (task.type)
                    {
                        // A bubble task keeps its number as text in identifier, so it is parsed
                        // back to int for BallBursed.
                        case WelrinorQuestType.BUBBLE: WelrinorQuestManager.Instance.BallBursed(int.Parse(task.identifier)); break;
                        // One LevelWon(1) per step, so a STARS task with endCounter 4 gets four
                        // calls.
                        case WelrinorQuestType.STARS: WelrinorQuestManager.Instance.LevelWon(1); break;
                        // Dragon and boost identifiers hold enum names and are turned back into
                        // enums with ToEnum.
                        case WelrinorQuestType.DRAGON: WelrinorQuestManager.Instance.KilledDragon(task.identifier.ToEnum<EnemyTheme>()); break;
                        case WelrinorQuestType.BOOST: WelrinorQuestManager.Instance.BoostUsed(task.identifier.ToEnum<BoostType>()); break;
                    }
                }
            }
        }

        [Fact]
        public void AQuestIsKeptAcrossARestartUntilItsResetHour()
        {
            WelrinorQuest quest = Quest();
            // The generated quest has one to three tasks, and this test relies on the first being
            // a bubble task.
            Assert.InRange(quest.tasks.Count, 1, 3);
            Assert.True(quest.IsActive());
            WelrinorQuestTask first = quest.tasks[0];
            Assert.Equal(WelrinorQuestType.BUBBLE, first.type);
            WelrinorQuestManager.Instance.BallBursed(int.Parse(first.identifier));
            // Bursts a bubble of another number that must not count: identifier 1 gives 2, 2 gives
            // 3 and 3 gives 1, so only the burst above moves the counter to 1.
            WelrinorQuestManager.Instance.BallBursed(int.Parse(first.identifier) % 3 + 1);

            Host.Restart();
            // ToString compares the saved content of the quest, not object identity.
            Assert.Equal(quest.ToString(), Quest().ToString());
            Assert.Equal(1, Quest().tasks[0].counter);

            // Moves the game clock to one minute past the quest's end: an end five hours ahead
            // gives an offset of five hours and one minute, so the next start finds the quest
            // expired.
            UnbiasedTime.TestOffset = quest.end - DateTime.Now + TimeSpan.FromMinutes(1);
            Host.Restart();
            Assert.True(Quest().IsActive());
            // The new quest starts exactly at the old end, not at the shifted current time, and
            // every counter starts again at zero.
            Assert.Equal(quest.end, Quest().start);
            Assert.All(Quest().tasks, t => Assert.Equal(0, t.counter));
        }

        [Fact]
        public void GameEventsAdvanceOnlyTheirOwnTasksAndCompleteTheQuest()
        {
            // A hand-built quest tests UpdateTask without the manager or its generator.
            var quest = new WelrinorQuest();
            quest.tasks.Add(new WelrinorQuestTask { type = WelrinorQuestType.STARS, identifier = "STARS", endCounter = 4 });
            quest.tasks.Add(new WelrinorQuestTask { type = WelrinorQuestType.BOOST, identifier = "Bomb", endCounter = 1 });
            // The third argument is the amount, so 3 of 4 stars leaves the STARS task unfinished.
            quest.UpdateTask(WelrinorQuestType.STARS, "STARS", 3);
            // A boost with another identifier must leave the Bomb task at 0, as the assertion
            // below checks.
            quest.UpdateTask(WelrinorQuestType.BOOST, "Magic");
            Assert.False(quest.IsCompleted());
            Assert.Equal(0, quest.tasks[1].counter);
            quest.UpdateTask(WelrinorQuestType.BOOST, "Bomb");
            // A second 3 takes the stars to 6, past endCounter 4, and the quest must still count
            // as completed.
            quest.UpdateTask(WelrinorQuestType.STARS, "STARS", 3);
            Assert.True(quest.IsCompleted());
        }

        /// <summary>
        /// Builds the quest panel prefab by hand, with three task rows of icon, two labels and a
        /// progress bar plus the reward widgets. It then opens the panel the way the player does,
        /// by clicking the quest button on a map.
        /// </summary>
        static WelrinorQuestUI Panel()
        {
            Make<TextStrings>();
            Make<SpriteLoader>();
            Make<BubbleHolder>(b => b.BubbleSprites = new[] { Resources.Load<Sprite>("yellow"), Resources.Load<Sprite>("pink"), Resources.Load<Sprite>("green") });
            // Registered as a factory, so the panel is built only when the button asks for the
            // prefab.
            Host.Prefabs["WelrinorQuestUI"] = () => Make<WelrinorQuestUI>(q =>
            {
                q.taskList = new[] { 0, 1, 2 }.Select(i => Make<WelrinorQuestTaskUI>(t =>
                {
                    t.icon = t.gameObject.AddComponent<Image>();
                    t.mission = Label<WelrinorText>(t.transform);
                    t.progress = Label<WelrinorText>(t.transform);
                    Set(t, "fill", Make<ProgressBar_Controller>(p => p.fill = p.gameObject.AddComponent<Image>(), t.transform));
                }, q.transform)).ToArray();
                q.rewardIcon = q.gameObject.AddComponent<Image>();
                q.collectWinText = Label<WelrinorText>(q.transform);
                q.rewardQuantity = Label<WelrinorText>(q.transform);
                q.footerText = Label<WelrinorText>(q.transform);
                q.rewardButton = Make<Button>(null, q.transform);
                Set(q, "backLight", new GameObject("light"));
                Set(q, "collectedWinText", Label<WelrinorText>(q.transform));
            }).gameObject;
            // Unlocks up to level 15 before the click, which the panel's opening depends on in
            // this test.
            LevelPlayerPrefs.SetUnlock(15);
            var map = new GameObject("map").transform;
            Make<QuestButton>(b => b.parent = map).FireClick();
            // The panel is looked up under map because the button's parent field points there.
            return map.GetComponentInChildren<WelrinorQuestUI>();
        }

        [Fact]
        public void ThePanelShowsEachTaskAndPaysTheRewardOnceWhenAllAreDone()
        {
            SoundPool();
            Toast();
            ItemManager.Instance.Initialize();
            var wiggle = Make<QuestWiggleAnimator>();
            WelrinorQuestUI panel = Panel();
            Assert.True(panel.gameObject.activeSelf);
            WelrinorQuestTaskUI row = panel.taskList[0];
            Assert.Equal("0/" + Quest().tasks[0].endCounter, row.progress.Get());
            Assert.Matches("^Pop \\d+ (yellow|pink|green) bubbles$", row.mission.Get());
            Assert.False(panel.rewardButton.interactable);
            // Runs just over a second so the wiggle animator's timed check can run, and with tasks
            // undone its animation must stay off.
            Host.Run(1.1f);
            Assert.False(wiggle.GetComponent<Animation>().enabled);

            CompleteAll();
            Host.Run(1.1f);
            Assert.True(wiggle.GetComponent<Animation>().enabled);
            // Turning the panel off and on re-runs its enable logic, which refreshes the rows and
            // the button from the completed quest.
            panel.gameObject.SetActive(false);
            panel.gameObject.SetActive(true);
            Assert.Equal("Completed", row.progress.Get());
            Assert.True(panel.rewardButton.interactable);

            // The final count of 4 is the lives left here plus the three-life reward checked on
            // the next line.
            ItemManager.Instance.SpendLife(3);
            Assert.Equal((GiftManager.GiftType.LIFE, 3), (Quest().reward.type, Quest().reward.quantity));
            panel.ClaimReward();
            Assert.False(panel.rewardButton.interactable);
            Assert.Equal(4, ItemManager.Lifes);
            // Opened again, the panel offers no second claim.
            panel.gameObject.SetActive(false);
            panel.gameObject.SetActive(true);
            Assert.False(panel.rewardButton.interactable);

            // The award must be saved, so the quest is still marked as paid after a restart.
            Host.Restart();
            Assert.True(Quest().IsAwarded);
        }
    }
}
