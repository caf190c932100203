using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using JsonFx.Json;
using UnityEngine;

namespace SelneRa.Facebook
{
    /// <summary>
    /// The game's Facebook layer over the SDK: signs the player in, keeps the signed-in user, the friends who play,
    /// the friends to invite and the app requests (gifts) received, and tells its listeners when each answer comes.
    /// </summary>
    public class FacebookManager : MonoBehaviour
    {
        public static FacebookManager Instance;

        public event Action<bool> OnLogin;
        public event Action<bool> OnGetFriends;
        public event Action<bool> OnSendAppInvites;
        public event Action<bool> OnShare;
        public event Action<bool> OnReadRequests;
        public event Action<bool> OnDeleteFinishedRequest;

        public List<User> GameFriends = new List<User>();
        public List<User> InvitableFriends = new List<User>();

        private static User mCurrentUser;
        private List<Request> mRequestList = new List<Request>();

        public static bool pIsLoggedIn
        {
            get { return FB.IsLoggedIn; }
        }

        public static User pCurrentUser
        {
            get { return pIsLoggedIn ? mCurrentUser : null; }
        }

        public List<Request> pRequestList
        {
            get { return mRequestList; }
        }

        private void Awake()
        {
            Instance = this;
            FB.Init(() =>
            {
                if (FB.IsLoggedIn)
                {
                    LoadUser(success => OnLogin?.Invoke(success));
                }
            });
        }

        /// <summary>Signs in; once the user's profile is read, inCallback (may be null) and OnLogin hear whether it worked.</summary>
        public void Login(Action<bool> inCallback)
        {
            FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, result =>
            {
                Action<bool> done = success =>
                {
                    inCallback?.Invoke(success);
                    OnLogin?.Invoke(success);
                };
                if (FB.IsLoggedIn && IsSuccess(result))
                {
                    LoadUser(done);
                }
                else
                {
                    done(false);
                }
            });
        }

        /// <summary>Reads the signed-in user's profile (inDone, may be null, hears whether it came), then the friends
        /// who play and those to invite.</summary>
        private void LoadUser(Action<bool> inDone)
        {
            FB.API("me?fields=id,first_name", HttpMethod.GET, result =>
            {
                if (IsSuccess(result))
                {
                    mCurrentUser = ToUser((Dictionary<string, object>)JsonReader.Deserialize(result.RawResult));
                }
                inDone?.Invoke(IsSuccess(result));
            });
            GetFriends(null);
            GetInvitableFriends();
        }

        /// <summary>Reads the friends who play into GameFriends; inCallback (may be null) and OnGetFriends hear the result.</summary>
        public void GetFriends(Action<bool> inCallback)
        {
            FB.API("me/friends?fields=id,first_name", HttpMethod.GET, result =>
            {
                bool success = ReadUsers(result, GameFriends);
                inCallback?.Invoke(success);
                OnGetFriends?.Invoke(success);
            });
        }

        /// <summary>Reads the friends who don't play yet into InvitableFriends.</summary>
        public void GetInvitableFriends()
        {
            FB.API("me/invitable_friends?fields=id,first_name", HttpMethod.GET, result => ReadUsers(result, InvitableFriends));
        }

        /// <summary>The ids of the friends who play, with the player's own first when inIncludeSelf.</summary>
        public List<string> GetGameFriendIDs(bool inIncludeSelf)
        {
            List<string> ids = GameFriends.ConvertAll(friend => friend.ID);
            if (inIncludeSelf && pCurrentUser != null)
            {
                ids.Insert(0, pCurrentUser.ID);
            }
            return ids;
        }

        /// <summary>A friend's first name; null for an id that is no friend who plays.</summary>
        public string GetFBNameByID(string inID)
        {
            User friend = GameFriends.Find(user => user.ID == inID);
            return friend == null ? null : friend.FirstName;
        }

        /// <summary>Invites the friends who don't play yet (or only the one given); OnSendAppInvites hears whether it
        /// was sent.</summary>
        public void SendAppInviteToFriends(string inFriendID = null)
        {
            FB.AppRequest(Localization.Get("fb_invite_message"), inFriendID == null ? InvitableFriends.ConvertAll(friend => friend.ID) : new List<string> { inFriendID }, "invite", Localization.Get("fb_invite_title"), result =>
            {
                OnSendAppInvites?.Invoke(IsSuccess(result));
            });
        }

        /// <summary>Shares the game's store page with the stage and score reached; OnShare hears whether it was posted.</summary>
        public static void ShareLink(int inStage, int inScore, string inDescription)
        {
            VersionUpdateInfo info = Array.Find(ProductConfig.pInstance.PlatformVersions, version => version.PlatformName == PlatformUtilities.GetCurrentPlatform());
            FB.ShareLink(new Uri(info.UpdateURL), "Stage " + inStage + " : " + inScore, inDescription, null, result =>
            {
                Instance.OnShare?.Invoke(IsSuccess(result));
            });
        }

        /// <summary>Reads the app requests received into pRequestList; OnReadRequests hears the result.</summary>
        public void ReadRequest()
        {
            FB.API("me/apprequests", HttpMethod.GET, result =>
            {
                bool success = IsSuccess(result);
                if (success)
                {
                    mRequestList.Clear();
                    foreach (Dictionary<string, object> item in Data(result))
                    {
                        Dictionary<string, object> from = (Dictionary<string, object>)item["from"];
                        mRequestList.Add(new Request { ID = (string)item["id"], fromID = (string)from["id"], isAccepted = (item["data"] as string) == "accepted" });
                    }
                }
                OnReadRequests?.Invoke(success);
            });
        }

        /// <summary>Drops the gifts already accepted from the request list.</summary>
        public void ClearRecentGifts()
        {
            mRequestList.RemoveAll(request => request.isAccepted);
        }

        /// <summary>Deletes every request received; OnDeleteFinishedRequest hears when all are gone.</summary>
        public void DeleteAllRequests()
        {
            FB.API("me/apprequests?fields=id", HttpMethod.GET, list =>
            {
                bool success = IsSuccess(list);
                List<string> ids = new List<string>();
                if (success)
                {
                    foreach (Dictionary<string, object> item in Data(list))
                    {
                        ids.Add((string)item["id"]);
                    }
                    mRequestList.Clear();
                }
                int left = ids.Count;
                if (left == 0)
                {
                    OnDeleteFinishedRequest?.Invoke(success);
                }
                foreach (string id in ids)
                {
                    FB.API(id, HttpMethod.DELETE, result =>
                    {
                        success &= IsSuccess(result);
                        if (--left == 0)
                        {
                            OnDeleteFinishedRequest?.Invoke(success);
                        }
                    });
                }
            });
        }

        private static bool IsSuccess(IResult inResult)
        {
            return string.IsNullOrEmpty(inResult.Error) && !inResult.Cancelled;
        }

        private static IEnumerable Data(IResult inResult)
        {
            return (IEnumerable)((Dictionary<string, object>)JsonReader.Deserialize(inResult.RawResult))["data"];
        }

        private static bool ReadUsers(IGraphResult inResult, List<User> inList)
        {
            if (!IsSuccess(inResult))
            {
                return false;
            }
            inList.Clear();
            foreach (Dictionary<string, object> item in Data(inResult))
            {
                inList.Add(ToUser(item));
            }
            return true;
        }

        private static User ToUser(Dictionary<string, object> inItem)
        {
            return new User { ID = (string)inItem["id"], FirstName = (string)inItem["first_name"] };
        }
    }
}
