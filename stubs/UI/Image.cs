// Stand-in for UnityEngine.UI.Image: draws nothing, keeps its sprite and fill.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}
