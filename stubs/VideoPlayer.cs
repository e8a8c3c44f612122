// Stand-in for Unity's VideoPlayer: the rewarded video StreamVideo plays (plain, written from the contract).
namespace UnityEngine.Video
{
    /// <summary>
    /// Plays a video for length seconds of game time while its object is active; at the end it stops
    /// and raises loopPointReached. Stand-in: length is settable (seconds, default 1).
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        double m_Time;

        public double length { get; set; } = 1.0;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            m_Time = 0;
        }

        public void Stop()
        {
            isPlaying = false;
            m_Time = 0;
        }

        internal override void Tick(float deltaTime)
        {
            if (!isPlaying || (m_Time += deltaTime) + 1e-6 < length) return;
            Stop();
            loopPointReached?.Invoke(this);
        }

        internal override void OnCloned()
        {
            Stop();
            loopPointReached = null;
        }
    }
}
