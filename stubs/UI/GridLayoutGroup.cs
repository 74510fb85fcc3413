// Stand-in for UnityEngine.UI.GridLayoutGroup: the grid's measures; it lays out nothing.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize, spacing;
        public RectOffset padding = new RectOffset();
    }
}
