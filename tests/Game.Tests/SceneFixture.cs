using System;
using System.IO;
using UnityEngine.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from a blank scene at time zero, with PlayerPrefs in a temp folder of its own class.</summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly string DataPath;

        protected SceneTest()
        {
            Engine.Reset();
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests", GetType().Name);
            if (Directory.Exists(DataPath))
            {
                Directory.Delete(DataPath, true);
            }
            Engine.SetDataPath(DataPath);
        }

        public void Dispose()
        {
            Engine.Reset();
        }
    }
}
