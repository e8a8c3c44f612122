/*
 * Sells in-game cash through store purchases or a rewarded video, and both routes credit through
 * OnVideoAdFinished, which fills and opens the purchase-success screen with the amount. The
 * video-finished event is handled only while this screen is enabled.
 */
using CRPC;
using UnityEngine;
using UnityEngine.UI;
public class IAPScreen : MonoBehaviour
{
    [SerializeField]
    private PurchaseSuccess m_PurchaseSuccess;
    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so each enable adds exactly one subscription.
        StreamVideo.OnVideoFinished += OnVideoAdFinished;
    }

    private void OnDisable()
    {
        StreamVideo.OnVideoFinished -= OnVideoAdFinished;
    }

    public void On1000CashClick()
    {
        BuyCash(1000);
    }

    public void On4999CashClick()
    {
        BuyCash(4999);
    }

    public void On10000CashClick()
    {
        BuyCash(10000);
    }

    /// <summary>
    /// Asks the store for the pack "cash_" + amount; a paid pack is credited like a video reward.
    /// </summary>
    private void BuyCash(int cash)
    {
        AppStore.Store.Buy("cash_" + cash, paid =>
        {
            if (paid)
            {
                OnVideoAdFinished(cash, RewardedVideoType.CashPurchase);
            }
        });
    }

    public void OnWatchVideoClick()
    {
        if (StreamVideo.Instance.adType == AdType.Amazon)
        {
            // The video reward is fixed at 1000 cash and tagged CashPurchase, the tag
            // OnVideoAdFinished requires before crediting.
            StreamVideo.Instance.PlayVideo(1000, RewardedVideoType.CashPurchase);
        }
        else if (StreamVideo.Instance.adType == AdType.IronSource)
        {
        }
    }

    private void OnVideoAdFinished(int cash, RewardedVideoType rewardedVideoType)
    {
        // Other reward types raised by the same event are ignored here.
        if (rewardedVideoType == RewardedVideoType.CashPurchase)
        {
            m_PurchaseSuccess.OnPurchaseSuccess(cash);
            UIManager.Instance.ToggleScreen(ScreenType.PurchaseSuccess, true);
            PlayerPrefs.SetInt("ads", 1);
        }
    }
}
