using UnityEngine;

/// <summary>
/// Plays the key sounds; each source's clip is named after its key.
/// </summary>
public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;
    public AudioSource[] Sounds;

    void Awake()
    {
        Instance = this;
    }

    public void OpenSound(string name)
    {
        Find(name).Play();
    }

    public void StopSound(string name)
    {
        Find(name).Stop();
    }

    AudioSource Find(string name)
    {
        return System.Array.Find(Sounds, s => s.clip.name == name);
    }
}
