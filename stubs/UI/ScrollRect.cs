// Stand-in for UnityEngine.UI.ScrollRect: whether it drags sideways.
namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public bool horizontal = true;
    }
}
