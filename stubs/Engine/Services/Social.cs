// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the Google
// Play Games sign-in service (GooglePlayGames, GooglePlayGames.BasicApi): a local player that signs
// in on request; scores and achievement progress reported while signed in are kept, and the board
// screens print them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The platform Social starts with: a local player, reports kept on the phone.</summary>
    public class Local : ISocialPlatform, ILocalUser
    {
        protected bool signedIn;
        public Dictionary<string, long> Scores = new Dictionary<string, long>();
        public Dictionary<string, double> Progress = new Dictionary<string, double>();

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signedIn; } }
        public string id { get { return signedIn ? "local-" + Environment.UserName : "0"; } }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds and calls back before returning, on the Play Games platform
            // as well, where the real service asks the player, answers later and can fail.
            signedIn = true;
            StandIn.Log.Add("sign-in", GetType().Name + " " + id);
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
            {
                Scores[board ?? "null"] = Math.Max(score, Scores.TryGetValue(board ?? "null", out long best) ? best : 0);
                StandIn.Log.Add("leaderboard", "report " + score + " to " + board);
            }
            callback(signedIn);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn)
            {
                Progress[achievementID] = progress;
                StandIn.Log.Add("achievement", "report " + achievementID + " " + progress);
            }
            callback(signedIn);
        }

        public void ShowLeaderboardUI()
        {
            StandIn.Log.Add("leaderboard", "board: " + (Scores.Count == 0 ? "no scores" : string.Join(", ", Scores.Select(s => s.Key + " " + s.Value))));
        }

        public void ShowAchievementsUI()
        {
            StandIn.Log.Add("achievement", "board: " + (Progress.Count == 0 ? "none" : string.Join(", ", Progress.Select(p => p.Key + " " + p.Value + "%"))));
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new Local()); }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : Local
    {
        public static PlayGamesPlatform Instance;
        PlayGamesClientConfiguration configuration;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform { configuration = configuration };
        }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
                InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void SignOut()
        {
            signedIn = false;
            StandIn.Log.Add("sign-in", "signed out");
        }

        public string GetUserId() { return id; }
    }
}
