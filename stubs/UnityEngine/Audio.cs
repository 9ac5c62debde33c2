// Stand-in for Unity's audio: AudioSource/AudioClip/AudioListener keep playback state only; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float startTime;
        int startFrame;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        // A looping source plays until stopped; a one-shot plays for its clip's length (a blank clip: the frame it started).
        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (loop) return true;
                float len = clip == null ? 0f : clip.length;
                return Time.frameCount == startFrame || (Time.time - startTime) * pitch < len;
            }
        }

        public void Play() { playing = true; paused = false; startTime = Time.time; startFrame = Time.frameCount; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        /// <summary>
        /// Both PlayOneShot overloads ignore their arguments and change no state here; Unity plays
        /// the clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
