/*
 * Drives the career match and its menus through Run's command strings and checks the shared static
 * state: StageManager's match state, UserData, EnergyManager and the panels GuiManager holds. Each
 * test starts from the main menu after the constructor's Boot. Play, swipes and waits run in the
 * order given, so a check after a "wait" sees the shot settled. Handlers hooked on static events
 * are unhooked in finally blocks, so a failed assert does not leave them feeding a list nothing
 * reads.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The career match's retake and round boxes, the lives, tutorials, video reward, EULA and log viewer, as play joins them.</summary>
    public class CareerLivesAndRetakeTests : SceneTest
    {
        /// <summary>
        /// In this class Corner scores (goals reach 1 after it) and Wide misses.
        /// </summary>
        private const string Corner = "swipe 640 100 800 330 0.3";
        private const string Wide = "swipe 640 100 100 330 0.3";

        public CareerLivesAndRetakeTests()
        {
            Boot();
        }

        private static MatchStateData State
        {
            get { return StageManager.matchStateData; }
        }

        [Fact]
        public void RetakeUndoesOneMissAndPlaysTheSameScenarioAgain()
        {
            List<MatchChangeType> changes = new List<MatchChangeType>();
            State.OnChange += changes.Add;
            try
            {
                // With 50 hard currency, the second booster slot leaves 45, so the retake costs 5.
                Run("Currency HardCurrency 50", "click UIRoot/MainMenu/PlayButton", "wait 4", "click UIRoot/Hud/Boosters/Slots/Slot2/Booster");
                Assert.Equal(45, UserData.pInstance.HardCurrency);
                Run(Wide, "wait 3");
                Assert.Equal(MatchChangeType.Mulligan, changes.Last());
                // The miss is undone: misses stays 0, the scenario index stays 0, the ball is back
                // on scenario 0's spot and one attempt is still recorded for level 0.
                Assert.Equal(0, State.misses);
                Assert.Equal(0, State.currentScenario);
                ScenarioLogic scenario = Object.FindObjectOfType<ScenarioLogic>();
                Assert.True(scenario.AcceptingSwipes);
                Near(StageManager.GetMatch().scenarios[0].ballPosition, scenario._Ball.transform.position);
                Assert.Equal(1, Data.Persistent.GetAttempts(0));

                Run(Corner, "wait 2");
                Assert.Equal(1, State.goals);
                Assert.Equal("[ffffff]1 / 3", Object.FindObjectOfType<ShotRecordPanel>().scoreLabel.text);
                // The retake is used up, so this miss on scenario 1 counts (misses 1) and play
                // moves on to scenario 2.
                Run(Wide, "wait 3");
                Assert.Equal(1, State.misses);
                Assert.Equal(2, State.currentScenario);
            }
            finally
            {
                State.OnChange -= changes.Add;
            }
        }

        [Fact]
        public void SecondRoundsGoalBoxCountsDownFromThatRoundsTarget()
        {
            // Saving a result for round 0 first makes Play start the next round, which
            // pCurrentRound 1 confirms after one goal.
            StageManager.Instance.SaveMatchResult(StageManager.GetMatch(), 0, new bool[3]);
            Run("click UIRoot/MainMenu/PlayButton", "wait 4", Corner, "wait 3");
            Assert.Equal(1, StageManager.pCurrentRound);
            Objectives boxes = Object.FindObjectOfType<UiTargetObjective>()._TableObjectives;
            // After one goal the first box reads 1 and is not ticked; the next goal turns its tick
            // on, so the box counts the goals still needed in this round.
            Assert.Equal("1", boxes._Objectives[0]._Label.text);
            Assert.False(boxes._ObjectiveComplete[0].gameObject.activeSelf);
            Run(Corner, "wait 1");
            Assert.True(boxes._ObjectiveComplete[0].gameObject.activeSelf);
        }

        [Fact]
        public void PlaySpendsALifeAndWithNoneLeftShowsTheLivesPanelWhoseRefillLetsPlay()
        {
            UILabel lives = UiTopBar.Instance._Lives;
            // Taking 5 leaves no lives, so Play is refused: the menu stays, the label reads 0 and
            // the buy-lives panel opens.
            EnergyManager.GetInstance().AddEnergy(-5, false, true);
            Run("click UIRoot/MainMenu/PlayButton");
            Assert.Equal("0", lives.text);
            Assert.Equal(States.MainMenu, BullyFSM.pInstance.current.name);
            Assert.True(GuiManager.Instance._BuyLivesPanel.isShown);

            // The full refill brings the label to 5, and the next Play spends one, leaving 4.
            Run("Currency HardCurrency 50", "click UIRoot/LivesPanel/_FullLivesBtn", "click UIRoot/LivesPanel/CloseButton");
            Assert.Equal("5", lives.text);
            Run("click UIRoot/MainMenu/PlayButton");
            Assert.Equal(States.SinglePlayer, BullyFSM.pInstance.current.name);
            Assert.Equal("4", lives.text);
        }

        [Fact]
        public void UnlimitedLivesPlayWithoutSpendingOne()
        {
            EnergyManager.GetInstance().AddEnergy(-5, false, true);
            // With unlimited lives on, Play starts the match from 0 lives and the count stays 0.
            EnergyManager.GetInstance().SetUnlimitedEnergyStatus(true, 60);
            Run("click UIRoot/MainMenu/PlayButton");
            Assert.Equal(States.SinglePlayer, BullyFSM.pInstance.current.name);
            Assert.Equal(0, EnergyManager.GetInstance().EnergyCount);
        }

        [Fact]
        public void ClimaxTutorialShowsUntilFinishedAndNotOnTheNextRun()
        {
            // Two Corner goals bring the match to the climax scenario, where the tutorial panel
            // shows the first time.
            string[] toClimax = { "click UIRoot/MainMenu/PlayButton", "wait 4", Corner, "wait 3", Corner, "wait 3" };
            Run(toClimax);
            Assert.True(GuiManager.Instance.tutorialPanel.isShown);
            Run("click UIRoot/TutorialPanel", "wait 1");
            Assert.True(TutorialManager.Instance.IsTutorialComplete("TutorialClimax"));

            // A second Boot keeps the finished tutorial, so the same run reaches a climax scenario
            // with no panel.
            Boot();
            Run(toClimax);
            Assert.True(StageManager.GetMatch().scenarios[State.currentScenario].climax);
            Assert.False(GuiManager.Instance.tutorialPanel.isShown);
        }

        [Fact]
        public void VideoRewardReadsItsShippedSettings()
        {
            List<string> log = new List<string>();
            // Collects every log line while the video reward runs, so the check can show that
            // nothing starting with GameDataConfig was logged.
            Application.LogCallback record = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += record;
            try
            {
                EnergyManager.GetInstance().AddEnergy(-2, false, true);
                Run("click UIRoot/TopBar/_EnergyBtn", "click UIRoot/LivesPanel/_WatchAd", "click UIRoot/VideoRewardPopup/_CollectButton");
                // The collected video adds a life to what was left after taking two; the check
                // expects 4.
                Assert.Equal(4, EnergyManager.GetInstance().EnergyCount);
                Assert.DoesNotContain(log, line => line.StartsWith("GameDataConfig"));
            }
            finally
            {
                // Unhooks the static log event and closes the lives panel, even when an assert
                // failed.
                Application.logMessageReceived -= record;
                Run("click UIRoot/LivesPanel/CloseButton");
            }
        }

        [Fact]
        public void ReadOnlyEulaClosesWithItsCloseButton()
        {
            Run("click UIRoot/MainMenu/TermsButton");
            EulaPanel eula = Object.FindObjectOfType<EulaPanel>();
            Assert.True(eula.isShown);
            Run("click UIRoot/EulaPanel/CloseButton");
            Assert.False(eula.isShown);
        }

        [Fact]
        public void LogViewerListsTheLinesThatFitTheScreen()
        {
            for (int i = 0; i < 10; i++)
            {
                Debug.Log("line " + i);
            }
            Run("click UIRoot/LogsButton", "click UIRoot/ReadConsole/GeneralTab");
            Transform grid = GameObject.Find("UIRoot").transform.Find("ReadConsole/ReadMenu/_Grid");
            // Ten lines are logged, but only 5 rows are active in the grid, the number that fits
            // the screen here.
            Assert.Equal(5, grid.Cast<Transform>().Count(row => row.gameObject.activeSelf));
        }
    }
}
