// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service is reached. A rewarded video is ready and watched
// to the end (Finished) unless a test sets another outcome or not ready; Show calls resultCallback at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult outcome = ShowResult.Finished;

        public static bool IsReady(string placementId) { return ready; }

        public static void Show(string placementId, ShowOptions showOptions) { showOptions.resultCallback?.Invoke(outcome); }
    }
}
