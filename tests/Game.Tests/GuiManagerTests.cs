/*
 * Drives the GUI manager and the lives-refill panel through simulated clicks and key presses,
 * checking their effects on energy, currencies and saved data. The constructor builds the startup
 * scene, runs one frame and keeps a reference to the lives panel. ShowLives then prepares a known
 * energy level before each panel test. Commands go through a GameHost whose output is discarded.
 * Tests that change static switches such as the pause count or paid test purchases restore them in
 * finally blocks, so a failing test does not affect later ones.
 */
using System;
using System.IO;
using Play;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class GuiManagerTests : SceneTest
    {
        /// <summary>
        /// Output goes to a StringWriter that is never read, because these tests assert on objects
        /// rather than on host text.
        /// </summary>
        private readonly GameHost mHost = new GameHost(new StringWriter());
        private readonly LivesRefillPanel mLives;

        public GuiManagerTests()
        {
            // The scene must exist and have run a frame before the lives panel can be taken from
            // GuiManager.Instance.
            SceneBuilder.BuildStartup();
            Engine.Frame();
            mLives = GuiManager.Instance._BuyLivesPanel;
        }

        private static EnergyData Energy
        {
            // Always reads through UserData.pInstance, so each access sees the current user data
            // rather than a copy held by the test.
            get { return UserData.pInstance.energyData; }
        }

        /// <summary>Sets the energy, shows the lives panel and runs a frame (its Start).</summary>
        private void ShowLives(int energy)
        {
            Energy.energyCount = energy;
            // A minimum end time lies in the past, so unlimited energy is off and the panel shows
            // the real count.
            Energy.unlimitedEndTime = DateTime.MinValue;
            mLives.Show(true);
            Engine.Frame();
        }

        [Fact]
        public void TransitionPanelStaysUpUntilEveryShowIsHidden()
        {
            GameObject panel = GuiManager.Instance._TransitionPanel.gameObject;
            // Shows are counted: two shows need two hides. After the first hide, a second of
            // updates must still leave the panel up.
            GuiManager.ShowTransitionPanel();
            GuiManager.ShowTransitionPanel();
            GuiManager.HideTransitionPanel();
            Engine.Run(1f);
            Assert.True(panel.activeSelf);

            GuiManager.HideTransitionPanel();
            Engine.Run(1f);
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void EachFeedbackLabelGoesWhenItsOwnTweenEnds()
        {
            UILabel template = SceneBuilder.Create<UILabel>("Feedback", null, l => l.gameObject.AddComponent<TweenAlpha>());
            template.gameObject.SetActive(false);
            GameObject parent = new GameObject("Parent");
            // Both labels are cloned from one inactive template under the same parent, so each one
            // must track its own tween.
            GuiManager.Instance.ShowFeedbackLabel(parent, template, "first");
            Engine.Run(0.5f);
            GuiManager.Instance.ShowFeedbackLabel(parent, template, "second");
            // At 1.2 s the first label is gone while the second, only 0.7 s old, remains. Each
            // label's lifetime therefore falls between 0.7 s and 1.2 s.
            Engine.Run(0.7f);
            Assert.Equal(new[] { "second" }, System.Array.ConvertAll(parent.GetComponentsInChildren<UILabel>(), l => l.text));
            // At 1.2 s old the second label is gone too, leaving the parent with no labels.
            Engine.Run(0.5f);
            Assert.Empty(parent.GetComponentsInChildren<UILabel>());
        }

        [Fact]
        public void PurchaseConfirmationRunsOkOrCancelAndHides()
        {
            PurchaseConfirmationPanel panel = GuiManager.Instance.purchaseConfirmationPanel;
            int ok = 0, cancel = 0;
            GuiManager.Instance.ShowPurchaseConfirmation("Golden ball", 30, () => ok++, () => cancel++);
            Engine.Frame();
            Assert.Equal("Golden ball", panel.lblItemName.text);
            Assert.Equal("30", panel.lblOkayText.text);
            mHost.Execute("click UIRoot/PurchaseConfirmationPanel/btnOkay");
            // Ok runs only the ok callback, once, and the panel deactivates.
            Assert.Equal((1, 0), (ok, cancel));
            Assert.False(panel.gameObject.activeSelf);

            GuiManager.Instance.ShowPurchaseConfirmation("Golden ball", 30, () => ok++, () => cancel++);
            // Escape counts as cancel on an open confirmation.
            mHost.Execute("key Escape");
            Assert.Equal((1, 1), (ok, cancel));
            Assert.False(panel.isShown);

            // Cancelling when nothing is shown must not run the earlier cancel callback a second
            // time.
            GuiManager.Instance.CancelPurchaseConfirmation();
            Assert.Equal(1, cancel);
        }

        [Fact]
        public void FullRefillIsPricedByTheEnergyAndPaidInHardCurrency()
        {
            ShowLives(1);
            // The cost is 5 per missing life: at 1 of 5 lives, 4 are missing, so it costs 20. At 3
            // lives it costs 10.
            Assert.Equal("20", mLives._FullLivesCostLabel.text);
            Assert.StartsWith("+1 in ", mLives._RefillingTimerLabel.text);
            // AddCurrency takes a delta, so adding 25 minus the balance sets the hard currency to
            // exactly 25.
            UserData.AddCurrency(CurrencyType.HardCurrency, 25 - UserData.pHardCurrency);
            int soft = UserData.pInstance.SoftCurrency;

            mHost.Execute("click UIRoot/LivesPanel/_FullLivesBtn");
            Assert.Equal(5, EnergyManager.GetInstance().EnergyCount);
            // Paying 20 from 25 leaves 5, and the soft currency must stay untouched.
            Assert.Equal(5, UserData.pHardCurrency);
            Assert.Equal(soft, UserData.pInstance.SoftCurrency);
            Assert.Equal("5", mLives._EnergyAvailable.text);
        }

        [Fact]
        public void PausedLivesPanelDrivesTheEnergyCountdownTwiceASecond()
        {
            ShowLives(3);
            int countdowns = 0;
            EnergyManager energy = EnergyManager.GetInstance();
            energy.EnergyRefillCountdown += seconds => countdowns++;
            // With the manager disabled, only the paused panel can raise the countdown event.
            energy.enabled = false;
            // Setting the static pause count to 1 puts the game in a paused state, and the finally
            // block puts it back to 0.
            PauseManager.PauseCallCount = 1;
            try
            {
                Engine.Run(1f);
            }
            finally
            {
                PauseManager.PauseCallCount = 0;
            }
            // Two or three calls in one second means a tick every half second, allowing for where
            // the first tick falls.
            Assert.InRange(countdowns, 2, 3);
        }

        [Fact]
        public void DestroyedLivesPanelNoLongerHearsTheEnergy()
        {
            ShowLives(3);
            UILabel available = mLives._EnergyAvailable;
            // The label is kept before the destroy, so its text can be checked after the panel is
            // gone.
            UnityEngine.Object.Destroy(mLives.gameObject);
            Engine.Frame();
            EnergyManager.GetInstance().AddEnergy(1, false, true);
            // The label stays at "3" after energy is added, which shows the destroyed panel
            // stopped listening for energy changes.
            Assert.Equal("3", available.text);
        }

        [Fact]
        public void FullRefillWithoutEnoughHardCurrencyOpensThePurchasePanelInstead()
        {
            ShowLives(3);
            Assert.Equal("10", mLives._FullLivesCostLabel.text);
            // 9 is one short of the 10 needed at 3 lives, so nothing is charged or granted and the
            // purchase panel opens instead.
            UserData.AddCurrency(CurrencyType.HardCurrency, 9 - UserData.pHardCurrency);

            mHost.Execute("click UIRoot/LivesPanel/_FullLivesBtn");
            Assert.Equal(3, Energy.energyCount);
            Assert.Equal(9, UserData.pHardCurrency);
            Assert.True(PurchaseManager.Instance._PurchasePanel.isShown);
        }

        [Fact]
        public void StorePurchaseIsDeclinedAndGivesNoEnergy()
        {
            ShowLives(2);
            // Store prices come as preformatted strings.
            Assert.Equal("$1.99", mLives._UnlimitedLivesCostLabel.text);

            mHost.Execute("click UIRoot/LivesPanel/_UnlimitedBuyBtn");
            // The store purchase is not paid, so it fails, the energy stays at 2 and the lives
            // panel stays open.
            Assert.Equal(2, Energy.energyCount);
            Assert.Equal("purchase_failed", GuiManager.Instance.popupPanel._Message.text);
            Assert.True(mLives.isShown);
        }

        [Fact]
        public void PaidStorePurchasesGiveTheirEnergyAndAreKept()
        {
            ShowLives(2);
            // Test purchases are marked as paid only inside this try block, and the finally block
            // turns the flag off.
            StoreController.pTestPurchasesPaid = true;
            try
            {
                mHost.Execute("click UIRoot/LivesPanel/_UnlimitedBuyBtn");
                // The unlimited product adds 200 lives to the 2 already held.
                Assert.Equal(202, Energy.energyCount);
                Assert.False(mLives.isShown);
                Assert.Equal("purchase_success", GuiManager.Instance.popupPanel._Message.text);
                // The product id is found among purchases made within the last 1 unit of time.
                Assert.Equal("hearts_unlimited", UserData.pInstance.PurchaseHistroy.GetPurchasesWithinTheLast(1)[0]._ProductId);

                ShowLives(2);
                mHost.Execute("click UIRoot/LivesPanel/_UnlimitedIIBuyBtn");
                Assert.True(EnergyManager.GetInstance().pIsUnlimitedEnergyOn);
                // The second product turns on unlimited energy and writes 1 under the
                // in-app-purchased key.
                Assert.Equal(1, UserData.GetInt(UiPurchase.InAppPurchasedKey, 0));
            }
            finally
            {
                StoreController.pTestPurchasesPaid = false;
            }
        }

        [Fact]
        public void WatchingTheVideoAdGivesItsRewardOnCollect()
        {
            // Clearing the last-refill stamp removes any daily cap left over from earlier runs.
            UserData.RemoveKey("LastVidEnergyRefill");
            ShowLives(3);
            mHost.Execute("click UIRoot/LivesPanel/_WatchAd");
            Assert.True(GuiManager.Instance._VideoRewardPopupPanel.isShown);
            Assert.Equal("Thanks for watching! Here is your reward", GuiManager.Instance._VideoRewardPopupPanel._MessageLabel.text);
            // The reward is not given on watching, only when the popup's collect button is
            // pressed.
            Assert.Equal(3, Energy.energyCount);

            mHost.Execute("click UIRoot/VideoRewardPopup/_CollectButton");
            Assert.Equal(4, Energy.energyCount);
            Assert.Equal(1, UserData.GetInt("VidEnergyRefillCount", 0));
            // One refill today is still under the cap, so the button stays enabled.
            Assert.True(mLives._WatchAd.isEnabled);
        }

        [Fact]
        public void VideoAdIsOffAtTheDailyCapAndAtFullEnergy()
        {
            UserData.AddData("LastVidEnergyRefill", ServerTime.pCurrentTime.ToString());
            // Three refills stamped now put the ad at its daily cap, so the button is disabled.
            UserData.AddData("VidEnergyRefillCount", 3);
            ShowLives(3);
            Assert.False(mLives._WatchAd.isEnabled);

            // Moving the stamp back a day lifts the cap even though the count is still 3. Hiding
            // the panel first makes the next ShowLives run its setup again.
            UserData.AddData("LastVidEnergyRefill", ServerTime.pCurrentTime.AddDays(-1).ToString());
            mLives.Hide(false);
            ShowLives(3);
            Assert.True(mLives._WatchAd.isEnabled);

            mLives.Hide(false);
            // At 5 lives, the maximum, the ad is disabled regardless of the cap.
            ShowLives(5);
            Assert.False(mLives._WatchAd.isEnabled);
        }

        [Fact]
        public void SocialConnectRewardIsOfferedOnceAndPaidOnCollect()
        {
            // Both the link flag and the rewarded flag are cleared, so the reward is offered.
            PlayerPrefs.DeleteKey("FB_Linked");
            UserData.pInstance.FBConnectRewarded = false;
            int soft = UserData.pInstance.SoftCurrency;
            GuiManager.ShowConnectedToFBMessage();
            Engine.Frame();
            RewardPopupPanel popup = GuiManager.Instance._OverlayPanels.GetComponentInChildren<RewardPopupPanel>();
            Assert.Equal("20", popup._RewardValue.text);

            mHost.Execute("click UIRoot/GuiManager/_OverlayPanels/Panel - RewardPopUp(Clone)/_CollectButton");
            Engine.Frame();
            Assert.Equal(soft + 20, UserData.pInstance.SoftCurrency);
            Assert.True(UserData.pInstance.FBConnectRewarded);
            // The popup is destroyed after collecting, so Unity's object check makes it compare as
            // false.
            Assert.False(popup);

            GuiManager.ShowConnectedToFBMessage();
            // A second connect message shows no popup, because the reward has already been given.
            Assert.Null(GuiManager.Instance._OverlayPanels.GetComponentInChildren<RewardPopupPanel>());
        }

        [Fact]
        public void EnergyRecoversOneLifeEachHalfHourUpToTheMaximum()
        {
            double countdown = -1;
            EnergyManager.GetInstance().EnergyRefillCountdown += seconds => countdown = seconds;
            Energy.energyCount = 2;
            // After 65 minutes, two full half hours have passed, so 2 lives become 4. The next
            // life then has 30 - 5 = 25 minutes to go, which falls inside the checked 1440–1500 s
            // range.
            Energy.lastRecoverTime = ServerTime.pCurrentTime.AddMinutes(-65);
            Engine.Frame();
            Assert.Equal(4, Energy.energyCount);
            Assert.InRange(countdown, 24 * 60, 25 * 60);
            // The new count must also be written to the saved "UserData" string in PlayerPrefs.
            Assert.Contains("\"energyCount\":4", PlayerPrefs.GetString("UserData"));

            // Ten hours would give 20 lives, but the count is capped at 5.
            Energy.lastRecoverTime = ServerTime.pCurrentTime.AddHours(-10);
            Engine.Frame();
            Assert.Equal(5, Energy.energyCount);
        }
    }
}
