// Stand-in for Unity's timeline player: PlayableDirector and PlayState (plain, written from the game's calls).
namespace UnityEngine.Playables
{
    /// <summary>
    /// Plays a timeline: Playing for duration seconds of game time while its object is active, then
    /// Paused. Stand-in: duration is settable (seconds, default 1).
    /// </summary>
    public class PlayableDirector : Behaviour
    {
        double m_Time;

        public double duration { get; set; } = 1.0;
        public PlayState state { get; private set; }

        public void Play()
        {
            state = PlayState.Playing;
            m_Time = 0;
        }

        public void Stop()
        {
            state = PlayState.Paused;
            m_Time = 0;
        }

        internal override void Tick(float deltaTime)
        {
            if (state == PlayState.Playing && (m_Time += deltaTime) + 1e-6 >= duration) Stop();
        }

        internal override void OnCloned() => Stop();
    }

    /// <summary>Whether a director is playing.</summary>
    public enum PlayState { Paused, Playing }
}
