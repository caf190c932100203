/*
 * Fills one friend-list row from a player record: last-seen time, status icon, background colour,
 * challenge button, picture, buddy code and stats. Init is the single refresh path. Block and
 * unblock clicks update the stored blocked list and then call Init again, while edit mode only
 * changes which buttons show. With the loading gear enabled, the name and flag wait until the
 * picture reports it has loaded; otherwise they are set at once. Reset blanks the row for reuse.
 */
using System;
using SelneRa;
using SelneRa.UI;
using UnityEngine;

public class UiFriendItem : MonoBehaviour
{
    #region Public Variables

    public UISprite _BkgSprite;
    public UISprite _InActiveSprite;
    public UISprite _OnlineSprite;
    public UILabel _Name;
    public UILabel _Wins;
    public UILabel _Losses;
    public UILabel _Ties;
    public UILabel _BuddyCode;
    public GameObject _Container;
    public GameObject _GapWidget;
    public UITexture _CountryFlag;
    public UITexture _Icon;
    public GameObject _BlockBtn;
    public GameObject _UnblockBtn;
    public UIButton _ChallengeBtn;
    public UiAddFriends _AddFriends;
    public bool _ShowLoadingGear;
    public GameObject _LoadingGear;
    public string _OnlineSpriteName = "OnlineIcon";
    public string _OfflineSpriteName = "OfflineIcon";
    public string _BusySpriteName = "BusyIcon";
    public Color _BkgOnlineColor = Color.blue;
    public Color _BkgOfflineColor = Color.grey;
    public Color _BkgBlockedColor = Color.grey;
    public UILabel _LastSeen;
    public UITable _Table;

    #endregion

    #region Private Variables

    CGPlayerInfo mFriendInfo;
    /// <summary>
    /// Edit-mode flag; Init reads it so a refresh keeps the challenge button hidden while editing.
    /// </summary>
    bool mEditing;
    #endregion



    #region Public Properties

