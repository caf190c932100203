/*
 * Covers the game's services through their public calls and the text console: GameDataConfig keys,
 * saved data and reload, item history, and the currency, quality, store and tutorial commands. It
 * also checks the log viewer's tabs. The constructor builds the startup scene from cleared prefs,
 * so every test starts from the shipped config and empty saves. Console commands go through Type,
 * which runs a line on a GameHost and captures what it writes. Tests that load other config text
 * go through LoadConfig, which reloads the shipped file afterwards so later tests still see its
 * keys.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Play;
using SelneRa;
using SelneRa.SoccerHeroes.ItemsHistory;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests : SceneTest
    {
        public ServicesTests()
        {
            // The friends read at start (from no backend here) and their Photon look-up stay out of the logs.
            CGDebug.pEnabledMasks = CGDebug.Mask.Gameplay;
            // Prefs are cleared before the scene is built so no saved currency or flags carry
            // over.
            PlayerPrefs.DeleteAll();
            SceneBuilder.BuildStartup();
            Engine.Frame();
        }

        /// <summary>Types a line as play does and returns what was written out.</summary>
        internal static string Type(string line)
        {
            // Console.Out is swapped for the buffer so commands that print with Console also land
            // in the result; the finally restores it even if Execute throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new GameHost(output).Execute(line);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void GameDataConfigReadsTheShippedKeysAndDefaultsAMissingOne()
        {
            Assert.True(GameDataConfig.pIsReady);
            // Shipped values of each kind: an int, a float, a bool and a string; a missing key
            // returns the caller's default, here 42.
            Assert.Equal(5, GameDataConfig.GetInt("RateUsRewardAmount", 0));
            Assert.Equal(0.25f, GameDataConfig.GetFloat("RoomPropertyUpdateTime", 0f));
            Assert.False(GameDataConfig.GetBool("FBConnectRewardHardCurrency", true));
            Assert.Equal("1.8.0", GameDataConfig.GetString("PhotonVersion", null));
            Assert.Equal(42, GameDataConfig.GetInt("NoSuchKey", 42));
        }

        /// <summary>Loads game_data_config.xml from a folder holding the given text (null: no file), at start (first) or
        /// as an update's forced reload, runs the check, then loads the shipped file again.</summary>
        private void LoadConfig(string xml, bool first, Action check)
        {
            // The shipped folder is kept so the finally block can restore it.
            string shipped = Resources.RootFolder;
            Resources.RootFolder = Path.Combine(DataPath, "Config");
            Directory.CreateDirectory(Resources.RootFolder);
            if (xml != null)
            {
                // A null xml writes no file, so the load runs with the config missing.
                File.WriteAllText(Path.Combine(Resources.RootFolder, "game_data_config.xml"), xml);
            }
            try
            {
                if (first)
                {
                    // Clearing the private static instance makes the next Init act as the first
                    // load rather than a reload.
                    typeof(GameDataConfig).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
                // Init(true) is the forced reload, and Init(false) after the reset is the start-up
                // load.
                GameDataConfig.Init(!first);
                check();
            }
            finally
            {
                Resources.RootFolder = shipped;
                // OnReady is cleared before reloading so a test's handler does not run for the
                // shipped reload.
                GameDataConfig.OnReady = null;
                GameDataConfig.Init(true);
            }
        }

        [Fact]
        public void GameDataConfigReloadThatFailsToParseKeepsTheKeys()
        {
            // An unclosed root element fails to parse, and the reload must keep the value 5 loaded
            // before it.
            LoadConfig("<GameDataConfig>", false, () => Assert.Equal(5, GameDataConfig.GetInt("RateUsRewardAmount", 0)));
        }

        [Theory]
        [InlineData("<GameDataConfig>")]
        [InlineData(null)]
        public void GameDataConfigFirstLoadThatFailsStillRaisesOnReady(string xml)
        {
            bool ready = false;
            GameDataConfig.OnReady = () => ready = true;
            // Both a parse failure and a missing file must still raise OnReady and set pIsReady.
            LoadConfig(xml, true, () => Assert.True(ready && GameDataConfig.pIsReady));
        }

        [Fact]
        public void GameDataConfigKeyListedTwiceKeepsTheLastValueAndTheOtherKeys()
        {
            // Each entry is name:value. RateUsRewardAmount appears twice, so the later 7 must win,
            // and PhotonVersion must still be read.
            LoadConfig("<GameDataConfig><ConfigVariables><string>RateUsRewardAmount:5</string><string>RateUsRewardAmount:7</string>"
                + "<string>PhotonVersion:2.0</string></ConfigVariables></GameDataConfig>", false, () =>
            {
                Assert.Equal(7, GameDataConfig.GetInt("RateUsRewardAmount", 0));
                Assert.Equal("2.0", GameDataConfig.GetString("PhotonVersion", null));
            });
        }

        [Fact]
        public void GameDataConfigReadsDotDecimalsUnderACommaCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture uses a comma decimal separator, so a culture-bound parse would
            // misread 0.25; the read must keep to the dot form.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(0.25f, GameDataConfig.GetFloat("RoomPropertyUpdateTime", 0f));
            }
            finally
            {
                // The culture is restored in finally so a failed assert does not leave later tests
                // under de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DataIsSavedReloadedAndCleared()
        {
            Data.Persistent._LevelAttempts.Add(3);
            Data.Instance.Save();
            // Engine.Reset followed by BuildStartup reloads the data from storage, so the 3 must
            // have been saved.
            Engine.Reset();
            SceneBuilder.BuildStartup();
            Assert.Equal(new[] { 3 }, Data.Persistent._LevelAttempts);

            Data.Instance.Clear();
            Assert.Empty(Data.Persistent._LevelAttempts);
            // After Clear, the persisted string must no longer hold the attempt.
            Assert.DoesNotContain("3", Data.GetPersistantData());
        }

        [Fact]
        public void CurrencyCommandAddsAndSubtractsAndSavesIt()
        {
            int before = UserData.pInstance.SoftCurrency;
            Assert.Contains("Currency updated", Type("Currency SoftCurrency 100"));
            Type("Currency SoftCurrency -30");
            // +100 then −30 leaves the balance 70 above where it began.
            Assert.Equal(before + 70, UserData.pInstance.SoftCurrency);
            // PlayerPrefs.txt holds escaped text, so it is unescaped here before searching for the
            // JSON field.
            string saved = Uri.UnescapeDataString(File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt")));
            Assert.Contains("\"SoftCurrency\":" + (before + 70), saved);

            // A word instead of a number is refused with a message and leaves the balance
            // unchanged.
            Assert.Contains("Cannot parse to INTEGER", Type("Currency SoftCurrency ten"));
            Assert.Equal(before + 70, UserData.pInstance.SoftCurrency);
        }

        [Fact]
        public void ItemsHistoryTotalsByIdAndByTypeAndKeepsThem()
        {
            CGItemsHistoryManager.AddItem(CGItemsHistoryManager._BallsID, "ball1", 2);
            CGItemsHistoryManager.AddItem(CGItemsHistoryManager._BallsID, "ball2", 3);
            CGItemsHistoryManager.AddItem(CGItemsHistoryManager._GoldID, "ball1", 5);

            Engine.Reset();
            SceneBuilder.BuildStartup();
            // The expected totals fit counts kept per item name under the type of its first add.
            // ball1 gets 2 + 5 = 7 and stays a ball, so balls total 7 + 3 = 10 and gold 0. The
            // totals also survive a reset and reload.
            Assert.Equal(7, CGItemsHistoryManager.GetCountForItem("ball1"));
            Assert.Equal(10, CGItemsHistoryManager.GetCountForType(CGItemsHistoryManager._BallsID));
            Assert.Equal(0, CGItemsHistoryManager.GetCountForType(CGItemsHistoryManager._GoldID));
        }

        [Fact]
        public void QualityCommandGetsAndSetsByIndexOrName()
        {
            // Quality level 0 is Low.
            Assert.Contains("Current Quality : Low", Type("Qlt set 0"));
            Assert.Contains("Current Quality : Low", Type("Qlt get"));
            Assert.Contains("Current Quality : Medium", Type("Qlt set Medium"));
            // Index 7 is rejected and the level stays Medium, index 1.
            Assert.Contains("Invalid index : 7", Type("Qlt set 7"));
            Assert.Equal(1, QualitySettings.GetQualityLevel());
        }

        [Fact]
        public void StoreCommandSetsTheDebugFlags()
        {
            Assert.Contains("Debug Items purchase enabled? : True", Type("store iapdbg on"));
            // The debug IAP flag is kept as the presence of a prefs key: on adds it, off removes
            // it.
            Assert.True(PlayerPrefs.HasKey("ShowDebugIAPItems"));
            Type("store iapdbg off");
            Assert.False(PlayerPrefs.HasKey("ShowDebugIAPItems"));
            Type("store purchase 1");
            Type("store skipverification 1");
            Assert.True(PurchaseManager.pPurchaseThroughStore);
            Assert.True(CGPurchaseManager._SkipIAPVerification);

            // A non-number throws a FormatException that lands in LogConsole's exception tab, and
            // the earlier flag stays set.
            Type("store purchase x");
            Assert.True(PurchaseManager.pPurchaseThroughStore);
            Assert.Contains("FormatException", LogConsole.pInstance._Exceptions[0].condition);
        }

        [Fact]
        public void TutorialCommandMarksTheTutorialsComplete()
        {
            Assert.Contains("tutorial compete :True", Type("Tutorial true"));
            Assert.True(TutorialManager._TutorialsComplete);
            // Any word other than true gives no confirmation and leaves the tutorials not
            // complete.
            Assert.DoesNotContain("tutorial", Type("Tutorial maybe"));
            Assert.False(TutorialManager._TutorialsComplete);
        }

        [Fact]
        public void ConsoleAnswersHelpAndUnknownCommands()
        {
            // A command name with no arguments answers with its help text.
            Assert.Contains("Help from QualityConsole", Type("Qlt"));
            Assert.Contains("Unknown command : nosuch", Type("nosuch 1"));
        }

        [Fact]
        public void LogConsoleKeepsTheViewersThreeTabs()
        {
            Debug.Log("general line");
            Debug.LogWarning("warning line");
            Debug.LogError("error line");
            Debug.LogException(new InvalidOperationException("thrown"));
            LogConsole log = LogConsole.pInstance;
            Assert.Contains(log._General, l => l.condition == "general line");
            // Only LogWarning lines go to the warnings tab.
            Assert.Equal(new[] { "warning line" }, log._Warnings.ConvertAll(l => l.condition));
            // LogError and LogException both count as exceptions, hence 2, with the thrown one
            // second.
            Assert.Equal(2, LogConsole.pNumExceptions);
            Assert.Contains("thrown", log._Exceptions[1].condition);
        }
    }
}
