/*
 * Drives the startup scene through a text-command host to check the in-game log viewer, the
 * platform update notice, the debug overlay and the league popup. Each test starts from a freshly
 * built startup scene with one frame already run, then sends "click" commands that address objects
 * by their hierarchy path. Rows reads back the labels the log grid is showing, so each tab test
 * compares exactly what a player would see. Tests that change global settings, such as the
 * platform or the language, restore them in finally blocks so later tests start from the defaults.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Play;
using SelneRa;
using SelneRa.Promotion.Sale;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class LogAndInfoTests : SceneTest
    {
        private readonly StringWriter mOutput = new StringWriter();
        private readonly GameHost mHost;

        public LogAndInfoTests()
        {
            // The friends read at start (from no backend here) and their Photon look-up stay out of the logs.
            CGDebug.pEnabledMasks = CGDebug.Mask.Gameplay;
            // The scene is built and one frame is run before the host exists, so its start-up code
            // has already run when the first command arrives.
            SceneBuilder.BuildStartup();
            Engine.Frame();
            mHost = new GameHost(mOutput);
        }

        private static string[] Rows()
        {
            // Only active rows are counted, in the grid's child order. Any rows that exist but are
            // hidden therefore never show up in the result.
            Transform grid = GameObject.Find("UIRoot").transform.Find("ReadConsole/ReadMenu/_Grid");
            return grid.Cast<Transform>().Where(r => r.gameObject.activeSelf).Select(r => r.GetComponent<ReadLogItem>()._Label.text).ToArray();
        }

        [Fact]
        public void LogViewerTabsEachShowTheirLines()
        {
            // One line is logged at each severity. The viewer opens on the errors tab, so the
            // first assertion sees only the error line.
            Debug.Log("general line");
            Debug.LogWarning("warning line");
            Debug.LogError("error line");

            mHost.Execute("click UIRoot/LogsButton");
            Assert.Equal(new[] { "error line" }, Rows());
            mHost.Execute("click UIRoot/ReadConsole/WarningsTab");
            Assert.Equal(new[] { "warning line" }, Rows());
            mHost.Execute("click UIRoot/ReadConsole/GeneralTab");
            Assert.Equal(new[] { "general line" }, Rows());

            // This exception is logged while the viewer is already open. The exceptions tab lists
            // it after the earlier error, which shows that this tab holds both errors and
            // exceptions, with an exception shown as "Type: message".
            Debug.LogException(new System.InvalidOperationException("later"));
            mHost.Execute("click UIRoot/ReadConsole/ExceptionsTab");
            Assert.Equal(new[] { "error line", "InvalidOperationException: later" }, Rows());
        }

        [Fact]
        public void LogRowOpensItsStackWhichCopiesAndClosesBackToTheList()
        {
            Debug.LogError("broken");
            mHost.Execute("click UIRoot/LogsButton");
            ReadConsole logs = GuiSingleton<ReadConsole>.Instance;

            // "_Grid/0" is the first row, addressed by its child name. Clicking it swaps the list
            // for the stack window.
            mHost.Execute("click UIRoot/ReadConsole/ReadMenu/_Grid/0");
            Assert.True(logs._LogWindow.gameObject.activeSelf);
            Assert.False(logs._Grid.gameObject.activeSelf);
            // The window text is the message, then a newline, then the stack trace. The trace is
            // why the logging call's name appears in it.
            Assert.StartsWith("broken\n", logs._LogWindow._Label.text);
            Assert.Contains("Debug.LogError", logs._LogWindow._Label.text);

            mHost.Execute("click UIRoot/ReadConsole/_LogWindow/CopyButton");
            // Copy places exactly the window's text on the engine clipboard. Close then brings the
            // list back.
            Assert.Equal(logs._LogWindow._Label.text, Engine.Clipboard);
            mHost.Execute("click UIRoot/ReadConsole/_LogWindow/CloseButton");
            Assert.False(logs._LogWindow.gameObject.activeSelf);
            Assert.True(logs._Grid.gameObject.activeSelf);
        }

        [Fact]
        public void UpdateNoticeOfTheDevicesPlatformApplies()
        {
            // A delegate rather than a value, so each call looks the entry up again for whatever
            // platform is current at that moment.
            System.Func<VersionUpdateInfo> current = () => System.Array.Find(ProductConfig.pInstance.PlatformVersions, e => e.PlatformName == PlatformUtilities.GetCurrentPlatform());
            Assert.Equal("http://127.0.0.1:8080/app/android", current().UpdateURL);
            Assert.Equal(VersionUpdateInfo.UpdateType.None, current().Type);
            // Switching the platform changes which entry the delegate finds. The finally block
            // restores Android, which the other assertions and tests expect.
            Application.platform = RuntimePlatform.IPhonePlayer;
            try
            {
                Assert.Equal("http://127.0.0.1:8080/app/ios", current().UpdateURL);
            }
            finally
            {
                Application.platform = RuntimePlatform.Android;
            }
        }

        [Fact]
        public void UpdateNoticeTextsFallBackToEnglishButSaleTextsDoNot()
        {
            // The XML sets Type to Force, gives change logs in English and French, and gives a
            // title in English only.
            VersionUpdateInfo info = Utilities.DeserializeFromXml<VersionUpdateInfo>(
                "<VersionUpdateInfo><Name>iOS</Name><Type>Force</Type>" +
                "<Changes><ChangeLog><Language>ENGLISH</Language><Text><string>Faster</string></Text></ChangeLog>" +
                "<ChangeLog><Language>FRENCH</Language><Text><string>Plus vite</string></Text></ChangeLog></Changes>" +
                "<Titles><Language>ENGLISH</Language><ID>update_en</ID></Titles></VersionUpdateInfo>", "test", true);
            // A sale item whose only title is in English.
            SalePromoItemData sale = new SalePromoItemData { _Titles = new[] { new Locale { Language = "ENGLISH", ID = "sale_en" } } };
            Assert.Equal(VersionUpdateInfo.UpdateType.Force, info.Type);
            Assert.Equal(PlatformUtilities.Platform.iOS, info.PlatformName);
            // Type Force on its own does not make ForceUpdate true.
            Assert.False(info.ForceUpdate);
            try
            {
                // In French the change log has its own entry. The update title falls back to the
                // English id, but the sale title comes back empty.
                Localization.language = "FRENCH";
                Assert.Equal(new[] { "Plus vite" }, info.GetChangeLog());
                Assert.Equal("update_en", info.GetTitle());
                Assert.Equal(string.Empty, sale.GetTitle());
                // German has no change log entry, so the English text is used.
                Localization.language = "GERMAN";
                Assert.Equal(new[] { "Faster" }, info.GetChangeLog());
            }
            finally
            {
                Localization.language = "ENGLISH";
            }
            // With English restored, the sale item finds its own title again.
            Assert.Equal("sale_en", sale.GetTitle());
        }

        [Fact]
        public void DebugOverlayKeepsOneCopyAndShowsRunningFigures()
        {
            // A fresh app start: the overlay's once-per-run flag begins unset.
            typeof(UiDebugInfo).GetField("mCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // The engine is reset and the scene rebuilt after clearing the flag, so the overlay is
            // created as it would be on a first launch.
            Engine.Reset();
            Engine.SetDataPath(DataPath);
            SceneBuilder.BuildStartup();
            Engine.Frame();
            // Single proves that exactly one overlay exists, and it starts inactive.
            UiDebugInfo overlay = Resources.FindObjectsOfTypeAll<UiDebugInfo>().Single();
            Assert.False(overlay.gameObject.activeSelf);

            // A second overlay is created on purpose. After the run, Unity's overloaded == reports
            // it as destroyed, which shows that only the first copy is kept.
            UiDebugInfo copy = SceneBuilder.Create<UiDebugInfo>("DebugInfo");
            PlayerPrefs.SetInt(GameConfig.CDNBuild, 1);
            Debug.LogError("counted");
            overlay.gameObject.SetActive(true);
            // Half a second of game time lets the active overlay refresh its text with the running
            // figures.
            Engine.Run(0.5f);

            Assert.True(copy == null);
            string text = overlay._Text.text;
            Assert.Contains("FPS : 30", text);
            // The expected count is read from LogConsole rather than written out, so errors logged
            // earlier do not change the outcome.
            Assert.Contains("Excpt : " + LogConsole.pNumExceptions, text);
            Assert.Contains("QLT : " + QualitySettings.names[QualitySettings.GetQualityLevel()], text);
            Assert.Contains("BL : Idle", text);
        }

        [Fact]
        public void LeaguePopupListsTopLeagueFirstMarksAndScrollsToThePlayersZoneWhateverItsCase()
        {
            // The template row is inactive, so only the clones the popup makes from it are shown.
            LeagueTemplate row = SceneBuilder.Create<LeagueTemplate>("LeagueRow");
            row.gameObject.SetActive(false);
            LeaguePopup popup = SceneBuilder.Create<LeaguePopup>("LeaguePopup", null, p => p._TemplateWidget = row.gameObject);
            // The zone is lower-case while the league names are capitalised, so the player's mark
            // depends on a case-insensitive match.
            UserData.pInstance.Zone = "silver";

            popup.ShowLeagueNames(new[] { "Wood", "Bronze", "Silver", "Gold", "Diamond" });

            // The input runs from lowest to highest and the popup reverses it. Ranks therefore go
            // 5 down to 1, the top mark is on Diamond only, and the player mark is on Silver, the
            // third row.
            Assert.Equal(new[] { "Diamond", "Gold", "Silver", "Bronze", "Wood" }, popup._Leagues.Select(l => l._Name.text));
            Assert.Equal(new[] { "5", "4", "3", "2", "1" }, popup._Leagues.Select(l => l._Rank.text));
            Assert.Equal(new[] { true, false, false, false, false }, popup._Leagues.Select(l => l._TopMark.activeSelf));
            Assert.Equal(new[] { false, false, true, false, false }, popup._Leagues.Select(l => l._PlayerMark.activeSelf));
            // One 200-high row fits the 200-high clip; the player's third row is scrolled to.
            Near(new Vector3(0f, 400f, 0f), popup._ScrollView.transform.localPosition);
        }
    }
}
