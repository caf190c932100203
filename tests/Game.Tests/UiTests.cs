/*
 * Drives UI components through the startup scene using a GameHost that runs text commands such as
 * "screen", "click <path>" and "swipe", and writes replies to a StringWriter. Other steps set
 * components up directly and advance time with Engine.Frame, Engine.Run and Engine.Pointer. The
 * constructor builds the scene and runs one frame before any test creates objects or issues
 * commands. Each test then checks visible state: active flags, colours, label text, sprite names,
 * collider flags and callback counts.
 */
using System.IO;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class UiTests : SceneTest
    {
        /// <summary>
        /// Collects everything the host prints, so replies such as the "screen" listing can be
        /// checked by substring.
        /// </summary>
        private readonly StringWriter mOutput = new StringWriter();
        private readonly GameHost mHost;

        public UiTests()
        {
            SceneBuilder.BuildStartup();
            // One frame runs before the host exists, so the scene's objects have started before
            // commands reach them by path.
            Engine.Frame();
            mHost = new GameHost(mOutput);
        }

        [Fact]
        public void EulaAgreeClickedOnScreenCallsBackOnceAndHidesThePanel()
        {
            // Resources.FindObjectsOfTypeAll also returns inactive objects, so the panel is found
            // even while it is hidden.
            EulaPanel eula = Resources.FindObjectsOfTypeAll<EulaPanel>()[0];
            int agreed = 0;
            eula.ShowEula(true, () => agreed++);
            mHost.Execute("screen");
            Assert.Contains("EulaPanel [panel, shown]", mOutput.ToString());

            mHost.Execute("click UIRoot/EulaPanel/agreeButton");
            Assert.Equal(1, agreed);
            Assert.False(eula.gameObject.activeSelf);

            // The panel is shown again and its button reactivated, but the count stays at one. The
            // callback given to ShowEula fires only once.
            eula.Show(true);
            eula.agreeButton.SetActive(true);
            mHost.Execute("click UIRoot/EulaPanel/agreeButton");
            Assert.Equal(1, agreed);
        }

        [Fact]
        public void StoreOpenedByARefusedRefillClosesWithItsCloseButton()
        {
            // With no hard currency and one energy taken away, pressing the full-lives refill
            // opens the purchase panel.
            UserData.pInstance.HardCurrency = 0;
            EnergyManager.GetInstance().AddEnergy(-1, false, true);
            mHost.Execute("click UIRoot/TopBar/_EnergyBtn");
            mHost.Execute("click UIRoot/LivesPanel/_FullLivesBtn");
            Assert.True(PurchaseManager.Instance._PurchasePanel.isShown);
            mHost.Execute("click UIRoot/PurchasePanel/CloseButton");
            Assert.False(PurchaseManager.Instance._PurchasePanel.isShown);
        }

        [Fact]
        public void InGameTransitionHidesOnlyWhenItsOutAnimationEnds()
        {
            DVTransitionPanel panel = GuiManager.Instance._InGameTransitionPanel;
            int inDone = 0;
            panel.OnAnimationInComplete = () => inDone++;
            // The in animation finishes within 0.6 s, and its completion callback fires exactly
            // once.
            panel.Show(true);
            Engine.Run(0.6f);
            Assert.Equal(1, inDone);

            // After Hide, the panel is still active at 0.3 s and inactive by 0.6 s. Hiding
            // therefore waits for the out animation to end, not for the Hide call.
            panel.Hide(true);
            Engine.Run(0.3f);
            Assert.True(panel.gameObject.activeSelf);
            Engine.Run(0.3f);
            Assert.False(panel.gameObject.activeSelf);
            Assert.False(panel.isShown);
        }

        [Fact]
        public void TouchOnAButtonTintsItWhileHeldAndClicksIt()
        {
            // The 100 by 100 collider makes the touch at 660,340 land on the button and the one at
            // 800,340 miss it.
            GuiButton button = SceneBuilder.Create<GuiButton>("Button", GameObject.Find("UIRoot").transform, b => b.GetComponent<BoxCollider>().size = new Vector3(100f, 100f, 0f));
            int clicks = 0;
            button.OnClicked += b => clicks++;
            // A frame passes before the first touch, so the new button is in place to receive it.
            Engine.Frame();

            Engine.Pointer(new Vector2(660f, 340f), TouchPhase.Began);
            Engine.Frame();
            // While the touch is held, both the sprite and the label take their down tints.
            // Release restores white and counts one click.
            Assert.Equal(button.spriteDownColorTint, button.sprite.color);
            Assert.Equal(button.labelDownColorTint, button.label.color);
            Engine.Pointer(new Vector2(660f, 340f), TouchPhase.Ended);
            Engine.Frame();
            Assert.Equal(Color.white, button.sprite.color);
            Assert.Equal(1, clicks);

            // A full press and release outside the collider adds no click.
            Engine.Pointer(new Vector2(800f, 340f), TouchPhase.Began);
            Engine.Frame();
            Engine.Pointer(new Vector2(800f, 340f), TouchPhase.Ended);
            Engine.Frame();
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void ButtonWithALabelAndNoSpriteGetsItsLabelColourBackOnRelease()
        {
            // The object is built inactive, so the label and the empty sprite names are set before
            // the button's start-up code runs on activation. The label colour read just before
            // activation is the value expected after a click.
            GameObject go = new GameObject("Button");
            go.SetActive(false);
            go.transform.SetParent(GameObject.Find("UIRoot").transform, false);
            GuiButton button = go.AddComponent<GuiButton>();
            button.label = SceneBuilder.Create<UILabel>("Label", go.transform);
            button.downSpriteName = button.toggleSpriteName = string.Empty;
            Color colour = button.label.color;
            go.SetActive(true);

            mHost.Execute("click UIRoot/Button");
            Assert.Equal(colour, button.label.color);
        }

        [Fact]
        public void RadioGroupKeepsOnlyThePressedButtonOn()
        {
            // The atlas holds a sprite named "On", so a toggled radio has a sprite it can switch
            // to.
            UIAtlas atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            atlas.spriteList.Add(new UISpriteData { name = "On" });
            Transform group = new GameObject("Group").transform;
            GuiRadioButton[] radios = new GuiRadioButton[3];
            for (int i = 0; i < 3; i++)
            {
                // Every radio gets the same radioGroupRoot, and that shared root is what groups
                // the three together.
                radios[i] = SceneBuilder.Create<GuiRadioButton>("Radio" + i, group, radio =>
                {
                    radio.radioGroupRoot = group;
                    radio.gameObject.AddComponent<UISprite>().atlas = atlas;
                    GuiButton button = radio.GetComponent<GuiButton>();
                    button.downSpriteName = string.Empty;
                    button.toggleSpriteName = "On";
                });
            }

            mHost.Execute("click Group/Radio1");
            mHost.Execute("click Group/Radio2");
            // Pressing Radio1 and then Radio2 leaves only Radio2 toggled, showing the "On" sprite.
            // Its collider is disabled while on, and Radio1's collider is enabled again.
            Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(radios, r => r.button.isToggled));
            Assert.Equal("On", radios[2].GetComponent<UISprite>().spriteName);
            Assert.False(radios[2].GetComponent<Collider>().enabled);
            Assert.True(radios[1].GetComponent<Collider>().enabled);
        }

        [Fact]
        public void DefaultRadioWithoutAToggleSpriteKeepsItsSprite()
        {
            GuiRadioButton radio = SceneBuilder.Create<GuiRadioButton>("Radio", new GameObject("Group").transform, r =>
            {
                r.isDefault = true;
                r.gameObject.AddComponent<UISprite>().spriteName = "Button";
                GuiButton button = r.GetComponent<GuiButton>();
                button.downSpriteName = button.toggleSpriteName = string.Empty;
            });
            // A default radio whose toggle sprite name is empty keeps the "Button" sprite it
            // already had after ResetDefaults.
            radio.ResetDefaults();
            Assert.Equal("Button", radio.GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void TextPrinterRevealsTheTextLetterByLetter()
        {
            bool done = false;
            // Settings go in through the create callback, so the printer has them when it starts,
            // and the first letter shows at once.
            UITextPrinter printer = SceneBuilder.Create<UITextPrinter>("Printer", null, p =>
            {
                p._PrintingFormat = UITextPrinter.PrintingFormat.LETTER_BY_LETTER;
                p._Delay = 0.1f;
                p._OnPrintingDone = () => done = true;
                p.GetComponent<UILabel>().text = "Hello";
            });
            UILabel label = printer.GetComponent<UILabel>();
            Assert.Equal("H", label.text);
            // With a 0.1 s delay, "H" shows at the start and one more letter has appeared by 0.15
            // s, giving "He". After another second all five letters are shown and the done
            // callback has run.
            Engine.Run(0.15f);
            Assert.Equal("He", label.text);
            Assert.False(done);
            Engine.Run(1f);
            Assert.Equal("Hello", label.text);
            Assert.True(done);
        }

        [Fact]
        public void TextPrinterRevealsTheTextLineByLineKeepingItsLineBreaks()
        {
            UITextPrinter printer = SceneBuilder.Create<UITextPrinter>("Printer", null, p =>
            {
                p._PrintingFormat = UITextPrinter.PrintingFormat.LINE_BY_LINE;
                p._Delay = 0.1f;
                p.GetComponent<UILabel>().text = "One\nTwo";
            });
            // Line-by-line printing puts the "\n" back between lines, so the full text ends up
            // unchanged.
            Engine.Run(1f);
            Assert.Equal("One\nTwo", printer.GetComponent<UILabel>().text);
        }

        [Fact]
        public void TextPrinterCachingNewTextMidRevealPrintsTheNewText()
        {
            UITextPrinter printer = SceneBuilder.Create<UITextPrinter>("Printer", null, p =>
            {
                p._PrintingFormat = UITextPrinter.PrintingFormat.WORD_BY_WORD;
                p._Delay = 0.1f;
                p.GetComponent<UILabel>().text = "one two three";
            });
            UILabel label = printer.GetComponent<UILabel>();
            // Word-by-word printing shows the first word at once.
            Assert.Equal("one", label.text);
            // The label text is replaced mid-reveal and CacheText is called, so the printer goes
            // on with the new text instead of the old one.
            label.text = "alpha beta";
            printer.CacheText();
            Engine.Run(1f);
            Assert.Equal("alpha beta", label.text);
        }

        [Fact]
        public void DestroyedTextPrinterHearsNoLanguageChange()
        {
            int done = 0;
            UITextPrinter printer = SceneBuilder.Create<UITextPrinter>("Printer", null, p => p._OnPrintingDone = () => done++);
            // Destroy takes effect at the end of the frame, so a frame runs before the
            // language-change event is raised by hand.
            Object.Destroy(printer.gameObject);
            Engine.Frame();
            int before = done;
            Localization.onLocalize?.Invoke();
            Assert.Equal(before, done);
        }

        [Fact]
        public void SwipeMissingEveryWidgetFallsThroughToUserInputAndTurnsTheModel()
        {
            SwipeRotator rotator = SceneBuilder.Create<SwipeRotator>("Model", null, r => r.InitOnAwake = true);
            int releases = 0;
            // The handler is kept in a variable so the same delegate can be removed from the
            // static event before the asserts run.
            System.Action onRelease = () => releases++;
            UserInput.OnReleaseEvent += onRelease;
            // The swipe touches no widget, so it reaches UserInput. The model then turns, one
            // release event fires and no drag stays set afterwards.
            mHost.Execute("swipe 100 100 300 100 0.5");
            UserInput.OnReleaseEvent -= onRelease;

            Assert.Equal(1, releases);
            Assert.False(UserInput.IsDrag);
            Assert.NotEqual(0f, rotator.transform.localEulerAngles.y);
        }

        [Fact]
        public void CityUnlockShowsItsTextsAndClosesOnceAfterItsLifeTime()
        {
            CityUnlockPanel panel = SceneBuilder.Create<CityUnlockPanel>("CityUnlock");
            int unlocked = 0;
            panel.OnCityUnlocked += () => unlocked++;
            // Showing the panel fills both label texts at once.
            panel.Show(false);
            Assert.Equal("New city unlocked!", panel._TitleWidget._Label.text);
            Assert.Equal("A new city is open, play its matches", panel._DescriptionWidget._Label.text);

            // The panel is still shown at 1.9 s. The further 0.2 s and 1 s let its lifetime end
            // and the close finish, after which it is inactive and OnCityUnlocked has fired once.
            Engine.Run(1.9f);
            Assert.True(panel.isShown);
            Engine.Run(0.2f);
            Engine.Run(1f);
            Assert.False(panel.gameObject.activeSelf);
            Assert.Equal(1, unlocked);
        }

        [Fact]
        public void UnlockingAVaultVideoByItsPopupUnlocksItsSlot()
        {
            VaultSlot slot = SceneBuilder.Create<VaultSlot>("Slot");
            UnlockPopup popup = SceneBuilder.Create<UnlockPopup>("Unlock");
            VaultData video = new VaultData { title = "Goal", id = 2 };
            slot.SetData(video);
            // The test wires the flow itself: pressing the slot opens the popup with the slot's
            // data, and the popup's unlock clears that data's locked flag.
            slot.OnPress += data => popup.Open(data);
            popup.OnUnlock += data => data.locked = false;
            // Before any click, SetData shows the locked icon and picks the frame sprite from the
            // video's data.
            Assert.True(slot.videoLockedIcon.gameObject.activeSelf);
            Assert.Equal("Vault_Thumb_03", slot.videoFrame.spriteName);

            mHost.Execute("click Slot");
            mHost.Execute("click Unlock/yesButton");
            Assert.False(popup.gameObject.activeSelf);
            // After the popup closes, the slot reads as unlocked and its icons swap. The slot
            // follows the same VaultData object that the popup changed.
            Assert.False(slot.locked);
            Assert.True(slot.playVideoIcon.gameObject.activeSelf);
            Assert.False(slot.videoLockedIcon.gameObject.activeSelf);
        }
    }
}
