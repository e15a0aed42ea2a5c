/*
 * Starts buying an item; the callback gets a bool and that same item type.
 */
using System;

namespace GALDETRO.Platform.Payment
{
    public interface IPayment
    {
        void StartPurchasing(
            PurchaseItem purchaseItem,
            Action<bool, PurchaseItem> paymentResultCallback);
    }
}
