/*
 * Flashes the sprite between two inspector-set colors, swapping each time accumulated frame time
 * passes half a second.
 */
using UnityEngine;

public class PoliceIcon : MonoBehaviour
{
    SpriteRenderer m_SpriteRenderer;
    [SerializeField]
    Color m_Color1;
    [SerializeField]
    Color m_Color2;

    float m_Timer = 0;
    int m_CurrentColorId;

    void Awake()
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        // Starting at 1 makes the first swap show m_Color1.
        m_CurrentColorId = 1;
    }

    void Update()
    {
        if(m_Timer > 0.5f)
        {
            if (m_CurrentColorId == 1)
            {
                m_SpriteRenderer.color = m_Color1;
                m_CurrentColorId = 2;
            }
            else
            {
                m_SpriteRenderer.color = m_Color2;
                m_CurrentColorId = 1;
            }

            // Resetting drops overshoot and the swap frame adds no time, so periods run slightly
            // past 0.5 seconds.
            m_Timer = 0;
        }
        else
        {
            m_Timer += Time.deltaTime;
        }
    }
}
