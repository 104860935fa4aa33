// Stand-in for the Play Games plugin's editor client: no Play services, so sign-in fails and the rest only logs.
namespace GooglePlayGames.BasicApi
{
    using System;
    using UnityEngine;

    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("DummyClient: no Play services, sign-in fails");
            callback(false);
        }

        public void SubmitScore(string board, long score, Action<bool> callback) { Debug.Log("DummyClient: SubmitScore"); }
        public void UnlockAchievement(string achievementID, Action<bool> callback) { Debug.Log("DummyClient: UnlockAchievement"); }
        public void ShowAchievementsUI() { Debug.Log("DummyClient: ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Debug.Log("DummyClient: ShowLeaderboardUI"); }
    }
}
