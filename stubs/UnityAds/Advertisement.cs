// Stands in for the Unity Ads service: an ad service is not rebuilt here, so Show prints that an
// ad was shown and reports it watched to the end.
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
        public static void Show(ShowOptions options)
        {
            Console.WriteLine("[Unity Ads stand-in] an ad was shown and watched to the end");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
