// Stand-in for UnityEngine.RectOffset: padding on the sides.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left, right;
    }
}
