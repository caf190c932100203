/*
 * Plays the match HUD, boosters, stage cards, career map and mini-game panels through host
 * commands and direct calls, checking labels, sprites, unlock states and event subscriptions. The
 * constructor clears PlayerPrefs, builds the startup scene and creates the host whose output
 * Screen reads. Run sends each test's sequence of clicks, swipes and waits to the host. The Corner
 * and Wide swipes are the shots these tests see score and miss. Handlers counts event
 * subscriptions by reflection, so tests can check that panels subscribe once and unsubscribe when
 * destroyed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SelneRa.SoccerHeroes.Gameplay.Booster;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The match HUD, boosters, stage cards and mini-games, in the scene play builds.</summary>
    public class HudTests : SceneTest
    {
        /// <summary>
        /// Collects the host's text output. Screen clears it before each dump.
        /// </summary>
        private readonly StringWriter mOutput = new StringWriter();

        public HudTests()
        {
            // All saved prefs are deleted so that stars, currencies and tutorial flags start fresh
            // for each test.
            PlayerPrefs.DeleteAll();
            SceneBuilder.BuildStartup();
            Engine.Frame();
            Host = new GameHost(mOutput);
        }

        /// <summary>
        /// The tests below see this swipe score a goal.
        /// </summary>
        private const string Corner = "swipe 640 100 800 330 0.3";
        /// <summary>
        /// The tests below see this swipe miss.
        /// </summary>
        private const string Wide = "swipe 640 100 1100 600 0.3";
        /// <summary>
        /// A slot number and "/Booster" are appended to address one booster button.
        /// </summary>
        private const string Slot = "click UIRoot/Hud/Boosters/Slots/Slot";

        private static T Find<T>() where T : Object
        {
            // FindObjectsOfTypeAll also returns inactive objects, so hidden panels are found too.
            // If none exist, indexing [0] throws.
            return Resources.FindObjectsOfTypeAll<T>()[0];
        }

        private string Screen()
        {
            // The buffer is cleared first, so only this dump is returned and earlier command
            // output is left out.
            mOutput.GetStringBuilder().Clear();
            Host.Execute("screen");
            return mOutput.ToString();
        }

        /// <summary>How many handlers of the types' static events and the objects' own events call the target.</summary>
        private static int Handlers(object target, params object[] sources)
        {
            int count = 0;
            foreach (object source in sources)
            {
                // A Type argument means its static fields are inspected. Any other object means
                // its instance fields.
                System.Type type = source as System.Type ?? source.GetType();
                BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (source is System.Type ? BindingFlags.Static : BindingFlags.Instance);
                // Events are stored in delegate-typed fields, so these fields hold the handler
                // lists.
                foreach (FieldInfo field in type.GetFields(flags).Where(f => typeof(System.Delegate).IsAssignableFrom(f.FieldType)))
                {
                    System.Delegate handlers = (System.Delegate)field.GetValue(source is System.Type ? null : source);
                    // A null field has no subscribers. Otherwise each handler whose Target is the
                    // object is counted, so subscribing twice counts 2.
                    count += handlers == null ? 0 : handlers.GetInvocationList().Count(d => d.Target == target);
                }
            }
            return count;
        }

        private static void PlayCareerMatch(int balls)
        {
            // The match index is set to the current stage's match count before the result is
            // saved.
            StageManager.currentMatch = StageManager.CurrentStageMatchInfo.Length;
            // The first `balls` flags are true: 2 gives {true, true, false}. The score is always
            // 100.
            StageManager.Instance.SaveMatchResult(StageManager.GetMatch(), 100, new[] { balls > 0, balls > 1, balls > 2 });
        }

        [Fact]
        public void StageCardsShowLockAndProgressAndUnlockAsMatchesArePlayed()
        {
            UiStageSelection.Instance.ShowStageSelection(States.CareerMap);
            UiStageInfo[] cards = UiStageSelection.Instance._Grid.GetComponentsInChildren<UiStageInfo>();
            Assert.Equal(new[] { "TUILLA", "GIJON", "ZARAGOZA" }, cards.Select(c => c.pStageData._Name));
            // Each stage holds 6 balls, and none are earned yet.
            Assert.Equal("0/6", cards[0]._StarsAchieved.text);
            Assert.True(cards[1]._UnlockedStageWidget.gameObject.activeSelf);
            // The second stage is locked until 3 balls are earned in the first.
            Assert.Equal("0/3 balls to unlock", cards[1]._StarsAchieved.text);
            Assert.Contains("value=0", Screen());

            PlayCareerMatch(3);
            UiStageSelection.Instance.ShowStageSelection(States.CareerMap);
            Assert.Equal("3/6", cards[0]._StarsAchieved.text);
            // The progress bar is balls over the maximum: 3 / 6 = 0.5.
            Assert.Equal(0.5f, cards[0]._ProgressBar.value);
            Assert.Equal("3/3 balls to unlock", cards[1]._StarsAchieved.text);

            PlayCareerMatch(1);
            UiStageSelection.Instance.ShowStageSelection(States.CareerMap);
            // The next match unlocks the second stage with its own 0/6 count, and the third stage
            // becomes the locked one.
            Assert.False(cards[1]._UnlockedStageWidget.gameObject.activeSelf);
            Assert.Equal("0/6", cards[1]._StarsAchieved.text);
            Assert.True(cards[2]._UnlockedStageWidget.gameObject.activeSelf);
        }

        [Fact]
        public void OneVsOneCardsLockByLevelAndOnlyUnlockedOnesSelect()
        {
            CGMatchArenaSettings.CGMatchAreana chosen = null;
            UiStageSelection.OnStageSelection = arena => chosen = arena;
            UiStageSelection.Instance.ShowStageSelection(States.OneVsOne);
            UiStageInfo[] cards = UiStageSelection.Instance._Grid.GetComponentsInChildren<UiStageInfo>();
            Assert.Equal("500", cards[1]._Fee.text);
            Assert.Equal("1,000", cards[1]._Reward.text);
            Assert.Equal("2", cards[1]._UnlockedStageWidget._Label.text);

            // Clicking the card locked at level 2 must not select it.
            UICamera.Notify(cards[1]._Button.gameObject, "OnClick", null);
            Assert.Null(chosen);
            UICamera.Notify(cards[0]._Button.gameObject, "OnClick", null);
            Assert.Equal("TUILLA", chosen._Name);
            UiStageSelection.HideStageSelection();
            Assert.False(UiStageSelection.Instance.isShown);
        }

        [Fact]
        public void CareerMapSlotsShowStageNamesAndBallsEarned()
        {
            PlayCareerMatch(2);
            CareerMap.Instance.ShowMap();
            MapItemSlot[] slots = CareerMap.Instance._Grid.GetComponentsInChildren<MapItemSlot>();
            Assert.Equal("Tuilla", slots[0]._MapButton._Label.text);
            Assert.Equal("2/6", slots[0]._BallsWidget._Label.text);
            CareerMap.HideMap();
            Assert.False(CareerMap.Instance.gameObject.activeSelf);
        }

        [Fact]
        public void GesturePointsAreHitOnlyInOrderAndScoredByClosestApproach()
        {
            GesturePanel panel = Resources.FindObjectsOfTypeAll<GesturePanel>()[0];
            panel.Show(false);
            GesturePoint[] points = panel.GetComponentsInChildren<GesturePoint>();
            Vector2 center = new Vector2(640f, 360f);
            // Touching the second point first must not count, because points are hit only in
            // order.
            Engine.Pointer(center + (Vector2)points[1].transform.localPosition, TouchPhase.Began);
            Engine.Run(0.1f);
            Assert.Equal(0, panel.HitCount);
            foreach (GesturePoint point in points)
            {
                // Each point is passed 7 px off center. At that distance every point scores 25.
                Engine.Pointer(center + (Vector2)point.transform.localPosition + new Vector2(7f, 0f), TouchPhase.Moved);
                Engine.Run(0.1f);
            }
            Engine.Pointer(center, TouchPhase.Ended);
            Engine.Frame();
            Assert.True(panel.AllHit);
            Assert.Equal(GesturePanel.GesturePanelState.COMPLETE, panel.state);
            // Each hit point adds 25, so the total is 25 times the point count.
            Assert.Equal((25 * points.Length).ToString(), panel._ScoreLabel.text);
        }

        [Fact]
        public void MiniGamePanelShowsTheLargestRewardAndRaisesPlayAndClose()
        {
            MiniGamePanel panel = Resources.FindObjectsOfTypeAll<MiniGamePanel>()[0];
            int played = 0;
            panel.OnClickPlay += () => played++;
            panel.Show(false);
            Engine.Frame();
            // Of the rewards offered, the largest is shown, with a thousands separator.
            Assert.Equal("2,500", panel._CashRewardWidget._Label.text);
            Assert.Equal("5", panel._FreeKickCostWidget._Label.text);
            Host.Execute("click UIRoot/MiniGamePanel/PlayButton");
            Assert.Equal(1, played);
            Host.Execute("click UIRoot/MiniGamePanel/CloseButton");
            Assert.False(panel.isShown);
        }
    
        [Fact]
        public void MatchHudShowsTheRoundsObjectivesTheScoreAndFeedbackAsShotsGoIn()
        {
            // Four seconds after Play, the match has started and the objectives popup is up.
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            UiObjectivePanel popup = Find<UiObjectivePanel>();
            UiTargetObjective hud = Find<UiTargetObjective>();
            ShotFeedbackPanel feedback = Find<ShotFeedbackPanel>();
            Assert.True(popup.isShown);
            // The round needs 2 goals, shown both in the popup and in the HUD's first objective
            // box.
            Assert.Equal("2", popup._Objective_1_Label.text);
            Assert.Equal("2", hud._TableObjectives._Objectives[0]._Label.text);
            Assert.Equal("600", hud.GetComponentInChildren<TargetScorePanel>().targetScoreLabel.text);

            Run(Corner, "wait 0.8");
            Assert.Equal("1", hud._TableObjectives._Objectives[0]._Label.text);
            // After one corner goal, 1 goal remains, and the score is zero-padded to four digits.
            Assert.Equal("0300", hud._Score.text);
            Assert.Equal("Goal!", feedback.goalLabel.text);
            Assert.Equal("+300", Object.FindObjectOfType<ScoreParticles3D>()._ScoreLabel.text);
            // One of three shots has been taken, and the label carries its colour prefix.
            Assert.Equal("[ffffff]1 / 3", Find<ShotRecordPanel>().scoreLabel.text);
            Assert.Contains("GoalText label=\"Goal!\"", Screen());

            Run("wait 1.2", Wide, "wait 2");
            // A missed shot shows one of three messages, so any of them passes.
            Assert.Contains(feedback.missLabel.text, new[] { "Miss!", "Try again!", "Oops!" });
            Assert.False(popup.isShown);
            Assert.False(feedback.successObject.activeSelf);
        }

        [Fact]
        public void RoundPopupTellsARoundCompletedAndTheNextRoundsObjectivesFollow()
        {
            // A zero-score result with no balls earned is saved before playing.
            StageManager.Instance.SaveMatchResult(StageManager.GetMatch(), 0, new bool[3]);
            // After the objectives popup closes, a single corner goal completes round 1.
            Run("click UIRoot/MainMenu/PlayButton", "wait 4", "wait 3", Corner, "wait 1");
            BonusPopUp bonus = Find<BonusPopUp>();
            Assert.True(bonus.isShown);
            Assert.Equal("Round 1 completed", bonus._ObjectiveCompleted.text);
            Run("wait 1.5");
            // The bonus popup hides after 1.5 s, and the objectives popup returns for round 2.
            Assert.False(bonus.isShown);
            UiObjectivePanel popup = Find<UiObjectivePanel>();
            Assert.True(popup.isShown);
            Assert.Equal("2", popup._RoundWidget._Label.text);
        }

        [Fact]
        public void ObjectivesPopupHidesTheEarlierHintForARoundOfStarsFirst()
        {
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            UiObjectivePanel popup = Find<UiObjectivePanel>();
            Assert.True(popup._InfoWidget.gameObject.activeSelf);
            RoundData round = QuestManager.Instance.GetRoundData();
            // The round data is changed in place to a stars-only round before the popup is shown
            // again.
            round._Goals = 0;
            round._CollectStarsCount = 2;
            popup.Hide(false);
            popup.Show(false);
            Assert.Equal("2", popup._Objective_1_Label.text);
            // A stars-only round hides the info hint that the goal round showed.
            Assert.False(popup._InfoWidget.gameObject.activeSelf);
        }

        [Fact]
        public void MultiplierBadgeShowsAfterThreeGoalsInARow()
        {
            Animation badge = Find<MultiplierPanel>()._Multiplier.GetComponent<Animation>();
            Run("click UIRoot/MainMenu/PlayButton", "wait 4", Corner, "wait 2", Corner, "wait 2");
            // Two goals in a row play the "OriginalP" animation, and a third switches it to "2X".
            Assert.True(badge.IsPlaying("OriginalP"));
            Run(Corner, "wait 1");
            Assert.True(badge.IsPlaying("2X"));
        }

        [Fact]
        public void ClimaxShotShowsThePowerShotBadgeAndItsTutorialUntilTapped()
        {
            // The tutorials are marked incomplete so that the power-shot tutorial can appear.
            TutorialManager._TutorialsComplete = false;
            Run("click UIRoot/MainMenu/PlayButton", "wait 4", Corner, "wait 2", Corner, "wait 2.8");
            Assert.True(Find<UiTargetObjective>()._PowerShot.gameObject.activeSelf);
            // The power-shot badge and its tutorial appear on this shot, 2.8 s after the second
            // goal.
            Assert.True(TutorialManager.Instance.IsTutorialActive);
            // Tapping the tutorial panel ends the tutorial and hides the panel.
            Run("click UIRoot/TutorialPanel");
            Assert.False(TutorialManager.Instance.IsTutorialActive);
            Assert.False(GuiManager.Instance.tutorialPanel.isShown);
        }

        [Fact]
        public void BoosterSlotBuysWithItsCurrencyAndRefusesWithoutEnough()
        {
            UserData.pInstance.SoftCurrency = 150;
            UserData.pInstance.HardCurrency = 4;
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            // The retake costs 5 hard currency, and the player holds only 4.
            Assert.Equal("5", Find<MulliganPanel>().priceLabel.text);
            Run(Slot + "1/Booster");
            Assert.True(PowerupManager.PowerupIsActive(PowerupType.GoldenBall));
            // The golden ball costs 100 soft currency: 150 → 50.
            Assert.Equal(50, UserData.pInstance.SoftCurrency);

            Run(Slot + "2/Booster");
            Assert.False(PowerupManager.PowerupIsActive(PowerupType.Retake));
            // The retake is refused and the hard currency stays at 4.
            Assert.Equal(4, UserData.pInstance.HardCurrency);
        }

        [Fact]
        public void RetakeShowsItsPriceWithTheCashIconForHardCurrency()
        {
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            MulliganPanel retake = Find<MulliganPanel>();
            Assert.True(retake.priceLabel.gameObject.activeSelf);
            // Hard-currency prices show the cash icon rather than the crowns icon.
            Assert.True(retake._CashIcon.gameObject.activeSelf);
            Assert.False(retake.crownsIcon.gameObject.activeSelf);
        }

        [Fact]
        public void SlotsLockWhenUnaffordableOrActiveAndOwnedChargesGoFirstForFree()
        {
            UserData.pInstance.SoftCurrency = 0;
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            PowerupSlot golden = Find<PowerUpPanel>()._PowerUpSlots[0];
            Assert.Equal(PowerupType.GoldenBall, golden.type);
            // With no soft currency the golden ball slot is greyed out and cannot be bought.
            Assert.Equal(Color.grey, golden._LockedWidget._Sprite.color);
            Assert.False(BoosterManager.Purchase(PowerupType.GoldenBall, golden._Price));

            // One owned charge makes the slot free and unlocked.
            UserData.pInstance.PlayerOwnedItems["GoldenBall"] = "1";
            golden.UpdateUI();
            Assert.Equal(Color.white, golden._LockedWidget._Sprite.color);
            Assert.Equal(0, golden._Price);
            Assert.Equal("1", golden._Charges.text);
            // The owned charge is used first, bringing the quantity to 0. The slot greys out
            // again, since the currency is still 0.
            Run(Slot + "1/Booster");
            Assert.True(PowerupManager.PowerupIsActive(PowerupType.GoldenBall));
            Assert.Equal(0, BoosterManager.GetQuantityForItem(PowerupType.GoldenBall));
            Assert.Equal(Color.grey, golden._LockedWidget._Sprite.color);
            Assert.Equal(200, BoosterManager.GetMinCostDetailsFor(PowerupType.GoldenBall)._Amount);
        }

        [Fact]
        public void ObjectiveBoxesFollowGoalsScoreStarsThenCollectibles()
        {
            UiTargetObjective hud = Find<UiTargetObjective>();
            List<QuestCollectData> items = new List<QuestCollectData> { new QuestCollectData { _Type = CollectibleType.STUDS, _CollectCount = 2 } };
            hud.SetObjectives(0, 300, 2, items);
            // A zero goal count gets no box, so the three boxes show score, stars and the
            // collectible, in that order.
            Assert.Equal(new[] { "Pele", "3-yellowBallIcon-MEDIUM", "Icon_STUDS" }, hud._TableObjectives._Objectives.Select(o => o._Sprite.spriteName));
            hud.SetObjectives(1, 0, 0, items);
            Assert.Equal(new[] { "PrizeSignedBallSmall", "Icon_STUDS" }, hud._TableObjectives._Objectives.Take(2).Select(o => o._Sprite.spriteName));
            // With score and stars at zero, only the goal box and the collectible are used, and
            // the third box is hidden.
            Assert.False(hud._TableObjectives._Objectives[2].gameObject.activeSelf);
        }

        [Fact]
        public void ObjectivesPanelShownAgainHearsEachGoalAndMissOnce()
        {
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            UiTargetObjective hud = Find<UiTargetObjective>();
            hud.Hide(false);
            hud.Show(false);
            // Hiding and showing the panel again must leave exactly two handlers on Goal's static
            // events, not four.
            Assert.Equal(2, Handlers(hud, typeof(Goal)));
        }

        [Theory]
        [InlineData("Objectives")]
        [InlineData("ShotFeedback")]
        [InlineData("Multiplier")]
        [InlineData("Boosters/Retake")]
        public void HudPanelsLeaveTheMatchEventsWhenDestroyed(string path)
        {
            Run("click UIRoot/MainMenu/PlayButton", "wait 4");
            GuiPanel panel = Find("UIRoot/Hud/" + path).GetComponent<GuiPanel>();
            // Static event sources are given as types and instance sources as objects, matching
            // how Handlers reads each kind.
            object[] sources = { typeof(ScenarioLogic), typeof(MatchLogic), typeof(Goal), typeof(UiObjectivePanel), TutorialManager.Instance, Object.FindObjectOfType<MatchLogic>().scenarioLogic };
            // The panel must be subscribed to at least one event before it is destroyed, or the
            // check after would prove nothing.
            Assert.NotEqual(0, Handlers(panel, sources));
            Object.Destroy(panel.gameObject);
            // One frame lets the destroy take effect before the events are counted again.
            Engine.Frame();
            Assert.Equal(0, Handlers(panel, sources));
        }

        [Fact]
        public void StreakCountShowsOnItsStreaksOnly()
        {
            ShotFeedbackPanel feedback = Find<ShotFeedbackPanel>();
            feedback.Show(false);
            StageManager.matchStateData.goalStreak = 3;
            feedback.HandleOnGoal();
            // A streak of 3 shows the streak badge, and a streak of 4 hides it.
            Assert.True(feedback.streakObject.activeSelf);
            Assert.Equal("3", feedback.streakCountLabel.text);
            StageManager.matchStateData.goalStreak = 4;
            feedback.HandleOnGoal();
            Assert.False(feedback.streakObject.activeSelf);
        }
    }
}
