// Stand-in for Steamworks.NET: one signed-in local user; stats, achievements and a leaderboard per name kept in memory; callbacks and call results delivered by SteamAPI.RunCallbacks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
    /// <summary>
    /// Callbacks and call results register on creation and receive every posted object when
    /// RunCallbacks drains the queue. A call result fires once, for the handle last Set. Stats,
    /// achievements and boards live in memory, and board handles are the list index plus one.
    /// </summary>
    public enum EResult { k_EResultOK = 1 }
    public enum ELeaderboardUploadScoreMethod { k_ELeaderboardUploadScoreMethodForceUpdate = 2 }

    public struct AppId_t { public uint m_AppId; }
    public struct CSteamID { public ulong m_SteamID; }
    public struct SteamAPICall_t { public ulong m_SteamAPICall; }
    public struct SteamLeaderboard_t { public ulong m_SteamLeaderboard; }
    public struct SteamLeaderboardEntries_t { public ulong m_SteamLeaderboardEntries; }
    public struct LeaderboardEntry_t { public int m_nGlobalRank; }
    public struct UserStatsReceived_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserStatsStored_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct LeaderboardFindResult_t { public SteamLeaderboard_t m_hSteamLeaderboard; public byte m_bLeaderboardFound; }
    public struct LeaderboardScoresDownloaded_t { public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries; }
    public struct LeaderboardScoreUploaded_t { }

    public struct CGameID
    {
        ulong id;
        public CGameID(AppId_t appId) { id = appId.m_AppId; }
        public static explicit operator ulong(CGameID gameId) => gameId.id;
    }

    interface IPump
    {
        void Run(object[] posted);
    }

    public sealed class Callback<T> : IPump where T : struct
    {
        public delegate void DispatchDelegate(T param);
        DispatchDelegate func;

        public static Callback<T> Create(DispatchDelegate func)
        {
            var callback = new Callback<T> { func = func };
            SteamAPI.pumps.Add(callback);
            return callback;
        }

        void IPump.Run(object[] posted)
        {
            foreach (object p in posted)
            {
                if (p is T t) func(t);
            }
        }
    }

    public sealed class CallResult<T> : IPump where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        APIDispatchDelegate func;
        ulong handle;

        public static CallResult<T> Create(APIDispatchDelegate func)
        {
            var result = new CallResult<T> { func = func };
            SteamAPI.pumps.Add(result);
            return result;
        }

        public void Set(SteamAPICall_t hAPICall)
        {
            handle = hAPICall.m_SteamAPICall;
        }

        void IPump.Run(object[] posted)
        {
            foreach (object p in posted)
            {
                if (handle != 0 && p is KeyValuePair<ulong, object> r && r.Key == handle)
                {
                    handle = 0;
                    func((T)r.Value, false);
                }
            }
        }
    }

    public static class SteamAPI
    {
        internal static bool initialized = true;
        internal static readonly List<IPump> pumps = new List<IPump>();
        internal static readonly List<object> posted = new List<object>();
        internal static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        internal static readonly HashSet<string> achievements = new HashSet<string>();
        internal static readonly List<(string name, Dictionary<ulong, int> scores)> boards = new List<(string name, Dictionary<ulong, int> scores)>();
        internal static readonly List<int[]> downloads = new List<int[]>();
        static ulong lastCall;

        static SteamAPI()
        {
            Engine.resetHooks.Add(() =>
            {
                initialized = true;
                pumps.Clear();
                posted.Clear();
                stats.Clear();
                achievements.Clear();
                boards.Clear();
                downloads.Clear();
                lastCall = 0;
            });
        }

        public static void RunCallbacks()
        {
            object[] now = posted.ToArray();
            posted.Clear();
            foreach (IPump pump in pumps.ToArray()) pump.Run(now);
        }

        internal static SteamAPICall_t Call(object result)
        {
            posted.Add(new KeyValuePair<ulong, object>(++lastCall, result));
            return new SteamAPICall_t { m_SteamAPICall = lastCall };
        }
    }

    public static class SteamUser
    {
        /// <summary>
        /// Always the same fixed ID, unlike Steamworks, which returns the signed-in user's own ID.
        /// </summary>
        public static CSteamID GetSteamID() => new CSteamID { m_SteamID = 76561197960265729 };
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => new AppId_t { m_AppId = 1000 };
        public static string GetSteamUILanguage() => "english";
    }

    public static class SteamUserStats
    {
        public static bool RequestCurrentStats()
        {
            if (!SteamManager.Initialized) return false;
            SteamAPI.posted.Add(new UserStatsReceived_t { m_nGameID = SteamUtils.GetAppID().m_AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        /// <summary>
        /// A stat that was never set reads as 0 with true here, whereas Steamworks returns false
        /// for a stat the game does not define.
        /// </summary>
        public static bool GetUserStat(CSteamID steamIDUser, string pchName, out int pData)
        {
            SteamAPI.stats.TryGetValue(pchName, out pData);
            return SteamManager.Initialized;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (!SteamManager.Initialized) return false;
            SteamAPI.stats[pchName] = nData;
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamManager.Initialized) return false;
            SteamAPI.posted.Add(new UserStatsStored_t { m_nGameID = SteamUtils.GetAppID().m_AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!SteamManager.Initialized) return false;
            SteamAPI.achievements.Add(pchName);
            return true;
        }

        /// <summary>
        /// Creates a missing board and reports it as found, unlike Steamworks, where
        /// FindLeaderboard reports a missing board as not found.
        /// </summary>
        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            int index = SteamAPI.boards.FindIndex(b => b.name == pchLeaderboardName);
            if (index < 0)
            {
                index = SteamAPI.boards.Count;
                SteamAPI.boards.Add((pchLeaderboardName, new Dictionary<ulong, int>()));
            }
            return SteamAPI.Call(new LeaderboardFindResult_t { m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)index + 1 }, m_bLeaderboardFound = 1 });
        }

        static Dictionary<ulong, int> Scores(SteamLeaderboard_t hSteamLeaderboard)
        {
            return SteamAPI.boards[(int)hSteamLeaderboard.m_SteamLeaderboard - 1].scores;
        }

        /// <summary>
        /// The method and details are ignored, so the score always replaces the user's old one.
        /// </summary>
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            Scores(hSteamLeaderboard)[SteamUser.GetSteamID().m_SteamID] = nScore;
            return SteamAPI.Call(new LeaderboardScoreUploaded_t());
        }

        public static int GetLeaderboardEntryCount(SteamLeaderboard_t hSteamLeaderboard) => Scores(hSteamLeaderboard).Count;

        public static SteamAPICall_t DownloadLeaderboardEntriesForUsers(SteamLeaderboard_t hSteamLeaderboard, CSteamID[] prgUsers, int cUsers)
        {
            var scores = Scores(hSteamLeaderboard);
            // Entries hold only a rank: one plus the number of strictly higher scores. With scores
            // 80, 80 and 50, the user with 50 ranks 3.
            SteamAPI.downloads.Add(prgUsers.Take(cUsers).Where(u => scores.ContainsKey(u.m_SteamID)).Select(u => 1 + scores.Values.Count(s => s > scores[u.m_SteamID])).ToArray());
            return SteamAPI.Call(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = (ulong)SteamAPI.downloads.Count } });
        }

        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            int[] ranks = SteamAPI.downloads[(int)hSteamLeaderboardEntries.m_SteamLeaderboardEntries - 1];
            pLeaderboardEntry = new LeaderboardEntry_t { m_nGlobalRank = index < ranks.Length ? ranks[index] : 0 };
            return index < ranks.Length;
        }
    }
}
