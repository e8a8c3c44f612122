using UnityEngine;
using UnityEngine.UI;
using CRPC;

/// <summary>
/// The mission panel: the info line shown while a mission works, the contract and the completed
/// summary.
/// </summary>
public class MissionPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject m_InfoPanel;
    [SerializeField]
    private Text m_InfoText;
    [SerializeField]
    private GameObject m_ContractPanel;
    [SerializeField]
    private Text m_ContractText;
    [SerializeField]
    private GameObject m_CompletedPanel;
    [SerializeField]
    private Text m_CompletedText;

    public void PlayMissionInfoAnimation(bool hide)
    {
        m_InfoPanel.SetActive(!hide);
    }

    public void ShowMissionInformation(string information)
    {
        m_InfoText.text = information;
    }

    public void MissionStart(string description)
    {
        m_ContractText.text = description;
        m_ContractPanel.SetActive(true);
    }

    public void MissionCompleted(string summary)
    {
        m_CompletedText.text = summary;
        m_CompletedPanel.SetActive(true);
    }

    /// <summary>
    /// The contract's accept button: the current mission starts working.
    /// </summary>
    public void OnAcceptClick()
    {
        m_ContractPanel.SetActive(false);
        MissionManager.MISSION_MANAGER.actualEnabledMission.ChangeMissionState();
    }
}
