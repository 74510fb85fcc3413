// Stand-in for UnityEngine.Advertisements.ShowResult.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
