/*
 * Plays the free-kick mini-game from the main menu with saved data cleared and fixed chances. Each
 * test checks goals, the reward and saved currency, the wait and its paid retry, or the paid
 * continue after a miss. Chances reaches into FreeKickManager's private data by reflection, so it
 * must run after Boot and before Play for the shots to use it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Play;
using SelneRa;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The free-kick mini-game as play builds it: goes of goals and misses, continues, the wait and the retry cost.</summary>
    public class FreeKickTests : SceneTest
    {
        private const string Corner = "swipe 640 100 800 330 0.3";
        private const string AtKeeper = "swipe 640 100 640 300 0.3";
        private const string Play = "click UIRoot/MiniGamePanel/PlayButton";

        public FreeKickTests()
        {
            // Clearing PlayerPrefs first stops a go or a wait saved by another test from carrying
            // over.
            PlayerPrefs.DeleteAll();
            Boot();
        }

        /// <summary>Sets every stage's chances (percent) of the shot going in and of the keeper saving it.</summary>
        private static void Chances(int inGoes, int inSaves)
        {
            FreeKickMiniGameData data = (FreeKickMiniGameData)typeof(FreeKickManager).GetField("mData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(FreeKickManager.Instance);
            // Each stage gets a two-entry list, chance of going in first and chance of a save
            // second; Chances(100, 0) makes every shot a goal.
            data.MiniGameCard.ForEach(card => card.StageData.ForEach(stage => stage.Probability = new List<int> { inGoes, inSaves }));
        }

        private static string State
        {
            get { return BullyFSM.pInstance.current.name; }
        }

        [Fact]
        public void AGoOfGoalsPaysTheCardsRewardThenPlayWaitsOrCostsTheRetry()
        {
            Chances(100, 0);
            Run("click UIRoot/MainMenu/FreeKickButton", Play, "wait 4");
            Assert.Equal(States.SinglePlayer, State);
            Assert.Equal(MatchData.Type.FREEKICK, StageManager.CurrentMatchType);
            Run(AtKeeper, "wait 2");
            Assert.Equal(1, StageManager.matchStateData.goals);
            Run(Corner, "wait 2");
            // Two goals end the go: play is back at the menu, and the saved UserData holds 2500
            // soft currency.
            Assert.Equal(States.MainMenu, State);
            Assert.Contains("\"SoftCurrency\":2500", PlayerPrefs.GetString("UserData"));

            MiniGamePanel panel = Resources.FindObjectsOfTypeAll<MiniGamePanel>()[0];
            Run("click UIRoot/MainMenu/FreeKickButton", "wait 1");
            Assert.True(panel._FreeKickCostWidget.gameObject.activeSelf);
            // Right after a go, the next free one is just under four hours away, so Play costs
            // hard currency.
            Assert.StartsWith("Next free kick in 03:59:5", panel._FreekickTimer._Label.text);
            Run(Play);
            Assert.True(PurchaseManager.Instance._PurchasePanel.isShown);
            Assert.Equal(States.MainMenu, State);
            Run("Currency HardCurrency 6", Play);
            // Going from 6 hard currency down to 1 shows that the retry costs 5.
            Assert.Equal(1, UserData.pInstance.HardCurrency);
            Assert.Equal(States.SinglePlayer, State);
        }

        [Fact]
        public void AGoOpensNoObjectivesPopupNorCountsACareerAttempt()
        {
            Run("click UIRoot/MainMenu/FreeKickButton", Play, "wait 4");
            Assert.False(Find("UIRoot/Hud/ObjectivesPopup").GetComponent<UiObjectivePanel>().isShown);
            Assert.Equal(0, UserData.pInstance.TotalCareerAttempts);
            // A free-kick go leaves the career attempt counts untouched.
            Assert.Empty(Data.Persistent._LevelAttempts);
        }

        [Fact]
        public void AMissOffersAPaidContinueElseTheGoEndsWithTheConsolation()
        {
            Chances(0, 100);
            Run("Currency HardCurrency 5", "click UIRoot/MainMenu/FreeKickButton", Play, "wait 4", Corner, "wait 2");
            PurchaseConfirmationPanel offer = UnityEngine.Object.FindObjectOfType<PurchaseConfirmationPanel>();
            Assert.Equal("5", offer.lblOkayText.text);
            Run("click UIRoot/PurchaseConfirmationPanel/btnOkay", "wait 1");
            // The continue offer is priced 5; taking it with exactly 5 leaves 0, and the next
            // swipe is accepted.
            Assert.Equal(0, UserData.pInstance.HardCurrency);
            Assert.True(UnityEngine.Object.FindObjectOfType<ScenarioLogic>().AcceptingSwipes);
            Run(Corner, "wait 2", "click UIRoot/PurchaseConfirmationPanel/btnOkay");
            // With nothing left, the second offer's okay opens the store instead. The go ends with
            // 50 soft currency, and the next free kick is about four hours off.
            Assert.True(PurchaseManager.Instance._PurchasePanel.isShown);
            Assert.Equal(States.MainMenu, State);
            Assert.Equal(50, UserData.pInstance.SoftCurrency);
            Assert.True(UserData.pInstance.FreeKickReadyTime > DateTime.UtcNow.AddHours(3.9));
        }
    }
}
