// Stand-in for Google Play Games: the local player's sign-in state.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser : ILocalUser
    {
        // Set only by a test's own call: the service then refuses to sign in.
        public bool failsSignIn;

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !failsSignIn;
            callback(authenticated);
        }
    }
}
