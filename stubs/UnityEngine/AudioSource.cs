// Stand-in for Unity's UnityEngine.AudioSource: plays nothing, reports each clip it plays through Engine.SoundPlayed.
namespace UnityEngine
{
    /// <summary>
    /// A sound player. After Play it is playing until Stop, or, unless looping, until the clip's
    /// length has passed in unscaled time.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startedAt;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;

        public bool isPlaying
        {
            get { return _playing && clip != null && (loop || Time.unscaledTime < _startedAt + clip.length); }
        }

        public void Play()
        {
            _playing = true;
            _startedAt = Time.unscaledTime;
            Played(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Played(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Played(clip);
        }

        public void Stop()
        {
            _playing = false;
        }

        private void Played(AudioClip played)
        {
            if (Engine.SoundPlayed != null && played != null)
            {
                Engine.SoundPlayed(this, played);
            }
        }
    }
}
