using UnityEngine;
using UnityEngine.UI;
using CRPC;

/// <summary>
/// The purchase success screen: adds the bought cash to the save and shows the amount.
/// </summary>
public class PurchaseSuccess : MonoBehaviour
{
    [SerializeField]
    private Text m_CashText;

    public void OnPurchaseSuccess(int cash)
    {
        ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash += cash;
        ConfigSaver.CONFIG_SAVER.SaveConfig();
        m_CashText.text = "$ " + cash;
    }
}
