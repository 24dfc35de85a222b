// Stand-in for Unity's audio and particles (Unity is not here): nothing is heard or drawn; sources
// and particle systems remember what they were told, for the host to observe.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Public so the host can make blank, named placeholder clips.
        public AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool isPlaying { get; private set; }
        // For the host: the clip of the last Play() or PlayOneShot.
        public AudioClip lastPlayed { get; private set; }

        public void Play()
        {
            isPlaying = true;
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => lastPlayed = clip;

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
