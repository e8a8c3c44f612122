// Stand-in for the IronSource ads SDK's agent (plain, written from the game's calls).
using System;

/// <summary>
/// The IronSource rewarded-video agent. No ad network here: no video is available unless a test
/// calls the stand-in SetRewardedVideoAvailable(true); ShownRewardedVideos counts the shown ones.
/// </summary>
public class IronSource
{
    bool m_Available;

    public static IronSource Agent { get; } = new IronSource();

    public int ShownRewardedVideos { get; private set; }

    public bool isRewardedVideoAvailable() => m_Available;

    public void showRewardedVideo()
    {
        ShownRewardedVideos++;
        Console.WriteLine("[IronSource] rewarded video shown");
    }

    public void SetRewardedVideoAvailable(bool available) => m_Available = available;

    internal void Reset()
    {
        m_Available = false;
        ShownRewardedVideos = 0;
    }
}
