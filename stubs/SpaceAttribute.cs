// Stand-in for UnityEngine.Space: an editor mark with no effect here.
namespace UnityEngine
{
    public class SpaceAttribute : System.Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
