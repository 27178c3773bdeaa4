// Stand-in for Google Play Games sign-in and Unity's Social.localUser: no sign-in service is reached. Authenticate signs
// the local player in at once (callback true); the user name is this machine's user name.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled { get; set; }

        public static void Activate() { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser { get; internal set; } = new LocalUser();
    }

    public class LocalUser
    {
        public string userName { get { return Environment.UserName; } }
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
