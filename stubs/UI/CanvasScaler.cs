// Stand-in for UnityEngine.UI.CanvasScaler: the canvas's reference resolution.
namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution;
    }
}
