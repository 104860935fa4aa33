// Stand-in for the Play Games service on a device: a local player, best scores and unlocked achievements, printed by its UIs.
namespace GooglePlayGames.Android
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;
    using UnityEngine;

    /// <summary>
    /// Signs in and keeps best scores locally without calling any service, unlike the plugin, whose
    /// client goes through Google Play services.
    /// </summary>
    public class AndroidClient : IPlayGamesClient
    {
        Dictionary<string, long> bestScores = new Dictionary<string, long>();
        List<string> unlocked = new List<string>();

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Play Games: signed in as the local player");
            callback(true);
        }

        public void SubmitScore(string board, long score, Action<bool> callback)
        {
            if (!bestScores.ContainsKey(board) || bestScores[board] < score)
                bestScores[board] = score;
            callback(true);
        }

        public void UnlockAchievement(string achievementID, Action<bool> callback)
        {
            if (!unlocked.Contains(achievementID))
                unlocked.Add(achievementID);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements unlocked: " + string.Join(", ", unlocked));
        }

        public void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> board in bestScores)
                Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
        }
    }
}
