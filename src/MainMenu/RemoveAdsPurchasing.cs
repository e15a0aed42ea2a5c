/*
 * Buys the remove-ads item through the current payment backend. On success it turns ads off in the
 * saved ad setting and raises the success event; otherwise it raises the fail event.
 */
using UnityEngine;
using UnityEngine.Events;
using GALDETRO.Platform.Ads;
using GALDETRO.Platform.Payment;

namespace GALDETRO.MainMenu
{
    public class RemoveAdsPurchasing : MonoBehaviour
    {
        /* ============== */
        /* Event Handling */
        /* ============== */

        [Header("Events")]
        [SerializeField]
        private UnityEvent purchaseSuccessEvent = new UnityEvent();

        [SerializeField]
        private UnityEvent purchaseFailEvent = new UnityEvent();

        public void StartPurchasing()
        {
            IPayment payment = GetCurrentPayment.CurrentPayment();
            payment.StartPurchasing(GetPurchaseItem(), OnPaymentResult);
        }

        private PurchaseItem GetPurchaseItem()
        {
            // Each access to Current loads the purchase items asset from Resources and throws if
            // the asset is missing.
            return GamePurchaseItems.Current.RemoveAd;
        }

        private void OnPaymentResult(bool success, PurchaseItem purchaseItem)
        {
            if (success == false)
            {
                purchaseFailEvent.Invoke();
            }
            else
            {
                // Ads are disabled and saved before the success event, so listeners that refresh
                // content already see AdsEnable as false.
                AdSetting.Instance.DisableAds();
                purchaseSuccessEvent.Invoke();
            }
        }
    }
}
