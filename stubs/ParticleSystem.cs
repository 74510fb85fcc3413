// Stand-in for UnityEngine.ParticleSystem: counts its plays; no renderer runs here.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public int plays;

        public void Play() { plays++; }
    }
}
