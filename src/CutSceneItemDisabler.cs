/*
 * Hides the listed scene objects while a cutscene plays and shows them again when it finishes, via
 * CutsceneManager's static start and finish events subscribed in Awake. Each handler runs at most
 * once because it unsubscribes itself.
 */
using UnityEngine;
using SelneRa.SoccerHeroes.Cutscene;

public class CutSceneItemDisabler : MonoBehaviour
{
    public GameObject[] _ObjectsToDisable;

    /// <summary>
    /// Set when the matching handler has fired and unsubscribed, so OnDestroy removes only handlers
    /// still attached.
    /// </summary>
    bool mMovieStarted = false;
    bool mMovieFinished = false;

    private void Awake()
    {
        CutsceneManager.OnMovieStart += HandleCutSceneStarted;
        CutsceneManager.OnMovieFinished += HandleCutSceneFinished;
    }

    private void OnDestroy()
    {
        if(!mMovieStarted)
            CutsceneManager.OnMovieStart -= HandleCutSceneStarted;

        if (!mMovieFinished)
            CutsceneManager.OnMovieFinished -= HandleCutSceneFinished;
    }

    private void HandleCutSceneStarted(CutSceneBase cutSceneBase)
    {
        mMovieStarted = true;
        HandleObjectState(false);
        CutsceneManager.OnMovieStart -= HandleCutSceneStarted;
    }

    private void HandleCutSceneFinished()
    {
        mMovieFinished = true;
        HandleObjectState(true);
        CutsceneManager.OnMovieFinished -= HandleCutSceneFinished;
    }

    private void HandleObjectState(bool enable)
    {
        // A null array does nothing, and null entries are skipped, so the remaining objects still
        // toggle.
        if(_ObjectsToDisable != null)
        {
            for (int i = 0; i < _ObjectsToDisable.Length; i++)
            {
                //if obj missing
                if(_ObjectsToDisable[i] != null)
                    _ObjectsToDisable[i].SetActive(enable);
            }
        }
    }
}
