// Stand-in for UnityEngine.SerializeField: an editor mark with no effect here.
namespace UnityEngine
{
    public class SerializeFieldAttribute : System.Attribute
    {
    }
}
