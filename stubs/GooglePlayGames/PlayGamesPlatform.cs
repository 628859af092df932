// Stand-in for Google Play Games: the sign-in service can't be had here, so this plain platform signs the
// local player in and keeps the achievements unlocked for the whole run, as the service would.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        public readonly HashSet<string> unlocked = new HashSet<string>();

        public PlayGamesLocalUser localUser { get; private set; } = new PlayGamesLocalUser();

        ILocalUser ISocialPlatform.localUser { get { return localUser; } }

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        // Signed out with nothing unlocked, for tests.
        public void Reset()
        {
            localUser = new PlayGamesLocalUser();
            unlocked.Clear();
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!localUser.authenticated)
            {
                callback(false);
                return;
            }
            unlocked.Add(achievementID);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements unlocked: " + string.Join(", ", unlocked));
        }
    }
}
