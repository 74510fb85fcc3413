// Stand-in for UnityEngine.Quaternion: only the identity, since nothing here rotates.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }
}
