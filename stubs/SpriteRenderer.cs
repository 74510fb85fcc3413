// Stand-in for UnityEngine.SpriteRenderer: draws nothing, keeps its colour.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
