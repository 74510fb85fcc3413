// Stand-in for UnityEngine.Sprite: a blank asset with a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
