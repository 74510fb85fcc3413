// Stand-in for UnityEngine.Canvas: marks the root of the UI.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
