using UnityEngine;

/// <summary>
/// Holds the game's screens and the mission panel.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public MissionPanel Mission;

    [SerializeField]
    private GameObject[] m_Screens;

    private void Awake()
    {
        Instance = this;
    }

    public void ToggleScreen(ScreenType screenType, bool toggle)
    {
        m_Screens[(int)screenType].SetActive(toggle);
    }
}
