// Stand-in for the engine's Social API on a local platform: signing in succeeds, ReportScore keeps
// each leaderboard's best score, ShowLeaderboardUI prints the boards.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly Dictionary<string, long> mBoards = new Dictionary<string, long>();
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!mBoards.TryGetValue(board, out long best) || score > best) mBoards[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Host.Print("Leaderboards:");
            foreach (var pair in mBoards) Host.Print("  " + pair.Key + ": " + pair.Value);
        }

        internal static void Reset() { mBoards.Clear(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }
        public string userName { get { return "LocalPlayer"; } }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
