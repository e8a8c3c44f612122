/*
 * Flashes a blood overlay when the player is hurt. ShowBlood activates the object and restarts one
 * coroutine that fades the overlay up to a peak set by the player's life, holds it, then fades it
 * out and deactivates the object.
 */
using CRPC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloodController : MonoBehaviour
{
    private CanvasGroup m_CanvasGroup;
    private Pedestrian m_Player;

    [SerializeField]
    private float m_AlphaSpeed;

    private void Awake()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Pedestrian>();
    }

    private void OnEnable()
    {
        m_CanvasGroup.alpha = 0f;
    }

    public void ShowBlood()
    {
        // Stopping first means a repeated hit restarts the fade from the current alpha, so two
        // coroutines never fight over it.
        StopAllCoroutines();
        gameObject.SetActive(true);
        StartCoroutine(WaitAndDecreaseAlpha(0.1f));
    }

    private IEnumerator WaitAndDecreaseAlpha(float waitTime)
    {
        float alpha = 0f;
        // Above 50 life the peak is capped at 0.5. At or below 50 it is 1 - life/100; for example,
        // life 30 gives 0.7, so the overlay gets stronger as life falls.
        if (m_Player.life > 50f)
            alpha = 0.5f;
        else
            alpha = 1 - (m_Player.life / 100f);

        while (m_CanvasGroup.alpha < alpha)
        {
            m_CanvasGroup.alpha += m_AlphaSpeed * Time.deltaTime;
            yield return null;
        }
        m_CanvasGroup.alpha = alpha;
        yield return new WaitForSeconds(waitTime);
        while (m_CanvasGroup.alpha > 0f)
        {
            m_CanvasGroup.alpha -= m_AlphaSpeed * Time.deltaTime;
            yield return null;
        }
        m_CanvasGroup.alpha = 0f;
        gameObject.SetActive(false);
    }
}
