// Stand-in for Unity's ParticleSystem: play state and settings only; no particles are simulated.
namespace UnityEngine
{
    /// <summary>
    /// Tracks only play state, and Clear does nothing, unlike Unity's ParticleSystem.
    /// </summary>
    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying { get { return playing; } }
        public float emissionRate { get; set; } = 10f;
        public Color startColor { get; set; } = Color.white;

        public void Play() { Play(true); }
        public void Play(bool withChildren) { playing = true; if (withChildren) foreach (var p in Children()) p.playing = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (var p in Children()) p.playing = false; }
        public void Clear() { }

        ParticleSystem[] Children() { return GetComponentsInChildren<ParticleSystem>(true); }
    }
}
