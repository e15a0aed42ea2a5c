/*
 * Runs a purchase through the Android in-app purchase manager. On the first purchase in the
 * process it loads the store and waits for billing setup, and after that a static flag skips this
 * step. Each purchase first requests a consume of the item id, then requests the purchase itself
 * once the consume result arrives. The purchase result decides whether the stored callback
 * receives true or false, together with the item.
 */
using System;
using UnityEngine;

namespace GALDETRO.Platform.Payment
{
    public class GooglePayment : IPayment
    {
        private Action<bool, PurchaseItem> paymentResultCallback;
        private PurchaseItem purchaseItem;

        public void StartPurchasing(
            PurchaseItem purchaseItem,
            Action<bool, PurchaseItem> paymentResultCallback)
        {
            this.paymentResultCallback = paymentResultCallback;
            this.purchaseItem = purchaseItem;

            if (!isInitialized)
                Initialize();
            else
                StartProcessingPurchase();
        }

        /// <summary>
        /// Static, so billing setup is shared by all instances. It turns true only after a
        /// successful setup, so a failed setup is tried again on the next purchase.
        /// </summary>
        private static bool isInitialized = false;

        private void Initialize()
        {
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
        }

        private void OnBillingConnected(BillingResult result)
        {
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

            // A failed setup ends the purchase with failure and leaves isInitialized false.
            if (result.isFailure)
            {
                FinishFail();
                return;
            }

            isInitialized = true;

            StartProcessingPurchase();
        }

		private void StartProcessingPurchase()
		{
			ConsumeItem();
		}

		private void ConsumeItem()
        {
            // Every purchase is preceded by a consume request for the same item id; the purchase
            // starts from the consume handler.
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchaseItem.ItemId);
        }

        private void PurchaseItem()
        {
            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(purchaseItem.ItemId);
        }

        private void OnProductPurchased(BillingResult result)
        {
            // Unsubscribes first, so each handler reacts to one result only.
            AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
            
            if (result.isSuccess)
            {
                FinishSuccess();
            }
                
            else
            {
                FinishFail();
            }
        }

        private void OnProductConsumed(BillingResult result)
        {
            // The consume result is not checked; the purchase is requested whatever it reports.
            AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
            PurchaseItem();
        }

        private void FinishSuccess()
        {
            if (paymentResultCallback != null)
                paymentResultCallback(true, purchaseItem);
        }

        private void FinishFail()
        {
            if (paymentResultCallback != null)
                paymentResultCallback(false, purchaseItem);
        }
    }
}
