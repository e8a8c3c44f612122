/*
 * Runs a spinning interaction button that, when tapped, hides itself and opens the sub-button
 * chosen earlier by ToggleInteractionButton. Separate vehicle and dance buttons are shown or
 * hidden directly by ToggleButton. Disabling the object closes every sub-button and brings back
 * the spinner, so the next enable starts from the spinner.
 */
using UnityEngine;
using UnityEngine.UI;
public class InteractiveButton : MonoBehaviour
{
    [SerializeField]
    private Transform m_ButtonRotate;
    [SerializeField]
    private float m_ButtonRotateSpeed;

    [SerializeField]
    private GameObject[] m_SubInteractiveButtons;
    /// <summary>
    /// Index into m_SubInteractiveButtons; it stays 0 until ToggleInteractionButton sets it.
    /// </summary>
    private int m_SubInteractiveButtonIndex;

    [SerializeField]
    private GameObject m_VehicleMiddleFinger;
    [SerializeField]
    private GameObject m_VehicleTimeBomb;
    [SerializeField]
    private GameObject m_DanceBar;

    private void OnDisable()
    {
        for (int i = 0; i < m_SubInteractiveButtons.Length; i++)
        {
            m_SubInteractiveButtons[i].SetActive(false);
        }
        m_ButtonRotate.gameObject.SetActive(true);
    }

    public void OnButtonClick()
    {
        m_ButtonRotate.gameObject.SetActive(false);
        m_SubInteractiveButtons[m_SubInteractiveButtonIndex].SetActive(true);
    }

    public void ToggleInteractionButton(InteractionButtonType interactionButtonType, bool toggle)
    {
        // The enum value is shifted down by one, so the type with value 1 selects the first
        // sub-button. For OnButtonClick to find a button, the value must be between 1 and the
        // array length.
        m_SubInteractiveButtonIndex = ((int)interactionButtonType - 1);
    }

    public void ToggleButton(InteractionType buttonType, bool toggle)
    {
        switch (buttonType)
        {
            case InteractionType.ShowMiddleFinger:
                m_VehicleMiddleFinger.SetActive(toggle);
                break;
            case InteractionType.PlantTimerBomb:
                // Only the time-bomb button is null-checked, so it alone may be left unassigned.
                if (m_VehicleTimeBomb)
                {
                    m_VehicleTimeBomb.SetActive(toggle);
                }
                break;
            case InteractionType.Dance:
                m_DanceBar.SetActive(toggle);
                break;
        }
    }

    void Update()
    {
        // The spinner turns only while visible, at m_ButtonRotateSpeed degrees per second.
        if (m_ButtonRotate.gameObject.activeSelf)
            m_ButtonRotate.Rotate(m_ButtonRotate.forward * m_ButtonRotateSpeed * Time.deltaTime);
    }
}
