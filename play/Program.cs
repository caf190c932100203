// The start: builds the startup scene, runs its first frame and then one frame after each line read from standard input.
using System;
using System.IO;
using UnityEngine.Host;

namespace Play
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Engine.SetDataPath(Path.Combine(AppContext.BaseDirectory, "data"));
            SceneBuilder.BuildStartup();
            SceneBuilder.BuildEvent();
            Engine.Frame(1f / GameHost.FrameRate);
            GameHost host = new GameHost(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!host.Execute(line))
                {
                    return;
                }
            }
            Engine.Quit();
        }
    }
}
