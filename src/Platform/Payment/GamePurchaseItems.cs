/*
 * A ScriptableObject asset listing purchasable items: one remove-ads item and an ordered list of
 * coins packages. Current loads it from a fixed Resources path on every access and throws if the
 * asset is missing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GALDETRO.Platform.Payment
{
    [CreateAssetMenu]
    public class GamePurchaseItems : ScriptableObject
    {
        private static string purchaseItemsPath =
            "ScriptableObjects/PurchaseItems/GooglePurchaseItems";

        public static GamePurchaseItems Current
        {
            get
            {
                GamePurchaseItems result = Resources.Load<GamePurchaseItems>(purchaseItemsPath);

                if (result == null)
                {
                    throw new System.Exception(
                        "Resource for current GamePurchaseItems not found, " +
                        "expected path: " + purchaseItemsPath);
                }

                return result;
            }
        }

        [SerializeField]
        private PurchaseItem removeAd;

        [SerializeField]
        private List<PurchaseItem> coinsPackages = new List<PurchaseItem>();

        public PurchaseItem RemoveAd
        {
            get { return removeAd; }
        }

        /// <summary>
        /// Returns a new array copy on each call, so callers cannot change the asset's list; the
        /// indexes follow the list order set in the inspector.
        /// </summary>
        public PurchaseItem[] CoinsPackages
        {
            get { return coinsPackages.ToArray(); }
        }
    }
}
