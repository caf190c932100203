/*
 * Registers itself with UiConsole under "player" when Start runs, then answers that command by
 * comparing the first argument against a chain of subcommand names. The subcommands print identity
 * details, reset or edit player data, drive Facebook actions, add friends, open a profile, or
 * grant every catalogue avatar item. Results that arrive later come back through OnShare and
 * OnFriendsLoaded. OnShare detaches itself after one event. OnExecute reads inArgs[0] without
 * checking the length, so callers must pass at least one argument. It returns true on every path,
 * including unrecognised subcommands.
 */
using System;
using SelneRa;
using UnityEngine;

public class PlayerConsole : BaseBehaviour, IConsole
{
    private void Start()
    {
        // Start is where the instance hooks into the console, so commands only reach it once this
        // component has started.
        UiConsole.Register("player", this);
    }

    public void OnHelp()
    {
        UiConsole.WriteLine("Help from PlayerConsole");
    }

    /// <summary>
    /// Each branch tests the first argument with ==, so matching is case-sensitive, except the
    /// BuddyCode branch further down. Extra arguments are ignored unless the branch checks the
    /// length itself.
    /// </summary>
    public bool OnExecute(string[] inArgs, string baseCommand)
    {
        if (inArgs[0] == "id" || inArgs[0] == "uuid")
        {
            string uuid = Utilities.GetUUID();
            // Details are printed only when GetUUID returns a non-empty value, which the else
            // branch treats as being logged in. The value printed is read from GetUniqueID.
            if (!string.IsNullOrEmpty(uuid))
            {
                Debug.LogError("Guest uuid : " + Utilities.GetUniqueID());
                UiConsole.WriteLine("Guest uuid : " + Utilities.GetUniqueID());
                // The Facebook user ID is added only when the SDK holds a current access token, so
                // a guest sees just the first line.
                if (Facebook.Unity.AccessToken.CurrentAccessToken != null)
                {
                    Debug.LogError("FB User ID : " + Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
                    UiConsole.WriteLine("FB User ID : " + Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
                }
            }
            else
            {
                UiConsole.WriteLine("Error!! Player not logged in.");
            }
        }
        else if (inArgs[0] == "reset")
        {
            UserData.ResetPlayerData();
        }
        else if (inArgs[0] == "logout")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                Facebook.Unity.FB.LogOut();
                UiConsole.WriteLine("FB User logged out");
            }
            else
                UiConsole.WriteLine("FB User not logged in.");
        }
        else if (inArgs[0] == "country")
        {
            // "player country us" stores and prints "US". Any other argument count only prints the
            // stored country.
            if (inArgs.Length == 2)
            {
                UserData.pInstance.Country = inArgs[1].ToUpper();
                UiConsole.WriteLine("Users Country set to : " + UserData.pInstance.Country);
            }
            else
            {
                UiConsole.WriteLine("Users Country : " + UserData.pInstance.Country);
            }
        }
        else if (inArgs[0] == "friends")
        {
            // Runs asynchronously. The list is printed in OnFriendsLoaded once GameFriends has
            // been filled.
            SelneRa.Facebook.FacebookManager.Instance.GetFriends(OnFriendsLoaded);
        }
        else if (inArgs[0] == "leaders")
        {
            string leaderInfo = LeaderboardManager.DumpLevelLeaders();
            UiConsole.WriteLine(leaderInfo);
            Debug.LogWarning("Leaders : \n" + leaderInfo);
        }
        else if (inArgs[0] == "clearrecentgifts")
        {
            SelneRa.Facebook.FacebookManager.Instance.ClearRecentGifts();
            UiConsole.WriteLine("Clearing recent gifts");
        }
        else if (inArgs[0] == "request")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                UiConsole.WriteLine("Sending friend request");
            }
            else
            {
                UiConsole.WriteLine("Error!! Not playing as a FB user");
            }
        }
        else if (inArgs[0] == "share")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                // The handler is attached before ShareLink is called, so a result raised during
                // the call is still delivered. OnShare removes the handler again.
                SelneRa.Facebook.FacebookManager.Instance.OnShare += OnShare;
                SelneRa.Facebook.FacebookManager.ShareLink(1, 1000, "Description");
                UiConsole.WriteLine("Sending friend request");

            }
            else
            {
                UiConsole.WriteLine("Error!! Not playing as a FB user");
            }
        }
        else if (inArgs[0] == "info")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                if (SelneRa.Facebook.FacebookManager.pCurrentUser != null)
                {
                    string userInfo = "User Name : " + SelneRa.Facebook.FacebookManager.pCurrentUser.FirstName + ", ID : " + SelneRa.Facebook.FacebookManager.pCurrentUser.ID;
                    UiConsole.WriteLine(userInfo);
                    Debug.LogError(userInfo);
                }
                else
                    UiConsole.WriteLine("Error!! pCurrentUser is null");

                // Requests the id and name fields of the current user from the Graph API. The
                // callback logs and stops on an error, returns silently on cancel, and otherwise
                // logs the raw JSON reply.
                Facebook.Unity.FB.API("me?fields=id,name", Facebook.Unity.HttpMethod.GET, (Facebook.Unity.IGraphResult result) =>
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Debug.LogError("Get Info" + result.Error);
                        return;
                    }
                    else if (result.Cancelled)
                    {
                        return;
                    }
                    Debug.LogError(result.RawResult);
                    // result.RawResult == json string
                });
            }
            else
            {
                UiConsole.WriteLine("Error!! Not playing as a FB user");
            }
        }
        else if (inArgs[0] == "token")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                // Prints the token string whenever the manager reports a login. The check is made
                // on pIsLoggedIn, not on CurrentAccessToken.
                UiConsole.WriteLine(Facebook.Unity.AccessToken.CurrentAccessToken.TokenString);
            }
            else
            {
                UiConsole.WriteLine("Error!! Not playing as a FB user");
            }
        }
        else if (inArgs[0] == "invite")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                SelneRa.Facebook.FacebookManager.Instance.SendAppInviteToFriends();
            }
            else
            {
                UiConsole.WriteLine("Error!! Not playing as a FB user");
            }
        }
        else if (inArgs[0] == "invitablefriends")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                SelneRa.Facebook.FacebookManager.Instance.GetInvitableFriends();
            }
            else
            {
                UiConsole.WriteLine("Error!! Not playing as a FB user");
            }
        }
        else if (inArgs[0] == "resetrequests")
        {
            SelneRa.Facebook.FacebookManager.Instance.DeleteAllRequests();
            UiConsole.WriteLine("Deleting all app requests.");
        }
        else if (inArgs[0] == "userid")
        {
            if (SelneRa.Facebook.FacebookManager.pIsLoggedIn)
            {
                UiConsole.WriteLine(Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
                Debug.LogError(Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
            }
            else
            {
                UiConsole.WriteLine("Error!! Not playing as a FB user");
            }
        }
        else if (Utilities.Equals(inArgs[0], "BuddyCode"))
        {
            Debug.LogError("Buddy Code : " + UserData.pInstance.BuddyCode);
            UiConsole.WriteLine("Buddy Code : " + UserData.pInstance.BuddyCode);
        }
        else if (inArgs[0] == "add")
        {
            // Usage is "player add buddyCode uuid name". AddFriend receives them reordered as
            // uuid, buddyCode, name.
            if (inArgs.Length == 4)
            {
                if (FriendManager.IsFriendByBuddyCode(inArgs[1]))
                {
                    { UiConsole.WriteLine("Already a friend.."); return true; }
                }
                FriendManager.AddFriend(inArgs[2], inArgs[1], inArgs[3]);
            }
            else
            {
                UiConsole.WriteLine("Invalid arguments, usage player add buddyCode uuid name");
            }
        }
        else if (inArgs[0] == "view")
        {
            if (inArgs.Length == 2)
            {
                UiProfile.ShowUi(inArgs[1]);
            }
            else
                UiConsole.WriteLine("Invalid Arguments, usage -> \"player view uuid\"");
        }
        else if (inArgs[0] == "unlock")
        {
            // Only "player unlock avataritems" does anything. If the catalogue is not loaded yet,
            // the command silently does nothing.
            if (inArgs.Length == 2)
            {
                if (inArgs[1] == "avataritems")
                {
                    if (LockerRoomLogic.articleCat != null)
                    {
                        UnlockAvatarItems();
                    }
                }
                else
                    UiConsole.WriteLine("Invalid arguments!, try \"player unlock avataritems\"");
            }
            else
                UiConsole.WriteLine("Invalid arguments!, try \"player unlock avataritems\"");
        }
        return true;
    }

    /// <summary>
    /// The handler is removed first, so each subscription made by "share" produces exactly one
    /// status line.
    /// </summary>
    private void OnShare(bool status)
    {
        SelneRa.Facebook.FacebookManager.Instance.OnShare -= OnShare;
        Debug.Log("Share Status : " + status);
        UiConsole.WriteLine("Share Status : " + status);
    }

    /// <summary>
    /// The status flag is ignored. The output is one "FirstName : ID" line per entry in
    /// GameFriends, and an empty list writes an empty string.
    /// </summary>
    private void OnFriendsLoaded(bool status)
    {
        string result = string.Empty;

        for (int i = 0; i < SelneRa.Facebook.FacebookManager.Instance.GameFriends.Count; i++)
        {
            // Repeated string concatenation builds the text; with two friends it ends as "A : 1\nB
            // : 2\n".
            result += SelneRa.Facebook.FacebookManager.Instance.GameFriends[i].FirstName + " : " + SelneRa.Facebook.FacebookManager.Instance.GameFriends[i].ID + "\n";
        }
        UiConsole.WriteLine(result);
        Debug.LogError(result);
    }

    /// <summary>
    /// Walks seven catalogue lists: shoes, socks, shorts, skins, shirts, hair and balls. Each
    /// non-null item the player does not yet own gets its ID added to PlayerOwnedItems with the
    /// value "1".
    /// </summary>
    private void UnlockAvatarItems()
    {
        LockerRoomLogic.articleCat.shoes.ForEach(delegate (Shoes s)
        {
            // Null entries are skipped, and the IsItemOwned check keeps already owned IDs from
            // being added again.
            if (s != null && !UserData.pInstance.IsItemOwned(s.ID))
            {
                UserData.pInstance.PlayerOwnedItems.Add(s.ID, "1");
            }
        });
        LockerRoomLogic.articleCat.socks.ForEach(delegate (Socks s)
        {
            if (s != null && !UserData.pInstance.IsItemOwned(s.ID))
            {
                UserData.pInstance.PlayerOwnedItems.Add(s.ID, "1");
            }
        });
        LockerRoomLogic.articleCat.shorts.ForEach(delegate (Shorts s)
        {
            if (s != null && !UserData.pInstance.IsItemOwned(s.ID))
            {
                UserData.pInstance.PlayerOwnedItems.Add(s.ID, "1");
            }
        });
        LockerRoomLogic.articleCat.skins.ForEach(delegate (Skin s)
        {
            if (s != null && !UserData.pInstance.IsItemOwned(s.ID))
            {
                UserData.pInstance.PlayerOwnedItems.Add(s.ID, "1");
            }
        });
        LockerRoomLogic.articleCat.shirts.ForEach(delegate (Shirt s)
        {
            if (s != null && !UserData.pInstance.IsItemOwned(s.ID))
            {
                UserData.pInstance.PlayerOwnedItems.Add(s.ID, "1");
            }
        });
        LockerRoomLogic.articleCat.hair.ForEach(delegate (Hair s)
       {
           if (s != null && !UserData.pInstance.IsItemOwned(s.ID))
           {
               UserData.pInstance.PlayerOwnedItems.Add(s.ID, "1");
           }
       });
        LockerRoomLogic.articleCat.balls.ForEach(delegate (BallData s)
        {
            if (s != null && !UserData.pInstance.IsItemOwned(s.ID))
            {
                UserData.pInstance.PlayerOwnedItems.Add(s.ID, "1");
            }
        });
        // One save runs after all seven lists are processed, not once per item.
        UserData.Save();
    }
}
