// Replacement for LeanTween's LeanAudio.play, not the real LeanTween: a new object with an
// AudioSource set up and playing.
using UnityEngine;

public class LeanAudio
{
    public static AudioSource play(AudioClip clip, float volume, bool loop)
    {
        AudioSource source = new GameObject("LeanAudio").AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.Play();
        return source;
    }
}
