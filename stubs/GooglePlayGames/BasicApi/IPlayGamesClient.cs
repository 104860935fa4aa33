// Stand-in for the Play Games plugin's client interface: what the platform calls.
namespace GooglePlayGames.BasicApi
{
    using System;

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        void SubmitScore(string board, long score, Action<bool> callback);
        void UnlockAchievement(string achievementID, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}
