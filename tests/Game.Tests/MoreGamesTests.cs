/*
 * Checks the more-games list: a row's get button is labelled "Install", and when online a click
 * opens the store link and raises the static click event. When offline, the click shows the
 * no-internet popup instead, and neither the link nor the event happens. OpenURL is observed
 * through console output, which is why ClickGet sends Console.Out to mLog during the click and
 * puts it back afterwards.
 */
using System;
using System.IO;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class MoreGamesTests : SceneTest
    {
        private readonly StringWriter mLog = new StringWriter();
        private readonly GameHost mHost;
        private int mClicks;

        public MoreGamesTests()
        {
            SceneBuilder.BuildStartup();
            Engine.Frame();
            mHost = new GameHost(new StringWriter());
            // The static click event is counted by this instance until ClickGet removes the
            // handler after its single click.
            MoreGameItem.OnButtonClicked += CountClick;
        }

        private void CountClick()
        {
            mClicks++;
        }

        /// <summary>Clicks the row's button with the console (where OpenURL writes) going to mLog.</summary>
        private void ClickGet(string row)
        {
            TextWriter console = Console.Out;
            Console.SetOut(mLog);
            try
            {
                mHost.Execute("click UIRoot/MoreGames/" + row + "/_GetButton");
            }
            finally
            {
                Console.SetOut(console);
                MoreGameItem.OnButtonClicked -= CountClick;
            }
        }

        [Fact]
        public void RowOffersTheInstallAndItsClickOpensTheStoreLink()
        {
            Assert.Equal("Install", GameObject.Find("UIRoot/MoreGames/Keepy Uppy/_GetButton/_Label").GetComponent<UILabel>().text);
            ClickGet("Keepy Uppy");
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.keepyuppy", mLog.ToString());
            Assert.Equal(1, mClicks);
        }

        [Fact]
        public void OfflineClickShowsTheNoInternetNoticeInstead()
        {
            // Reachability is set to none only for the click. The finally block restores LAN
            // reachability for the tests that follow.
            Application.internetReachability = NetworkReachability.NotReachable;
            try
            {
                ClickGet("Header Hero");
            }
            finally
            {
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
            Assert.DoesNotContain("OpenURL", mLog.ToString());
            Assert.True(GuiManager.Instance.Popup.isShown);
            Assert.Equal(0, mClicks);
        }
    }
}
