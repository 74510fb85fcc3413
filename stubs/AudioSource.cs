// Stand-in for UnityEngine.AudioSource: no audio device here, so a play writes the clip's name.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound " + clip.name);
        }
        public void Stop() { isPlaying = false; }
    }
}
