// Stand-in for Unity's UnityEngine.ParticleSystem: emits nothing, keeps whether it plays.
namespace UnityEngine
{
    /// <summary>
    /// A particle effect. After Play it is playing until Stop, or, when not looping, until duration
    /// seconds of game time have passed.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        private bool _playing;
        private float _startedAt;

        public Color startColor = Color.white;
        public float duration = 5f;
        public bool loop = true;

        public bool isPlaying
        {
            get { return _playing && (loop || Time.time < _startedAt + duration); }
        }

        public void Play()
        {
            _playing = true;
            _startedAt = Time.time;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
