/*
 * Exercises the locker room and jersey shop: the debug menu that dresses the mannequin, outfit
 * data saved and reloaded, hiding the mannequin on a challenge, and the rainbow jersey purchase.
 * The constructor resets the player data and builds the startup scene before creating the host.
 * Tests that need saved data read at startup remove keys, call Engine.Reset and build the scene
 * again. Jersey always reads the current color from JerseyManager.
 */
using System.IO;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class LockerRoomTests : SceneTest
    {
        private readonly StringWriter mOutput = new StringWriter();
        private readonly GameHost mHost;

        public LockerRoomTests()
        {
            // Player data is reset before the scene is built, so the mannequin starts in the
            // default outfit.
            UserData.ResetPlayerData();
            SceneBuilder.BuildStartup();
            Engine.Frame();
            mHost = new GameHost(mOutput);
        }

        private static CustomJerseyColor Jersey
        {
            get { return JerseyManager.Instance.jerseyColor; }
        }

        [Fact]
        public void ShirtPickedInTheDebugMenuDressesTheMannequinAndDisablesItsButton()
        {
            Mannequin mannequin = Object.FindObjectOfType<Mannequin>();
            Assert.Equal("Home Shirt", mannequin.shirt.name);

            mHost.Execute("gui Shirts");
            // Picking the second shirt dresses the mannequin and disables that shirt's button.
            mHost.Execute("gui Away Shirt");
            mHost.Execute("screen");
            Assert.Same(LockerRoomLogic.articleCat.shirts[1], mannequin.shirt);
            Assert.Contains("button \"Away Shirt\" (disabled)", mOutput.ToString());
            // The carriage returns are removed so the check works whatever line endings the output
            // uses.
            Assert.Contains("[Shirts: 2]\n    Home Shirt : shirt_home", mOutput.ToString().Replace("\r", ""));

            mHost.Execute("gui Away Shirt");
            // A disabled button is no longer a clickable control, so the host reports it as
            // missing.
            Assert.Contains("no gui control: Away Shirt", mOutput.ToString());
        }

        [Fact]
        public void OutfitIsKeptInTheSavedDataAndReloadedFromIt()
        {
            Mannequin mannequin = Singleton<Mannequin>.Instance;
            mannequin.shoes = LockerRoomLogic.articleCat.shoes[1];
            // Setting the shoes writes their id to the saved data immediately.
            Assert.Equal("shoes_speed", UserData.GetString("shoes", null));

            UserData.AddData("shoes", "shoes_classic");
            UserData.AddData("shirt", "no_such_shirt");
            mannequin.LoadOutfitDataFromDatabase();
            Assert.Equal("Classic Boots", mannequin.shoes.name);
            // An unknown shirt id falls back to the home shirt, while the known shoes id loads.
            Assert.Equal("Home Shirt", mannequin.shirt.name);
        }

        [Fact]
        public void AcceptingAChallengeHidesTheMannequin()
        {
            GuiSingleton<LockerRoomPanel>.Instance._LockerLogic.OnAcceptingChallenge();
            Engine.Frame();
            Assert.Null(Object.FindObjectOfType<Mannequin>());
            Assert.DoesNotContain(Gui.Drawn, control => control.StartsWith("toolbar"));
        }

        [Fact]
        public void RainbowBoughtWithEnoughSoftCurrencyStaysUnlockedAndIsRefusedWithout()
        {
            UserData.RemoveKey("RainbowText");
            // AddCurrency takes a delta, so this sets the soft currency to exactly 50.
            UserData.AddCurrency(CurrencyType.SoftCurrency, 50 - UserData.pInstance.SoftCurrency);
            // The scene is reset and rebuilt so that it rereads the saved data without the rainbow
            // key.
            Engine.Reset();
            SceneBuilder.BuildStartup();
            Engine.Frame();
            mHost.Execute("click UIRoot/JerseyColors/RED/colorSprite");
            mHost.Execute("click UIRoot/JerseyColors/RAINBOW/colorSprite");
            // The rainbow is shown as a preview while the confirmation is open.
            Assert.Equal(CustomJerseyColor.RAINBOW, Jersey);
            Assert.Equal("99", GuiManager.Instance.purchaseConfirmationPanel.lblOkayText.text);
            mHost.Execute("click UIRoot/PurchaseConfirmationPanel/btnOkay");
            // At 50 against a price of 99, confirming reverts to the previous color and charges
            // nothing.
            Assert.Equal(CustomJerseyColor.RED, Jersey);
            Assert.Equal(50, UserData.pInstance.SoftCurrency);
            Assert.False(UserData.HasObjectExist("RainbowText"));

            UserData.AddCurrency(CurrencyType.SoftCurrency, 100);
            mHost.Execute("click UIRoot/JerseyColors/RAINBOW/colorSprite");
            mHost.Execute("click UIRoot/PurchaseConfirmationPanel/btnOkay");
            // 150 - 99 = 51, and the unlock is saved.
            Assert.Equal(51, UserData.pInstance.SoftCurrency);
            Assert.True(UserData.HasObjectExist("RainbowText"));

            Engine.Reset();
            SceneBuilder.BuildStartup();
            Engine.Frame();
            // After a rebuild from the saved data, the rainbow is still chosen and its tile has no
            // lock.
            Assert.Equal(CustomJerseyColor.RAINBOW, Jersey);
            Assert.Null(GameObject.Find("UIRoot/JerseyColors/RAINBOW/lockSprite"));
        }

        [Fact]
        public void CancelledRainbowRevertsAndBlocksOtherTilesOnlyWhileItsPopupIsOpen()
        {
            UserData.RemoveKey("RainbowText");
            Engine.Reset();
            SceneBuilder.BuildStartup();
            Engine.Frame();
            mHost.Execute("click UIRoot/JerseyColors/BLUE/colorSprite");
            mHost.Execute("click UIRoot/JerseyColors/RAINBOW/colorSprite");
            // While the rainbow popup is open, the green click is ignored.
            mHost.Execute("click UIRoot/JerseyColors/GREEN/colorSprite");
            Assert.Equal(CustomJerseyColor.RAINBOW, Jersey);

            mHost.Execute("click UIRoot/PurchaseConfirmationPanel/btnCancel");
            // Cancelling returns to the color chosen before the rainbow.
            Assert.Equal(CustomJerseyColor.BLUE, Jersey);
            mHost.Execute("click UIRoot/JerseyColors/GREEN/colorSprite");
            Assert.Equal(CustomJerseyColor.GREEN, Jersey);
            // Once the popup is closed, other tiles work again, and the choice is saved as an int.
            Assert.Equal((int)CustomJerseyColor.GREEN, UserData.GetInt("JerseyColor", -1));
        }

        [Fact]
        public void ArticleAssetKeepsDuplicatesAndDumpsEachList()
        {
            SerObj asset = ScriptableObject.CreateInstance<SerObj>();
            ShirtObject shirt = asset.Add(asset.shirts, new ShirtObject("Stripes"));
            // The same shirt object is added twice and kept twice, since the list accepts
            // duplicates.
            asset.Add(asset.shirts, shirt);
            asset.Add(asset.shorts, new ShortsObject("Plain"));
            asset.Remove(asset.shorts, asset.shorts[0]);
            // Each list prints its header with its count and then one "name : ID" line per entry,
            // so a list with no entries prints only its header.
            Assert.Equal("[Shirts: 2] \nStripes : " + shirt.ID + "\nStripes : " + shirt.ID + "\n[Shorts: 0] \n", asset.ToString());
        }
    }
}
