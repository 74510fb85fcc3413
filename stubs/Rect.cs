// Stand-in for UnityEngine.Rect: a size.
namespace UnityEngine
{
    public struct Rect
    {
        public float width, height;
    }
}
