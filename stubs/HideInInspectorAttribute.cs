// Stand-in for UnityEngine.HideInInspector: an editor mark with no effect here.
namespace UnityEngine
{
    public class HideInInspectorAttribute : System.Attribute
    {
    }
}
