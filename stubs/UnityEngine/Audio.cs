// Stand-in for UnityEngine's audio (Unity is not available here): no sound; an AudioSource counts as
// playing for its clip's length in scaled time (for ever when looping).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; settable by the host.</summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        double endTime;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying { get { return playing && isActiveAndEnabled && (loop || Time.now < endTime); } }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            endTime = Time.now + clip.length;
        }

        public void Pause() { playing = false; }
        public void Stop() { playing = false; }

        internal override void ActiveChanged(bool active)
        {
            if (!active) playing = false;
            else if (playOnAwake) Play();
        }

        internal override void OnCloned() { playing = false; }
    }
}
