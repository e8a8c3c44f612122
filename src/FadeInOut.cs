/*
 * Fades its CanvasGroup in or out each time it is enabled. OnEnable sets the start alpha for the
 * chosen direction, and Update steps it by m_FadeFactor per second until it reaches the far end,
 * then optionally deactivates the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class FadeInOut : MonoBehaviour
{
    [SerializeField]
    private FadeType type;
    private CanvasGroup m_CanvasGroup;
    [SerializeField]
    private float m_FadeFactor;
    [SerializeField]
    private bool m_AutomaticDisable;

    private void Awake()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
    }

    private void OnEnable()
    {
        // Resetting to the starting end on every enable means re-enabling the object replays the
        // whole fade.
        switch (type)
        {
            case FadeType.FadeIn:
                m_CanvasGroup.alpha = 0f;
                break;
            case FadeType.FadeOut:
                m_CanvasGroup.alpha = 1f;
                break;
        }
    }

    private void OnDisable()
    {
    }

    void Update()
    {
        switch (type)
        {
            case FadeType.FadeIn:
                // Example: with m_FadeFactor 2 a fade-in goes from 0 to 1 in about half a second.
                // Without m_AutomaticDisable the object stays active and Update keeps landing in
                // this branch.
                if (m_CanvasGroup.alpha >= 1f)
                {
                    if (m_AutomaticDisable)
                        gameObject.SetActive(false);
                }
                else
                {
                    m_CanvasGroup.alpha += (m_FadeFactor * Time.deltaTime);
                }
                break;
            case FadeType.FadeOut:
                if (m_CanvasGroup.alpha <= 0f)
                {
                    if (m_AutomaticDisable)
                        gameObject.SetActive(false);
                }
                else
                {
                    m_CanvasGroup.alpha -= (m_FadeFactor * Time.deltaTime);
                }
                break;
        }
    }
}
