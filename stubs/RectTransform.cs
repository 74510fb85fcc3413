// Stand-in for UnityEngine.RectTransform: a Transform with a size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Rect rect;

        /// <summary>
        /// Sets rect alone, unlike Unity, which also moves offsetMin and offsetMax around the
        /// pivot.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
                rect.width = size;
            else
                rect.height = size;
        }
    }
}
