/*
 * Serializable record for one purchasable item, edited in the inspector. It holds a store item id
 * plus int, bool, float and string values that code can read but not set, such as the coin amount
 * that coins packages read from IntValue.
 */
using System;
using UnityEngine;

namespace GALDETRO.Platform.Payment
{
    [Serializable]
    public class PurchaseItem
    {
        [SerializeField]
        private string itemId;

        [SerializeField]
        private int intValue;

        [SerializeField]
        private bool boolValue;

        [SerializeField]
        private float flatValue;

        [SerializeField]
        private string stringValue;

        /* =============== */
        /* Getter / Setter */
        /* =============== */

        public string ItemId
        {
            get { return itemId; }
        }

        public int IntValue
        {
            get { return intValue; }
        }

        public bool BoolValue
        {
            get { return boolValue; }
        }

        public float FlatValue
        {
            get { return flatValue; }
        }

        public string StringValue
        {
            get { return stringValue; }
        }
    }
}
