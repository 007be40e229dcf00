// Part of the Unity engine stand-in: the Social API with a local platform (the local user signs in; scores are kept in memory).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser s_User = new LocalUser();
        private static readonly List<KeyValuePair<string, long>> s_Scores = new List<KeyValuePair<string, long>>();

        private sealed class LocalUser : ILocalUser
        {
            public string userName { get { return "Local User"; } }
            public string id { get { return "0"; } }
            public bool authenticated { get; internal set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
        }

        public static ILocalUser localUser { get { return s_User; } }

        /// <summary>Keeps the score (the local user must be signed in) and answers success.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = s_User.authenticated;
            if (ok) s_Scores.Add(new KeyValuePair<string, long>(board, score));
            if (callback != null) callback(ok);
        }

        public static void ShowLeaderboardUI() { }

        internal static void Reset()
        {
            s_User.authenticated = false;
            s_Scores.Clear();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Game Center's platform: the device has none, Social answers with its local user.</summary>
    public class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}
