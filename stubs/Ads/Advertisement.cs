// Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement): ready once initialized, as in
// test mode; a show finishes at once.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady(string placementId) { return isInitialized; }
        public static void Show(string placementId) { Show(placementId, new ShowOptions()); }
        public static void Show(string placementId, ShowOptions options)
        {
            System.Console.WriteLine("Unity Ads shows " + placementId);
            if (options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
