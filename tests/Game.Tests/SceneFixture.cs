using System;
using System.IO;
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

        protected SceneTest()
        {
            Engine.Reset();
            Photon.Host.PhotonServer.Reset();
            SelneRa.Networking.CGMultiplayerManager.OnNetworkEventCall = null;
            // The match's static events outlive its scene: a turn-based match the last test left unfinished would still hear them.
            foreach (System.Reflection.FieldInfo field in typeof(ScenarioLogic).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(null, null);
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
