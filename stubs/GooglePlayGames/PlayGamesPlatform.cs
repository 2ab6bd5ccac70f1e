// Plain stand-in for the Play Games service, which cannot be reached here. It signs in a local
// player, keeps achievements and scores in memory for this process and prints what it is told.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        sealed class LocalUser : ILocalUser
        {
            internal bool signedIn;
            public string userName { get { return "Player"; } }
            public string id { get { return "local-player"; } }
            public bool authenticated { get { return signedIn; } }
            public void Authenticate(Action<bool> callback) { Instance.Authenticate(callback, false); }
        }

        sealed class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public string userID { get; internal set; }
            public int rank { get; internal set; }
        }

        sealed class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore[] scores { get; private set; } = new IScore[0];

            public void LoadScores(Action<bool> callback)
            {
                Host.Later(() =>
                {
                    List<Score> board = Instance.Board(id);
                    // Ranks come from this process's in-memory board, best value first, not from
                    // the Play Games servers.
                    scores = board.OrderByDescending(s => s.value)
                        .Select((s, i) => (IScore)new Score { leaderboardID = id, value = s.value, userID = s.userID, rank = i + 1 }).ToArray();
                    callback(Instance.localUser.authenticated);
                });
            }
        }

        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();
        bool signedInInteractively;
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static void Activate() { Social.Active = Instance; }

        /// <summary>Forgets the sign-in and every figure: a fresh install.</summary>
        public static void ResetAll() { instance = null; Social.Active = null; }

        public ILocalUser localUser { get { return user; } }

        /// <summary>Calls back on a later frame; a silent sign-in needs an earlier interactive one.</summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            // Nothing contacts a server: the callback arrives on a later Host frame and fails only
            // for a silent attempt made before any interactive one.
            Host.Later(() =>
            {
                if (!silent) signedInInteractively = true;
                user.signedIn = signedInInteractively;
                callback(user.signedIn);
            });
        }

        public void SignOut() { user.signedIn = false; }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!user.signedIn) { callback(false); return; }
            achievements.TryGetValue(achievementID, out double total);
            achievements[achievementID] = total + steps;
            Console.WriteLine("achievement " + achievementID + " +" + steps + " = " + (total + steps));
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!user.signedIn) { callback(false); return; }
            achievements[achievementID] = progress;
            Console.WriteLine("achievement " + achievementID + " " + progress + "%");
            callback(true);
        }

        /// <summary>Keeps the player's best score on each board.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Scores and achievements are only kept in memory and printed; nothing is sent to the
            // Play Games service.
            if (!user.signedIn) { callback(false); return; }
            List<Score> scores = Board(board);
            Score mine = scores.FirstOrDefault(s => s.userID == user.id);
            if (mine == null) scores.Add(mine = new Score { leaderboardID = board, userID = user.id, value = score });
            mine.value = Math.Max(mine.value, score);
            Console.WriteLine("score " + score + " " + board);
            callback(true);
        }

        List<Score> Board(string id)
        {
            if (!boards.TryGetValue(id, out List<Score> scores)) boards[id] = scores = new List<Score>();
            return scores;
        }

        /// <summary>
        /// Prints the achievement totals instead of opening the Play Games achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Console.WriteLine("achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value)));
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in boards)
                Console.WriteLine("leaderboard " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s.value).Select(s => s.userID + " " + s.value)));
        }

        public ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
    }
}
