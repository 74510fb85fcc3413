// Stand-in for UnityEngine.Time: the frame time that EngineLoop.Frame is given, scaled.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        internal static float frameTime;

        public static float deltaTime { get { return frameTime * timeScale; } }
    }
}
