/*
 * Plays the attached VideoPlayer for a reward. When the player reaches its loop point, it raises
 * OnVideoFinished with the cash and reward type stored by the last PlayVideo call. Awake must run
 * before PlayVideo, since it sets Instance, finds the player and subscribes the end handler.
 */
using UnityEngine;
using UnityEngine.Video;

namespace CRPC
{
    /// <summary>
    /// Plays the rewarded video and raises OnVideoFinished once it has played to its end.
    /// </summary>
    [RequireComponent(typeof(VideoPlayer))]
    public class StreamVideo : MonoBehaviour
    {
        public static StreamVideo Instance;

        public static event System.Action<int, RewardedVideoType> OnVideoFinished;

        public AdType adType;

        private VideoPlayer m_VideoPlayer;
        private int m_Cash;
        private RewardedVideoType m_RewardedVideoType;

        private void Awake()
        {
            Instance = this;
            m_VideoPlayer = GetComponent<VideoPlayer>();
            m_VideoPlayer.loopPointReached += OnLoopPointReached;
        }

        public void PlayVideo(int cash, RewardedVideoType rewardedVideoType)
        {
            // The stored values are kept until the next call, so if the video reaches its loop
            // point again, the same reward is raised again.
            m_Cash = cash;
            m_RewardedVideoType = rewardedVideoType;
            m_VideoPlayer.Play();
        }

        private void OnLoopPointReached(VideoPlayer source)
        {
            OnVideoFinished?.Invoke(m_Cash, m_RewardedVideoType);
        }
    }
}
