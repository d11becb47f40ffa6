// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network is reached; every ad is
// ready, and the viewer always watches it to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public enum PlacementState { Ready, NotAvailable, Disabled, Waiting, NoFill }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId = null) => true;
        public static PlacementState GetPlacementState(string placementId = null) => PlacementState.Ready;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
