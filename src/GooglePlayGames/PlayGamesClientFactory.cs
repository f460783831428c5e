/*
 * Picks the Play Games client by runtime: a DummyClient inside the Unity editor, and the Android
 * client everywhere else.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (Application.isEditor)
            {
                return new DummyClient();
            }
            return new GooglePlayGames.Android.AndroidClient();
        }
    }
}
