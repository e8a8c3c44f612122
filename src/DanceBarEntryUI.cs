using UnityEngine;
using CRPC;

/// <summary>
/// handle the entry to the club
/// </summary>
public class DanceBarEntryUI : MonoBehaviour
{
    [SerializeField]
    private GameObject m_EntryPopUp;
    [SerializeField]
    private GameObject m_NotEnoughPopUp;
    [SerializeField]
    private int m_Entryfee;

    public void OnOKClick()
    {
        // Equal cash is enough. The new balance is saved right away.
        if (ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash >= m_Entryfee)
        {
            ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash -= m_Entryfee;
            ConfigSaver.CONFIG_SAVER.SaveConfig();
            MissionManager.MISSION_MANAGER.PlayGetMoneySound();
            gameObject.SetActive(false);
            Pedestrian.MAIN_PEDESTRIAN.EnterDanceBar();
        }
        else
        {
            m_EntryPopUp.SetActive(false);
            m_NotEnoughPopUp.SetActive(true);
        }
    }
}