    public CGPlayerInfo pFriendInfo
    {
        get { return mFriendInfo; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// The id only names the object for an empty row; a filled row is renamed to UUID-buddycode
    /// further down.
    /// </summary>
    public void Init(CGPlayerInfo friendInfo, int id = 0)
    {
        name = id.ToString();
        // Shows the container for a player, or the gap widget for null.
        SetContainerState(friendInfo != null);
        if (friendInfo != null)
        {
            mFriendInfo = friendInfo;
            //calculate time elapsed
            if (_LastSeen != null)
            {
                // Picks the largest whole unit of time elapsed since the friend's last check-in.
                TimeSpan ts = ServerTime.pCurrentTime - friendInfo._LastCheckinTime;
                // Capped at 60, so a gap of 90 days still reads 60 days.
                if (ts.Days >= 60)
                {
                    _LastSeen.text = string.Format(Localization.Get("last_seen"), 60 + " " + Localization.Get("days"));
                }
                else if (ts.Days >= 1)
                {
                    _LastSeen.text = string.Format(Localization.Get("last_seen"),
                        ts.Days + " " + Localization.Get(ts.Days == 1 ? "day" : "days"));
                }
                else if (ts.Hours > 1)
                {
                    _LastSeen.text = string.Format(Localization.Get("last_seen"),
                        ts.Hours + " " + Localization.Get("hours"));
                }
                else if (ts.Hours == 1)
                {
                    _LastSeen.text = string.Format(Localization.Get("last_seen"), Localization.Get("1_hour"));
                }
                else if (ts.Minutes >= 1)
                {
                    _LastSeen.text = string.Format(Localization.Get("last_seen"),
                        ts.Minutes + " " + Localization.Get(ts.Minutes == 1 ? "min" : "mins"));
                }
                else
                {
                    _LastSeen.text = string.Format(Localization.Get("last_seen"), ts.Seconds + " " +
                        Localization.Get(ts.Seconds == 1 ? "sec" : "seconds"));
                }
            }

            if (_OnlineSprite != null)
            {
                // Busy outranks online, and the last-seen label is shown only for offline friends.
                if (mFriendInfo._IsBusy)
                {
                    _OnlineSprite.spriteName = _BusySpriteName;
                    _LastSeen.gameObject.SetActive(false);
                }
                else if (mFriendInfo._IsOnline)
                {
                    _OnlineSprite.spriteName = _OnlineSpriteName;
                    _LastSeen.gameObject.SetActive(false);
                }
                else
                {
                    _OnlineSprite.spriteName = _OfflineSpriteName;
                    _LastSeen.gameObject.SetActive(true);
                }
            }

            if (_BkgSprite != null)
            {
               // The blocked colour takes priority over online status.
               _BkgSprite.color = mFriendInfo.pIsBlocked ? _BkgBlockedColor :(mFriendInfo._IsOnline ? _BkgOnlineColor : _BkgOfflineColor);
            }

            if (_ChallengeBtn != null)
            {
                if (mFriendInfo.pIsBlocked)
                {
                    _ChallengeBtn.gameObject.SetActive(false);
                }
                else
                {
                    // Hidden while editing, matching EnableEditMode.
                    _ChallengeBtn.gameObject.SetActive(!mEditing);
                }
            }
            // Clears the previous friend's picture before the new ID is assigned.
            _Icon.mainTexture = null;
            UIProfilePicture2D image = _Icon.GetComponent<UIProfilePicture2D>();

            if (_LoadingGear != null)
            {
                _LoadingGear.transform.localRotation = Quaternion.identity;
                bool isGuestUser = Utilities.IsGuestUser(friendInfo._UUID);
                // The gear is not shown for guest users, even when enabled.
                _LoadingGear.SetActive(_ShowLoadingGear && !isGuestUser);
            }


            if (_ShowLoadingGear)
            {
                // Removed first, so a row initialised more than once keeps one subscription.
                image.OnPicLoaded -= OnPicLoaded;
                image.OnPicLoaded += OnPicLoaded;
            }
            else
            {
                // Without the gear, name and flag are filled now instead of waiting for the
                // picture.
                SetPlayerNameAndCountry();
            }

            // Clearing first makes the UUID assignment a change of value even when the row already
            // showed this friend.
            image.UserID = string.Empty;
            image.UserID = friendInfo._UUID;
            name = friendInfo._UUID+"-"+ friendInfo._BuddyCode;
            if (_BuddyCode != null)
            {
                _BuddyCode.text = friendInfo._BuddyCode;
            }

            // Stats are looked up again on every Init.
            ShowStats();
            if (_Table != null)
            {
                _Table.Reposition();
            }
        }
    }

    #endregion

    #region Internal Methods

    void SetPlayerNameAndCountry()
    {
        _Name.text = mFriendInfo.Name;
        if (_CountryFlag != null)
        {
            _CountryFlag.gameObject.SetActive(true);
            _CountryFlag.mainTexture = UserData.GetCountryFlag(mFriendInfo._Country);
        }
    }

    /// <summary>
    /// The container and the gap widget are always in opposite states.
    /// </summary>
    void SetContainerState(bool inStatus)
    {
        if (_Container != null)
        {
            _Container.SetActive(inStatus);
        }

        if (_GapWidget != null)
        {
            _GapWidget.SetActive(!inStatus);
        }
    }

    /// <summary>
    /// Runs when the picture reports it has loaded; it hides the gear and fills the name and flag
    /// that Init deferred.
    /// </summary>
    void OnPicLoaded()
    {
        _LoadingGear.SetActive(false);
        SetPlayerNameAndCountry();
    }

    /// <summary>
    /// Requires stored friend info. In edit mode, blocked friends get Unblock and others get Block;
    /// the challenge button shows only outside edit mode for unblocked friends.
    /// </summary>
    public void EnableEditMode(bool isEditMode)
    {
        mEditing = isEditMode;
        _BlockBtn.SetActive(mEditing && !mFriendInfo.pIsBlocked);
        _UnblockBtn.SetActive(mEditing && mFriendInfo.pIsBlocked);
        _ChallengeBtn.gameObject.SetActive(!mEditing && !mFriendInfo.pIsBlocked);
    }

    public void OnClickChallenge()
    {
        GuiSingleton<UiPlayWithFriends>.Instance.OnChallengeFriends(this);
    }
    
    public void OnClickBlock()
    {
        // The block buttons are set here because Init does not touch them; Init then re-reads
        // pIsBlocked for the colour and challenge button.
        UserData.UpdateBlockedList(mFriendInfo._UUID);
        _BlockBtn.SetActive(false);
        _UnblockBtn.SetActive(true);
        Init(mFriendInfo);
    }
    public void OnClickUnblock()
    {
        // Mirror of OnClickBlock, with the flag passed as false.
        UserData.UpdateBlockedList(mFriendInfo._UUID, false);
        _BlockBtn.SetActive(true);
        _UnblockBtn.SetActive(false);
       Init(mFriendInfo);
    }
    public void OnClickShowProfile()
    {
        if (mFriendInfo != null)
        {
            UiProfile.ShowUi(mFriendInfo._UUID);
        }
    }

    /// <summary>
    /// Blanks the row and drops the friend reference, so EnableEditMode and the block handlers need
    /// Init again before use.
    /// </summary>
    public void Reset()
    {
        if(_Icon!=null)
            _Icon.mainTexture = null;
        SetContainerState(false);
        mFriendInfo = null;
        if (_CountryFlag != null)
        {
            _CountryFlag.gameObject.SetActive(false);
        }
        if (_ChallengeBtn != null)
        {
            _ChallengeBtn.gameObject.SetActive(false);
        }

        if (_LastSeen != null)
        {
            _LastSeen.gameObject.SetActive(false);
        }
    }

    void ShowStats()
    {
        // Looks up stored stats by the friend's UUID; missing stats show zeros.
        PWFStats stats = PWFStats.Load(mFriendInfo._UUID);
        if (stats != null)
        {
            if (_Wins != null)
            {
                _Wins.text = stats.Wins.ToString();
            }

            if (_Losses != null)
            {
                _Losses.text = stats.Losses.ToString();
            } 

            if (_Ties != null)
            {
                _Ties.text = stats.Draws.ToString();
            }
        }
        else
        {
            Debug.LogError("No stats available for : "+mFriendInfo._UUID);
            if (_Wins != null)
            {
                _Wins.text = "0";
            }

            if (_Losses != null)
            {
                _Losses.text = "0";
            }

            if (_Ties != null)
            {
                _Ties.text = "0";
            }
        }
    }
    #endregion
}
