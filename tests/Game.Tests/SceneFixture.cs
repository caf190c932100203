using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from a blank scene and Photon server at time zero, with PlayerPrefs in a temp folder of
    /// its own class and a new player's data (lives, currencies).</summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly string DataPath;

        /// <summary>The start's loop that the tests feed lines to.</summary>
        protected GameHost Host = new GameHost(TextWriter.Null);

        protected SceneTest()
        {
            Engine.Reset();
            Photon.Host.PhotonServer.Reset();
            SelneRa.Networking.CGMultiplayerManager.OnNetworkEventCall = null;
            // The match's static events outlive its scene: a turn-based match the last test left unfinished would still hear
            // them, and a 1v1 state never left would still hear the post-match panel's new-match event.
            foreach (Type type in new[] { typeof(ScenarioLogic), typeof(UiOneVsOnePostMatch) })
            {
                foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(null, null);
                    }
                }
            }
            SelneRa.CGDebug.pEnabledMasks = SelneRa.CGDebug.Mask.Gameplay | SelneRa.CGDebug.Mask.Networking | SelneRa.CGDebug.Mask.WebService;
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests", GetType().Name);
            if (Directory.Exists(DataPath))
            {
                Directory.Delete(DataPath, true);
            }
            Engine.SetDataPath(DataPath);
            UserData.ResetPlayerData();
        }

        /// <summary>Starts the game afresh, as play does, on the data saved so far.</summary>
        protected static void Boot()
        {
            Engine.Reset();
            SceneBuilder.BuildStartup();
            Engine.Frame();
        }

        protected void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Host.Execute(line);
            }
        }

        /// <summary>Runs frames until the condition holds (answers come back on a frame), at most 10 s.</summary>
        protected static void Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 10, "timed out");
                System.Threading.Thread.Sleep(5);
                Engine.Frame();
            }
        }

        /// <summary>The object at the path (root name, then children), or null.</summary>
        protected static Transform Find(string path)
        {
            int slash = path.IndexOf('/');
            return Engine.Roots().First(r => r.name == path.Substring(0, slash)).transform.Find(path.Substring(slash + 1));
        }

        /// <summary>Points the game's buddy and leaderboard addresses at a free loopback port, for the backend stand-in.</summary>
        protected static int PointBackendAtFreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            ProductConfig.pInstance.BuddySystem = "http://127.0.0.1:" + port + "/buddy";
            ProductConfig.pInstance.GlobalLeaderboard = "http://127.0.0.1:" + port + "/leaderboard/global";
            ProductConfig.pInstance.ZonedLeaderboard = "http://127.0.0.1:" + port + "/leaderboard/zone";
            return port;
        }

        /// <summary>Vectors equal within Unity's own tolerance (Vector3 ==).</summary>
        protected static void Near(UnityEngine.Vector3 expected, UnityEngine.Vector3 actual)
        {
            Assert.True(expected == actual, "expected " + expected + ", got " + actual);
        }

        public void Dispose()
        {
            Engine.Reset();
        }
    }
}
