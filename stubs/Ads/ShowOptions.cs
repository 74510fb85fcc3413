// Stand-in for UnityEngine.Advertisements.ShowOptions.
namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }
}
