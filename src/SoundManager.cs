/*
 * Holds the one AudioSource and plays either the pop-up clip or any given clip on it as
 * overlapping one-shots, reached through the static Instance set in Awake.
 */
using UnityEngine;

/// <summary>
/// Plays the UI sounds through one AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    [SerializeField]
    private AudioClip m_PopUpAudio;
    private AudioSource m_AudioSource;

    private void Awake()
    {
        Instance = this;
        m_AudioSource = GetComponent<AudioSource>();
    }

    public void PlayPopUpAudio()
    {
        m_AudioSource.PlayOneShot(m_PopUpAudio);
    }

    public void PlayOneShot(AudioClip clip)
    {
        m_AudioSource.PlayOneShot(clip);
    }
}
