using CRPC;
using UnityEngine;
using UnityEngine.UI;
public class IAPScreen : MonoBehaviour
{
    [SerializeField]
    private PurchaseSuccess m_PurchaseSuccess;
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void On1000CashClick()
    {
    }

    public void On4999CashClick()
    {
    }

    public void On10000CashClick()
    {
    }

    public void OnWatchVideoClick()
    {
        if (StreamVideo.Instance.adType == AdType.Amazon)
        {
            // Only the Amazon ad type requests a video here, with a reward of 1000 cash.
            StreamVideo.Instance.PlayVideo(1000, RewardedVideoType.CashPurchase);
        }
        else if (StreamVideo.Instance.adType == AdType.IronSource)
        {
        }
    }

    /// <summary>
    /// Only CashPurchase rewards show the purchase-success screen.
    /// </summary>
    private void OnVideoAdFinished(int cash, RewardedVideoType rewardedVideoType)
    {
        if (rewardedVideoType == RewardedVideoType.CashPurchase)
        {
            m_PurchaseSuccess.OnPurchaseSuccess(cash);
            UIManager.Instance.ToggleScreen(ScreenType.PurchaseSuccess, true);
            PlayerPrefs.SetInt("ads", 1);
        }
    }
}
