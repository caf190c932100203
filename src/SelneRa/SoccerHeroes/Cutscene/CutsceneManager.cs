using System;

namespace SelneRa.SoccerHeroes.Cutscene
{
    /// <summary>Plays the game's cut-scenes and tells when one starts and when it is finished.</summary>
    public static class CutsceneManager
    {
        public static event Action<CutSceneBase> OnMovieStart;
        public static event Action OnMovieFinished;

        public static void Play(CutSceneBase inCutScene, params object[] inParameters)
        {
            if (OnMovieStart != null)
            {
                OnMovieStart(inCutScene);
            }
            inCutScene.Run(inParameters);
        }

        /// <summary>Called when the playing cut-scene is over.</summary>
        public static void Finished()
        {
            if (OnMovieFinished != null)
            {
                OnMovieFinished();
            }
        }
    }
}
