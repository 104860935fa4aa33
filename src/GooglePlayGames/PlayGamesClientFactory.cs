/*
 * Picks the Play Games client for the current runtime: a DummyClient inside the Unity editor and
 * an AndroidClient on a device. PluginVersion holds the plugin's version constants.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.Android;
    using GooglePlayGames.BasicApi;
    using UnityEngine;

    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (Application.isEditor)
                return new DummyClient();
            return new AndroidClient();
        }
    }
    public class PluginVersion
    {
        public const int VersionInt = 0x901;
        public const string VersionString = "0.9.01";
        public const long MinGmsCoreVersionCode = 4323030L;
    }
}
