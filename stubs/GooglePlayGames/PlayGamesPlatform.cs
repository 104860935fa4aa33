// Stand-in for the Play Games plugin's platform: the active Social platform, forwarding to its client.
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;

        IPlayGamesClient client;

        public static void Activate()
        {
            Social.Active = new PlayGamesPlatform { client = PlayGamesClientFactory.GetPlatformPlayGamesClient() };
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            Log("Authenticate");
            client.Authenticate(callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Log("ReportScore " + score + " " + board);
            client.SubmitScore(board, score, callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Log("ReportProgress " + achievementID + " " + progress);
            // Unlocks for any progress here, while the plugin reveals the achievement when the
            // progress is 0.
            client.UnlockAchievement(achievementID, callback);
        }

        public void ShowAchievementsUI()
        {
            Log("ShowAchievementsUI");
            client.ShowAchievementsUI();
        }

        public void ShowLeaderboardUI()
        {
            Log("ShowLeaderboardUI");
            client.ShowLeaderboardUI();
        }

        static void Log(string call)
        {
            if (DebugLogEnabled)
                Debug.Log("[Play Games] " + call);
        }
    }
}
