/*
 * Buys a coins package through the current payment backend. On success it adds the package's coin
 * amount to the player's coins and raises the success event. On failure it raises the fail event
 * and adds nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using GALDETRO.Platform.Payment;
using GALDETRO.PlayerProgress;

namespace GALDETRO.MainMenu
{
    public class CoinsPackagePurchasing : MonoBehaviour
    {
        /* ======== */
        /* Identity */
        /* ======== */
        [SerializeField]
        private int coinsPackageId;

        /* ============== */
        /* Event Handling */
        /* ============== */

        [Header("Events")]
        [SerializeField]
        private UnityEvent purchaseSuccessEvent = new UnityEvent();

        [SerializeField]
        private UnityEvent purchaseFailEvent = new UnityEvent();

        /* ======= */
        /* Methods */
        /* ======= */

        public void StartPurchasing()
        {
            PurchaseItem purchaseItem = GetPurchaseItem();
            IPayment payment = GetCurrentPayment.CurrentPayment();

            payment.StartPurchasing(purchaseItem, OnPaymentResult);
        }

        private PurchaseItem GetPurchaseItem()
        {
            // Each read of Current loads the asset, and CoinsPackages returns a fresh array copy,
            // so coinsPackageId must be a valid index into the inspector list.
            return
                GamePurchaseItems.Current.CoinsPackages[coinsPackageId];
        }

        private void OnPaymentResult(bool success, PurchaseItem purchaseItem)
        {
            if (success == false)
            {
                purchaseFailEvent.Invoke();
                return;
            }

            // The coin amount comes from the item handed back by the payment callback, read
            // through IntValue, then the success event fires with the coins already added.
            CoinsProgress.Instance.AddCoins(purchaseItem.IntValue);
            purchaseSuccessEvent.Invoke();
        }
    }
}
