/*
 * Editor payment backend that reports every purchase as successful at once, passing the same item
 * back through the callback synchronously.
 */
using System;

namespace GALDETRO.Platform.Payment
{
    public class UnityEditorPayment : IPayment
    {
        public void StartPurchasing(
            PurchaseItem purchaseItem,
            Action<bool, PurchaseItem> paymentResultCallback)
        {
            bool success = true;
            paymentResultCallback(success, purchaseItem);
        }
    }
}
