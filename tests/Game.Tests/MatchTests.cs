/*
 * Plays career matches through swipe commands and checks scoring, saving, stage order, quests,
 * power-ups, cutscenes and menu panels. Each test clears PlayerPrefs and boots the game, so saved
 * progress starts empty; one test calls Boot a second time to act as the next app run and read
 * back what was saved. Run sends host commands in order, and the "wait" steps let the ball's
 * flight and the state changes finish before anything is asserted. The three swipe constants share
 * a start point and differ only in where they end, which decides whether a shot scores, goes wide
 * or reaches the keeper.
 */
using System.Collections.Generic;
using Play;
using SelneRa.SoccerHeroes.Cutscene;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The career match as play builds it: swipes aimed at the goal's corner, wide of it and at the keeper.</summary>
    public class MatchTests : SceneTest
    {
        private const string Corner = "swipe 640 100 800 330 0.3";
        private const string Wide = "swipe 640 100 1100 600 0.3";
        private const string AtKeeper = "swipe 640 100 640 300 0.3";

        public MatchTests()
        {
            // Clearing saved preferences stops results saved by earlier tests from appearing as
            // records here.
            PlayerPrefs.DeleteAll();
            Boot();
        }

        /// <summary>
        /// A shortcut to the static state of the match in progress.
        /// </summary>
        private static MatchStateData State
        {
            get { return StageManager.matchStateData; }
        }

        [Fact]
        public void PlayButtonStartsTheMatchAndItsResultIsSavedForTheNextRun()
        {
            Assert.Equal(States.MainMenu, BullyFSM.pInstance.current.name);
            // "wait 4" lets the match start before the first swipe, so the corner shot counts as
            // one goal worth 300.
            Run("click UIRoot/MainMenu/PlayButton", "wait 4", Corner, "wait 2");
            Assert.Equal(States.SinglePlayer, BullyFSM.pInstance.current.name);
            Assert.Equal(1, State.goals);
            Assert.Equal(300, State.score);
            Run(Wide, "wait 2");
            Assert.Equal(1, State.misses);
            // A wide shot is counted as a miss and sets the goal streak back to zero.
            Assert.Equal(0, State.goalStreak);
            Run(Corner, "wait 3");
            // The third ball ends the match. 600 is two goals of 300 each, and "2/3" is goals out
            // of balls.
            Assert.Equal(States.PostMatch, BullyFSM.pInstance.current.name);
            Assert.Equal("Match won! 600 (2/3)", Object.FindObjectOfType<LevelCompletePanel>()._Widgets[0]._Label.text);

            // Booting again reads the saved record: high score 600, one flag per ball (goal, miss,
            // goal), and the current match moved on to 1.
            Boot();
            MatchInfo record = Assert.Single(StageManager.CurrentStageMatchInfo);
            Assert.Equal(600u, record.highScore);
            Assert.Equal(new[] { true, false, true }, record.matchBalls);
            Assert.Equal(1, StageManager.currentMatch);
        }

        [Fact]
        public void PlayAfterAWonMatchStartsTheNextMatchInTheSameRun()
        {
            // Three corner goals win the first match.
            Run("click UIRoot/MainMenu/PlayButton", "wait 4", Corner, "wait 2", Corner, "wait 2", Corner, "wait 3");
            // Continue and then Play start match 1 within the same run, without a reboot.
            Run("click UIRoot/ResultPanel/ContinueButton", "click UIRoot/MainMenu/PlayButton");
            Assert.Equal(1, StageManager.currentMatch);
        }

        [Fact]
        public void AfterAnEventMatchPlayTakesTheCareersRecordsAndNextMatch()
        {
            // The event match is played in full, then Play is pressed on the main menu. The career
            // still has no records and is still at match 0, so the event result did not move the
            // career on.
            SceneBuilder.BuildEvent();
            Run("wait 1", "click UIRoot/MainMenu/EventButton", "click UIRoot/EventEntryPanel/_PlayButton", "click UIRoot/GuiManager/_StatePanels/Panel - EventMap(Clone)/Match1");
            Run("click UIRoot/GuiManager/_StatePanels/PreLevelPanel/_PlayButton", "wait 4", Corner, "wait 2", Corner, "wait 2", Corner, "wait 3");
            Run("click UIRoot/ResultPanel/ContinueButton", "click UIRoot/MainMenu/PlayButton");
            Assert.Equal(0, StageManager.currentMatch);
            Assert.Empty(StageManager.CurrentStageMatchInfo);
        }

        [Fact]
        public void KeeperSavesAShotAtHimAndADownwardFlickIsNoKick()
        {
            // This swipe runs downward. The logic is still accepting swipes afterwards, so the
            // flick was not taken as a kick.
            Run("click UIRoot/MainMenu/PlayButton", "wait 4", "swipe 640 300 640 100 0.3");
            Assert.True(Object.FindObjectOfType<ScenarioLogic>().AcceptingSwipes);
            Run(AtKeeper, "wait 2");
            Assert.Equal(0, State.goals);
            Assert.Equal(1, State.misses);
            // After the save, the ball's z speed is zero or negative.
            Assert.True(Object.FindObjectOfType<Ball>().GetComponent<Rigidbody>().velocity.z <= 0f);
        }

        [Fact]
        public void StagesChainInOrderAndAReplayKeepsTheBestOfEachPlay()
        {
            // The stages chain FTUE, then TUILLA, then GIJON. Four matches come before GIJON and
            // none before FTUE.
            Assert.Equal(Stage.FTUE, StageManager.GetPreviousStage(Stage.TUILLA));
            Assert.Equal(Stage.TUILLA, StageManager.GetPreviousStage(Stage.GIJON));
            Assert.Equal(4, StageManager.GetMatchesTillStage((int)Stage.GIJON));
            Assert.Equal(0, StageManager.GetMatchesTillStage((int)Stage.FTUE));
            Assert.Equal(6, ScenarioManager.pInstance.GetRandomScenarios(Stage.TUILLA).Count);
            MatchData first = StageManager.GetMatch();
            // Two saves of the same match: the lower second score keeps the high score at 400.
            // Balls are kept per slot, so (true, true, false) and (true, false, true) give 3 balls
            // earned.
            StageManager.Instance.SaveMatchResult(first, 400, new[] { true, true, false });
            StageManager.Instance.SaveMatchResult(first, 300, new[] { true, false, true });
            Assert.Equal(400u, StageManager.CurrentStageMatchInfo[0].highScore);
            Assert.Equal(3, StageManager.Instance.GetBallsEarnedInStage(Stage.TUILLA));
            Assert.Equal(0, StageManager.Instance.GetBallsEarnedInStage(Stage.GIJON));
        }

        [Fact]
        public void QuestCountsGoalsAndScoreRoundByRound()
        {
            // With match 2 the quest is not round-based. After goal, miss and goal it is not yet
            // met, and a third goal completes it.
            StageManager.currentMatch = 2;
            QuestManager quest = QuestManager.Instance;
            quest.HandleOnLevelReady("test");
            Assert.False(quest.IsRoundBasedLevel());
            quest.OnUpdateStatus(true, 100);
            quest.OnUpdateStatus(false);
            quest.OnUpdateStatus(true, 100);
            Assert.False(quest.GetStatus());
            quest.OnUpdateStatus(true, 100);
            Assert.True(quest.IsQuestComplete());

            // With match 1 the quest is round-based. One goal allows a next round but does not
            // complete the quest. StartNextRound moves to round 1 and clears score and status, and
            // one more goal completes it.
            StageManager.currentMatch = 1;
            quest.HandleOnLevelReady("test");
            quest.OnUpdateStatus(true, 100);
            Assert.True(quest.CanStartNextRound());
            Assert.False(quest.IsQuestComplete());
            quest.StartNextRound();
            Assert.Equal(1, StageManager.pCurrentRound);
            Assert.Equal(0, quest.GetScore());
            Assert.False(quest.GetStatus());
            quest.OnUpdateStatus(true, 100);
            Assert.True(quest.IsQuestComplete());
        }

        [Fact]
        public void GoldenBallDoublesOneGoalWhileAPassiveBoosterLastsTheMatch()
        {
            // The cube is given a collider so the passive booster has something it can turn into a
            // trigger.
            IceCube cube = SceneBuilder.Create<IceCube>("IceCube", null, c => c.gameObject.AddComponent<BoxCollider>());
            List<PowerupType> activated = new List<PowerupType>();
            // The static activation event is unsubscribed once both activations are recorded, so
            // later code does not add to this list.
            PowerupManager.OnPowerupActivated += activated.Add;
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            PowerupManager.Instance.ActivatePowerup(PowerupType.GoldenBall);
            PowerupManager.ActivatePassiveBooster(PowerupType.IceCube);
            PowerupManager.OnPowerupActivated -= activated.Add;
            Assert.Equal(new[] { PowerupType.GoldenBall, PowerupType.IceCube }, activated);
            Assert.True(cube.GetComponent<Collider>().isTrigger);
            Run(Corner, "wait 2");
            // The golden ball doubles one goal: 300 becomes 600.
            Assert.Equal(600, State.score);
            Assert.Equal("Ball", Object.FindObjectOfType<GoldenBall>().transform.parent.name);
            // The golden ball is used up by that goal, while the ice cube booster stays active for
            // the match. The recorded use count is 1.
            Assert.False(PowerupManager.PowerupIsActive(PowerupType.GoldenBall));
            Assert.True(PowerupManager.PowerupIsActive(PowerupType.IceCube));
            Assert.Equal(1, PowerupManager.Instance.pPowerUpUsageDetails.Find(d => d._Type == PowerupType.GoldenBall).GetUsedCount());
        }

        [Fact]
        public void CutSceneHidesItsItemsUntilTheFirstOneEnds()
        {
            GameObject crowd = new GameObject("Crowd");
            // The disabler hides the crowd while the first cutscene plays. After Finished the
            // crowd comes back, and a second Play leaves it visible.
            SceneBuilder.Create<CutSceneItemDisabler>("Disabler", null, d => d._ObjectsToDisable = new[] { crowd });
            CutSceneBase scene = new GameObject("Intro").AddComponent<TestCutScene>();
            CutsceneManager.Play(scene);
            Assert.False(crowd.activeSelf);
            CutsceneManager.Finished();
            Assert.True(crowd.activeSelf);
            CutsceneManager.Play(scene);
            Assert.True(crowd.activeSelf);
        }

        [Fact]
        public void MenuButtonsShowTheLivesPanelAndTheReadOnlyEula()
        {
            // Both panels are opened by their buttons. The EULA is shown read-only, so its agree
            // button stays hidden.
            Run("click UIRoot/TopBar/_EnergyBtn", "click UIRoot/MainMenu/TermsButton");
            Assert.True(GuiManager.Instance._BuyLivesPanel.isShown);
            EulaPanel eula = Object.FindObjectOfType<EulaPanel>();
            Assert.True(eula.isShown);
            Assert.False(eula.agreeButton.activeSelf);
            // Closed, as a shown lives panel keeps listening to the store past this test's scene.
            Run("click UIRoot/LivesPanel/CloseButton");
        }

        /// <summary>
        /// A cutscene whose Run does nothing, so only CutsceneManager and the disabler act during
        /// Play and Finished.
        /// </summary>
        private class TestCutScene : CutSceneBase
        {
            public override void Run(params object[] parameters)
            {
            }
        }
    }
}
