// Stand-in for UnityEngine.Mathf.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) { return System.Math.Abs(f); }
    }
}
