// Stand-in for the game's web backend: its leaderboards, in memory. A board keeps each member's best score with the
// member's data; ranks go by score, the earlier post first on a tie. Boards named daily... or weekly... start afresh
// each UTC day or ISO week (the past ones are kept for last week's winners); a black-listed member can't post.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Leaderboards
    {
        private class Entry
        {
            public string Member;
            public long Score;
            public long Order;
            public JsonObject Data;
        }

        private readonly Dictionary<string, Dictionary<string, Entry>> mBoards = new Dictionary<string, Dictionary<string, Entry>>();
        private readonly Dictionary<string, HashSet<string>> mBlackLists = new Dictionary<string, HashSet<string>>();
        private readonly HashSet<string> mZoned = new HashSet<string>();
        private long mPosts;

        /// <summary>The board's key in its period: the UTC day for daily boards, the ISO week for weekly ones.</summary>
        private static string Key(string inName, DateTime inTime)
        {
            if (inName.StartsWith("daily"))
            {
                return inName + "@" + inTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            }
            return inName.StartsWith("weekly") ? inName + "@" + ISOWeek.GetYear(inTime) + "W" + ISOWeek.GetWeekOfYear(inTime) : inName;
        }

        private Dictionary<string, Entry> Board(string inName, bool inCreate, int inWeeksAgo = 0)
        {
            string key = Key(inName, DateTime.UtcNow.AddDays(-7 * inWeeksAgo));
            Dictionary<string, Entry> board;
            if (!mBoards.TryGetValue(key, out board) && inCreate)
            {
                board = mBoards[key] = new Dictionary<string, Entry>();
            }
            return board;
        }

        private List<Entry> Ranked(string inName, int inWeeksAgo = 0)
        {
            Dictionary<string, Entry> board = Board(inName, false, inWeeksAgo);
            return board == null ? new List<Entry>() : board.Values.OrderByDescending(e => e.Score).ThenBy(e => e.Order).ToList();
        }

        /// <summary>Keeps the member's best score (and the data of the last post); false for a black-listed member.</summary>
        public bool Post(string inName, string inMember, long inScore, JsonObject inData, bool inZoned)
        {
            HashSet<string> banned;
            if (mBlackLists.TryGetValue(inName, out banned) && banned.Contains(inMember))
            {
                return false;
            }
            if (inZoned)
            {
                mZoned.Add(inName);
            }
            Dictionary<string, Entry> board = Board(inName, true);
            Entry entry;
            if (!board.TryGetValue(inMember, out entry) || entry.Score < inScore)
            {
                board[inMember] = entry = new Entry { Member = inMember, Score = inScore, Order = ++mPosts };
            }
            entry.Data = inData;
            return true;
        }

        /// <summary>The member's rank from 1; 0 when not on the board.</summary>
        public int Rank(string inName, string inMember)
        {
            return Ranked(inName).FindIndex(e => e.Member == inMember) + 1;
        }

        /// <summary>The page (from 1) of inSize entries from the top.</summary>
        public JsonArray Leaders(string inName, int inPage, int inSize)
        {
            return ToJson(Ranked(inName), (inPage - 1) * inSize, inSize);
        }

        /// <summary>The entries up to inRange ranks above and below the member; null when the member is not on the board.</summary>
        public JsonArray Around(string inName, string inMember, int inRange)
        {
            int rank = Rank(inName, inMember);
            return rank == 0 ? null : ToJson(Ranked(inName), Math.Max(0, rank - 1 - inRange), 2 * inRange + 1);
        }

        /// <summary>The given members' entries, in rank order, with their ranks on the whole board.</summary>
        public JsonArray Of(string inName, ICollection<string> inMembers)
        {
            List<Entry> ranked = Ranked(inName);
            return new JsonArray(ranked.Where(e => inMembers.Contains(e.Member)).Select(e => (JsonNode)ToJson(e, ranked.IndexOf(e) + 1)).ToArray());
        }

        /// <summary>Last week's top three of a weekly board, each as its JSON text.</summary>
        public JsonArray LastWeekWinners(string inName)
        {
            List<Entry> ranked = Ranked(inName, 1);
            return new JsonArray(ranked.Take(3).Select((e, i) => (JsonNode)ToJson(e, i + 1).ToJsonString()).ToArray());
        }

        public bool Delete(string inName)
        {
            return mBoards.Remove(Key(inName, DateTime.UtcNow));
        }

        public bool Remove(string inName, string inMember)
        {
            Dictionary<string, Entry> board = Board(inName, false);
            return board != null && board.Remove(inMember);
        }

        /// <summary>Bans (and takes off the board) or lets back a member.</summary>
        public bool BlackList(string inName, string inMember, bool inAdd)
        {
            HashSet<string> banned;
            if (!mBlackLists.TryGetValue(inName, out banned))
            {
                banned = mBlackLists[inName] = new HashSet<string>();
            }
            if (inAdd)
            {
                Remove(inName, inMember);
                return banned.Add(inMember);
            }
            return banned.Remove(inMember);
        }

        /// <summary>Empties every zoned board.</summary>
        public void ResetZoned()
        {
            foreach (string key in mBoards.Keys.Where(k => mZoned.Contains(k.Split('@')[0])).ToList())
            {
                mBoards.Remove(key);
            }
        }

        private static JsonArray ToJson(List<Entry> inRanked, int inFrom, int inCount)
        {
            return new JsonArray(inRanked.Skip(inFrom).Take(inCount).Select((e, i) => (JsonNode)ToJson(e, inFrom + i + 1)).ToArray());
        }

        private static JsonObject ToJson(Entry inEntry, int inRank)
        {
            return new JsonObject { ["score"] = inEntry.Score, ["rank"] = inRank, ["member"] = inEntry.Member, ["member_data"] = inEntry.Data.DeepClone() };
        }
    }
}
