// Stand-in for UnityEngine.Material: a blank asset with a name.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
