// Part of the Unity engine stand-in: the Social API with a local platform (the local user signs in; scores are kept in memory).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform s_Active;

        /// <summary>The social platform in use (a plug-in may replace it; by default the local platform).</summary>
        public static ISocialPlatform Active
        {
            get { return s_Active ?? (s_Active = new Local()); }
            set { s_Active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { Active.LoadAchievementDescriptions(callback); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
        public static ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }
        public static IAchievement CreateAchievement() { return Active.CreateAchievement(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online = 0, OnlineAndAway = 1, OnlineAndBusy = 2, Offline = 3, Playing = 4 }
    public enum UserScope { Global = 0, FriendsOnly = 1 }
    public enum TimeScope { Today = 0, Week = 1, AllTime = 2 }

    public struct Range
    {
        public int from;
        public int count;
        public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IScore
    {
        void ReportScore(Action<bool> callback);
        string leaderboardID { get; set; }
        long value { get; set; }
        DateTime date { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface IAchievement
    {
        void ReportProgress(Action<bool> callback);
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; set; }
        string title { get; }
        Texture2D image { get; }
        string achievedDescription { get; }
        string unachievedDescription { get; }
        bool hidden { get; }
        int points { get; }
    }

    public interface ILeaderboard
    {
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
        bool loading { get; }
        string id { get; set; }
        UserScope userScope { get; set; }
        Range range { get; set; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
        uint maxRange { get; }
        IScore[] scores { get; }
        string title { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
        void Authenticate(ILocalUser user, Action<bool, string> callback);
        void LoadFriends(ILocalUser user, Action<bool> callback);
        void LoadScores(ILeaderboard board, Action<bool> callback);
        bool GetLoading(ILeaderboard board);
    }

    /// <summary>The local platform: one local player who signs in at once; scores and achievements kept in memory.</summary>
    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_User = new LocalUser();
        private readonly List<Score> m_Scores = new List<Score>();
        private readonly Dictionary<string, double> m_Progress = new Dictionary<string, double>();

        private sealed class LocalUser : ILocalUser
        {
            public string userName { get { return "Local User"; } }
            public string id { get { return "0"; } }
            public bool isFriend { get { return false; } }
            public UserState state { get { return UserState.Online; } }
            public Texture2D image { get { return null; } }
            public IUserProfile[] friends { get { return new IUserProfile[0]; } }
            public bool authenticated { get; internal set; }
            public bool underage { get { return false; } }
            public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
            public void Authenticate(Action<bool, string> callback) { authenticated = true; if (callback != null) callback(true, null); }
            public void LoadFriends(Action<bool> callback) { if (callback != null) callback(true); }
        }

        private sealed class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public DateTime date { get; internal set; }
            public string formattedValue { get { return value.ToString(); } }
            public string userID { get { return "0"; } }
            public int rank { get; internal set; }
            public void ReportScore(Action<bool> callback) { if (callback != null) callback(true); }
        }

        public ILocalUser localUser { get { return m_User; } }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = m_User.authenticated && achievementID != null;
            if (ok) m_Progress[achievementID] = progress;
            if (callback != null) callback(ok);
        }

        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { if (callback != null) callback(new IAchievementDescription[0]); }
        public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
        public IAchievement CreateAchievement() { return null; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = m_User.authenticated;
            if (ok) m_Scores.Add(new Score { leaderboardID = board, value = score, date = DateTime.UnixEpoch.AddSeconds(Time.realtimeSinceStartup), rank = 1 });
            if (callback != null) callback(ok);
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            if (callback != null) callback(m_Scores.FindAll(s => s.leaderboardID == leaderboardID).ToArray());
        }

        public ILeaderboard CreateLeaderboard() { return null; }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void Authenticate(ILocalUser user, Action<bool> callback) { user.Authenticate(callback); }
        public void Authenticate(ILocalUser user, Action<bool, string> callback) { user.Authenticate(callback); }
        public void LoadFriends(ILocalUser user, Action<bool> callback) { user.LoadFriends(callback); }
        public void LoadScores(ILeaderboard board, Action<bool> callback) { if (callback != null) callback(false); }
        public bool GetLoading(ILeaderboard board) { return false; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Game Center's platform: the local platform here (the device has no Game Center).</summary>
    public class GameCenterPlatform : Local
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
        public static void ResetAllAchievements(Action<bool> callback) { if (callback != null) callback(true); }
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) { }
    }
}
