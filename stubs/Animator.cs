// Stand-in for UnityEngine.Animator: keeps the state last played.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
    }
}
