// Stand-in for UnityEngine.ParticleSystem: no renderer runs here, so a play shows nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play() { }
    }
}
