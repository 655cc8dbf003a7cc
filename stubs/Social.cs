// Stand-in for Unity's Social API on its local platform: no game service here. The local user signs
// in; reported scores and achievement progress are kept in memory and ranked; the achievements and
// leaderboard screens print what they hold.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
    public enum TimeScope {
        Today,
        Week,
        AllTime
    }

    public interface IScore {
        long value { get; }
        int rank { get; }
    }

    public interface ILeaderboard {
        string id { get; set; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine {
    public static class Social {
        private class LocalUser : ILocalUser {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback) {
                authenticated = true;
                callback(true);
            }
        }

        private class Score : IScore {
            public long value { get; set; }
            public int rank { get; set; }
        }

        private class Leaderboard : ILeaderboard {
            public string id { get; set; }
            public TimeScope timeScope { get; set; }
            public IScore localUserScore { get; private set; }

            // Every score here is the local user's, so its best stands first.
            public void LoadScores(Action<bool> callback) {
                List<Score> ranked = Ranked(id);
                localUserScore = ranked.FirstOrDefault();
                callback(localUser.authenticated);
            }
        }

        private static LocalUser user = new LocalUser();
        private static readonly List<(string board, long value)> scores = new List<(string, long)>();
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        public static ILeaderboard CreateLeaderboard() => new Leaderboard();

        public static void ReportScore(long score, string board, Action<bool> callback) {
            if (user.authenticated) scores.Add((board, score));
            callback(user.authenticated);
        }

        // Progress only grows, as an achievement once earned stays earned.
        public static void ReportProgress(string achievementID, double percent, Action<bool> callback) {
            if (user.authenticated) progress[achievementID] = Math.Max(percent, progress.GetValueOrDefault(achievementID));
            callback(user.authenticated);
        }

        public static void ShowAchievementsUI() {
            Console.WriteLine("achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value.ToString("0.#") + "%")));
        }

        public static void ShowLeaderboardUI() {
            Console.WriteLine("leaderboard: " + string.Join(", ", scores.Select(s => s.board).Distinct()
                .SelectMany(board => Ranked(board).Select(s => board + " #" + s.rank + " " + s.value))));
        }

        private static List<Score> Ranked(string board) =>
            scores.Where(s => s.board == board).OrderByDescending(s => s.value)
                .Select((s, i) => new Score { value = s.value, rank = i + 1 }).ToList();

        internal static void Reset() {
            user = new LocalUser();
            scores.Clear();
            progress.Clear();
        }
    }
}
