// Stand-in for the game's web backend: an HTTP server on 127.0.0.1 (HttpListener), data in memory. Every request
// must be signed (Telnora-Secure = md5(Telnora-UUID + key + Telnora-Timer), the key from the game's settings); its
// form field "data" holds the request's JSON. Every answer is {code, message, data}: 200 done, 508 nothing held for
// the request, 401 a wrong signature, 403 a black-listed player, 404 a request the game doesn't make.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
    public class Server : IDisposable
    {
        private const int mPageSize = 10;
        private const int mNearbyRange = 5;

        private readonly string mSecret;
        private readonly HttpListener mListener = new HttpListener();
        private readonly Leaderboards mBoards = new Leaderboards();
        private readonly Dictionary<string, List<JsonObject>> mBuddyRequests = new Dictionary<string, List<JsonObject>>();
        private readonly Dictionary<string, List<JsonObject>> mBuddies = new Dictionary<string, List<JsonObject>>();

        public Server(string inSecret)
        {
            mSecret = inSecret;
        }

        public void Start(int inPort)
        {
            mListener.Prefixes.Add("http://127.0.0.1:" + inPort + "/");
            mListener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            mListener.Close();
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await mListener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                JsonObject answer;
                lock (mBoards)
                {
                    answer = Answer(context.Request.Url.AbsolutePath.TrimEnd('/'), context.Request.Headers, body);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static JsonObject Reply(int inCode, string inMessage, JsonNode inData)
        {
            return new JsonObject { ["code"] = inCode, ["message"] = inMessage, ["data"] = inData };
        }

        private static JsonObject Done(JsonNode inData)
        {
            return Reply(200, "OK", inData);
        }

        private static JsonObject Nothing(string inMessage)
        {
            return Reply(508, inMessage, false);
        }

        private static string Md5(string inText)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(inText))).ToLowerInvariant();
        }

        private JsonObject Answer(string inPath, NameValueCollection inHeaders, string inBody)
        {
            string uuid = inHeaders["Telnora-UUID"];
            if (uuid == null || inHeaders["Telnora-Secure"] != Md5(uuid + mSecret + inHeaders["Telnora-Timer"]))
            {
                return Reply(401, "Invalid signature", false);
            }
            try
            {
                JsonObject data = (JsonObject)JsonNode.Parse(HttpUtility.ParseQueryString(inBody)["data"] ?? "{}");
                string lb = (string)data["lb"];
                string id = (string)data["id"] ?? uuid;
                string zoned = lb + "_" + (string)data["zone"];
                return inPath.StartsWith("/buddy/") ? Buddy(inPath.Substring(7), inHeaders["Telnora-BuddyCode"], uuid, data) : Leaderboard(inPath, lb, id, zoned, data);
            }
            catch (Exception e)
            {
                return Reply(500, e.Message, false);
            }
        }

        private JsonObject Leaderboard(string inPath, string inLb, string inId, string inZoned, JsonObject inData)
        {
            switch (inPath)
            {
                case "/leaderboard/global":
                    JsonArray leaders = mBoards.Leaders(inLb, (int?)inData["page"] ?? 1, mPageSize);
                    return Done(leaders.Count == 0 ? (JsonNode)false : Convert.ToBase64String(Encoding.UTF8.GetBytes(leaders.ToJsonString())));
                case "/leaderboard/global/post":
                case "/leaderboard/zone/post":
                    bool zone = inPath.StartsWith("/leaderboard/zone");
                    string board = zone ? inZoned : inLb;
                    JsonObject member = new JsonObject { ["name"] = (string)inData["name"], ["country"] = (string)inData["country"], ["goals"] = (int?)inData["goals"] ?? 0, ["levels"] = (int?)inData["levels"] ?? 0 };
                    if (!mBoards.Post(board, inId, (long)inData["score"], member, zone))
                    {
                        return Reply(403, "Player is black listed", false);
                    }
                    return Done(mBoards.Rank(board, inId));
                case "/leaderboard/global/rank":
                case "/leaderboard/zone/rank":
                    int rank = mBoards.Rank(inPath.StartsWith("/leaderboard/zone") ? inZoned : inLb, inId);
                    return rank == 0 ? Nothing("Player not on the leaderboard") : Done(rank);
                case "/leaderboard/global/nearby":
                    JsonArray nearby = mBoards.Around(inLb, inId, mNearbyRange);
                    return nearby == null ? Nothing("Player not on the leaderboard") : Done(nearby);
                case "/leaderboard/global/friends":
                    List<string> ids = ((JsonArray)inData["ids"]).Select(n => (string)n).ToList();
                    ids.Add(inId);
                    return Done(mBoards.Of(inLb, ids));
                case "/leaderboard/global/lastweek":
                    return Done(mBoards.LastWeekWinners(inLb));
                case "/leaderboard/global/delete":
                    return mBoards.Delete(inLb) ? Done(true) : Nothing("No such leaderboard");
                case "/leaderboard/global/remove":
                    return mBoards.Remove(inLb, inId) ? Done(true) : Nothing("Player not on the leaderboard");
                case "/leaderboard/global/blacklist/add":
                case "/leaderboard/global/blacklist/remove":
                    return mBoards.BlackList(inLb, inId, inPath.EndsWith("add")) ? Done(true) : Nothing("Black list unchanged");
                case "/leaderboard/zone/reset":
                    mBoards.ResetZoned();
                    return Done(true);
            }
            return Reply(404, "Unknown request " + inPath, false);
        }

        private static List<JsonObject> ListOf(Dictionary<string, List<JsonObject>> inLists, string inCode)
        {
            List<JsonObject> list;
            if (!inLists.TryGetValue(inCode, out list))
            {
                list = inLists[inCode] = new List<JsonObject>();
            }
            return list;
        }

        /// <summary>Buddy requests by buddy code: send one, list those waiting, accept one (both become buddies), delete one.</summary>
        private JsonObject Buddy(string inAction, string inCode, string inUUID, JsonObject inData)
        {
            string other = (string)inData["buddyCode"];
            JsonObject me = new JsonObject { ["_UUID"] = inUUID, ["_BuddyCode"] = inCode, ["_Name"] = (string)inData["name"] ?? inCode, ["_IsGuest"] = !inUUID.All(char.IsDigit) };
            List<JsonObject> waiting = ListOf(mBuddyRequests, inCode);
            JsonObject request = waiting.Find(r => (string)r["_BuddyCode"] == other);
            switch (inAction)
            {
                case "send":
                    List<JsonObject> theirs = ListOf(mBuddyRequests, other);
                    theirs.RemoveAll(r => (string)r["_BuddyCode"] == inCode);
                    theirs.Add(me);
                    return Done(true);
                case "requests":
                    return Done(new JsonArray(waiting.Select(r => r.DeepClone()).ToArray()));
                case "buddies":
                    return Done(new JsonArray(ListOf(mBuddies, inCode).Select(r => r.DeepClone()).ToArray()));
                case "accept":
                case "delete":
                    if (request == null)
                    {
                        return Nothing("No request from " + other);
                    }
                    waiting.Remove(request);
                    if (inAction == "accept")
                    {
                        ListOf(mBuddies, inCode).Add(request);
                        ListOf(mBuddies, other).Add(me);
                    }
                    return Done(true);
            }
            return Reply(404, "Unknown request /buddy/" + inAction, false);
        }
    }
}
