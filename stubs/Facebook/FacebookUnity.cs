// Stand-in for the Facebook SDK's Facebook.Unity namespace. No sign-in service is reached: FB signs in the local user
// whose profile, friends and app requests come from Facebook/FacebookData.json (copied from stubs/Facebook/ next to
// the program), and the graph answers from that data. The file's "cached_session" is a session the device kept from
// an earlier run: FB.Init restores it, as the SDK does. As the SDK's, answers (and the init) come back on a later
// frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Host;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult { }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    public interface IAppRequestResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
    }

    internal class Result : IGraphResult, ILoginResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
    }

    public static class FB
    {
        private static JObject mData;

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>Reads the local user's data; a frame later restores the kept session, if any, and calls back.</summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
            mData = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Facebook", "FacebookData.json")));
            AccessToken.CurrentAccessToken = null;
            Engine.Post(() =>
            {
                if ((bool)mData["cached_session"])
                {
                    SignIn();
                }
                onInitComplete?.Invoke();
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            SignIn();
            Answer(callback, new Result { RawResult = JsonConvert.SerializeObject(new { user_id = AccessToken.CurrentAccessToken.UserId, access_token = AccessToken.CurrentAccessToken.TokenString }) });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// The graph paths the game asks: me, me/friends (friends who play), me/invitable_friends (those who don't),
        /// me/apprequests; DELETE on a request id removes it. "fields=" picks the fields answered.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            string[] parts = query.Split('?');
            string path = parts[0].Trim('/');
            string fields = parts.Length > 1 ? parts[1].Split('&').Where(p => p.StartsWith("fields=")).Select(p => p.Substring(7)).FirstOrDefault() : null;
            JToken answer = null;
            JArray requests = (JArray)mData["apprequests"];
            if (!IsLoggedIn)
            {
                Answer(callback, new Result { Error = "An active access token must be used to query information about the current user." });
                return;
            }
            if (method == HttpMethod.DELETE)
            {
                JToken request = requests.FirstOrDefault(r => (string)r["id"] == path);
                request?.Remove();
                answer = new JObject { ["success"] = request != null };
            }
            else if (path == "me")
            {
                answer = Pick((JObject)mData["user"], fields);
            }
            else if (path == "me/friends" || path == "me/invitable_friends")
            {
                bool installed = path == "me/friends";
                answer = new JObject { ["data"] = new JArray(mData["friends"].Where(f => (bool)f["installed"] == installed).Select(f => Pick((JObject)f, fields))) };
            }
            else if (path == "me/apprequests")
            {
                answer = new JObject { ["data"] = new JArray(requests.Select(r => Pick((JObject)r, fields))) };
            }
            Answer(callback, answer == null ? new Result { Error = "Unknown path components: /" + path } : new Result { RawResult = answer.ToString(Formatting.None) });
        }

        /// <summary>Sends a request (a gift or an invite) to the given friends; the answer names the request and them.</summary>
        public static void AppRequest(string message, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            if (!IsLoggedIn || to == null || !to.Any())
            {
                Answer(callback, new Result { Error = IsLoggedIn ? "No recipients" : "Not signed in" });
                return;
            }
            UnityEngine.Debug.Log("Facebook: request \"" + data + "\" sent to " + string.Join(", ", to));
            Answer(callback, new Result { RawResult = JsonConvert.SerializeObject(new { request = Guid.NewGuid().ToString("N"), to = to.ToArray() }) });
        }

        /// <summary>Posts the link on the user's timeline; the answer names the post.</summary>
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Answer(callback, IsLoggedIn ? new Result { RawResult = JsonConvert.SerializeObject(new { postId = AccessToken.CurrentAccessToken.UserId + "_" + Guid.NewGuid().ToString("N") }) } : new Result { Error = "Not signed in" });
        }

        /// <summary>Calls back on the next frame.</summary>
        private static void Answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            if (callback != null)
            {
                Engine.Post(() => callback((T)(IResult)result));
            }
        }

        private static void SignIn()
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = (string)mData["user"]["id"], TokenString = Guid.NewGuid().ToString("N") };
        }

        private static JObject Pick(JObject item, string fields)
        {
            return fields == null ? item : new JObject(item.Properties().Where(p => fields.Split(',').Contains(p.Name)));
        }
    }
}
