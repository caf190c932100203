using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The match HUD, boosters, stage cards and mini-games, in the scene play builds.</summary>
    public class HudTests : SceneTest
    {
        private readonly StringWriter mOutput = new StringWriter();
        private readonly GameHost mHost;

        public HudTests()
        {
            PlayerPrefs.DeleteAll();
            SceneBuilder.BuildStartup();
            if (StageManager.Instance == null || !StageManager.Instance)
            {
                SceneBuilder.Create<StageManager>("StageManager");
            }
            Engine.Frame();
            mHost = new GameHost(mOutput);
        }

        private string Screen()
        {
            mOutput.GetStringBuilder().Clear();
            mHost.Execute("screen");
            return mOutput.ToString();
        }

        private static void PlayCareerMatch(int balls)
        {
            StageManager.currentMatch = StageManager.CurrentStageMatchInfo.Length;
            StageManager.Instance.SaveMatchResult(StageManager.GetMatch(), 100, new[] { balls > 0, balls > 1, balls > 2 });
        }

        [Fact]
        public void StageCardsShowLockAndProgressAndUnlockAsMatchesArePlayed()
        {
            UiStageSelection.Instance.ShowStageSelection(States.CareerMap);
            UiStageInfo[] cards = UiStageSelection.Instance._Grid.GetComponentsInChildren<UiStageInfo>();
            Assert.Equal(new[] { "TUILLA", "GIJON", "ZARAGOZA" }, cards.Select(c => c.pStageData._Name));
            Assert.Equal("0/6", cards[0]._StarsAchieved.text);
            Assert.True(cards[1]._UnlockedStageWidget.gameObject.activeSelf);
            Assert.Equal("0/3 balls to unlock", cards[1]._StarsAchieved.text);
            Assert.Contains("value=0", Screen());

            PlayCareerMatch(3);
            UiStageSelection.Instance.ShowStageSelection(States.CareerMap);
            Assert.Equal("3/6", cards[0]._StarsAchieved.text);
            Assert.Equal(0.5f, cards[0]._ProgressBar.value);
            Assert.Equal("3/3 balls to unlock", cards[1]._StarsAchieved.text);

            PlayCareerMatch(1);
            UiStageSelection.Instance.ShowStageSelection(States.CareerMap);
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
            Engine.Pointer(center + (Vector2)points[1].transform.localPosition, TouchPhase.Began);
            Engine.Run(0.1f);
            Assert.Equal(0, panel.HitCount);
            foreach (GesturePoint point in points)
            {
                Engine.Pointer(center + (Vector2)point.transform.localPosition + new Vector2(7f, 0f), TouchPhase.Moved);
                Engine.Run(0.1f);
            }
            Engine.Pointer(center, TouchPhase.Ended);
            Engine.Frame();
            Assert.True(panel.AllHit);
            Assert.Equal(GesturePanel.GesturePanelState.COMPLETE, panel.state);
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
            Assert.Equal("2,500", panel._CashRewardWidget._Label.text);
            Assert.Equal("5", panel._FreeKickCostWidget._Label.text);
            mHost.Execute("click UIRoot/MiniGamePanel/PlayButton");
            Assert.Equal(1, played);
            mHost.Execute("click UIRoot/MiniGamePanel/CloseButton");
            Assert.False(panel.isShown);
        }
    }
}
