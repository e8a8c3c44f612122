/*
 * Describes one enterable building. Its type decides whether entering hides the minimap and shows
 * the interior model, and whether it has a purchase trigger to toggle; the two spawn points give
 * where the player appears on entry and exit.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    [SerializeField]
    private InteractionButtonType m_BuildingType;
    [SerializeField]
    private GameObject m_BuildingModel;
    [SerializeField]
    private Transform m_EnterSpawnPoint;
    [SerializeField]
    private Transform m_ExitSpawnPoint;
    [SerializeField]
    private GameObject m_PurchaseTrigger;

    public void ToggleBuilding(bool toggle)
    {
        switch (m_BuildingType)
        {
            case InteractionButtonType.Building:
            case InteractionButtonType.GunStore:
            case InteractionButtonType.DanceBar:
                // The minimap is shown exactly when the model is hidden, so entering (toggle true)
                // hides it and leaving restores it. Types not listed fall through and change
                // nothing.
                UIManager.Instance.ToggleScreen(ScreenType.MiniMap, !toggle);
                m_BuildingModel.SetActive(toggle);
                break;
        }
    }

    public void TogglePurchaseTrigger(bool toggle)
    {
        switch (m_BuildingType)
        {
            case InteractionButtonType.GunStore:
                // Only a gun store touches m_PurchaseTrigger, so other building types may leave it
                // unassigned.
                m_PurchaseTrigger.SetActive(toggle);
                break;
        }
    }

    public Vector3 EnterPosition { get { return m_EnterSpawnPoint.position; } }

    public Vector3 ExitPosition { get { return m_ExitSpawnPoint.position; } }

    public InteractionButtonType Type { get { return m_BuildingType; } }
}
