/*
 * Shows one listed game in a row and turns its button into an install or launch action.
 * SetGameData has to run first, because it stores the entry that CheckIfAppInstalled and the click
 * handler read; until then both skip their game logic. A click opens the store link when the app
 * is missing and the device is online, otherwise it launches the app. The click then raises the
 * static OnButtonClicked event.
 */
using UnityEngine;
using SelneRa;

public class MoreGameItem : MonoBehaviour
{
    public CGWidget _Name;
    public CGWidget _Description;
    public CGWidget _GetButton;
    public CGWidget _Bkg;
    public GameObject _LoadingCursor;

    private MoreGames mGameData;

    public static event System.Action OnButtonClicked;

    void Awake()
    {
        if (_GetButton != null)
        {
            UIEventListener.Get(_GetButton.gameObject).onClickBegin += (g) => HandleGetButton();
        }

    }

    public void SetGameData(MoreGames inGame)
    {
        mGameData = inGame;

        if (_Name != null)
        {
            _Name.SetText(inGame.Name, true);
        }
        if (_Description != null)
        {
            _Description.SetText(inGame.Description, true);
        }

        if (_Bkg != null)
        {
            _Bkg.SetTexture(inGame.AssetURL);
        }
    }

    public void CheckIfAppInstalled()
    {
        if (mGameData != null)
        {
            if (MobileUtilities.IsAppInstalled(mGameData.BundleIdentifier))
                _GetButton.SetText(Localization.Get("launch"), true);
            else
                _GetButton.SetText(Localization.Get("install"), true);
        }
    }

    private void HandleGetButton()
    {
        if (mGameData != null)
        {
            if (!MobileUtilities.IsAppInstalled(mGameData.BundleIdentifier))
            {
                if (!ConnectivityMonitor.pIsInternetAvailable)
                {
                    GuiManager.ShowNoInternetPopUp(null, true, true);
                    // Returning here also skips OnButtonClicked, so listeners hear only clicks
                    // that opened the store, launched the app, or came with no game set.
                    return;
                }

                Application.OpenURL(mGameData.StoreLink);
            }
            else
            {
                MobileUtilities.LaunchApp(mGameData.BundleIdentifier);
            }
        }

        if (OnButtonClicked != null)
            OnButtonClicked();
    }
}
