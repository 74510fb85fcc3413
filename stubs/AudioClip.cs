// Stand-in for UnityEngine.AudioClip: a blank asset with a name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
