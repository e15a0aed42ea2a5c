/*
 * Holds the player's coin balance and saves it to PlayerPrefs after every change made through
 * AddCoins or ConsumeCoins. The single instance is built on first access and loads the stored
 * balance; if no balance was stored, it fills in starting data and saves it.
 */
using System;
using UnityEngine;

namespace GALDETRO.PlayerProgress
{
    using PresetData;

    public class CoinsProgress
    {
        private const string CurrentCoinsKey = "CoinsProgress_CurrentCoins";
        private const int InitialCoins = 500;

        private int currentCoins;

        private CoinsProgress()
        {
            if (!LoadData())
            {
                CreateNewData();
                SaveData();
            }
        }

        private static CoinsProgress instance = null;
        public static CoinsProgress Instance
        {
            get
            {
                if (instance != null)
                {
                    return instance;
                }

                instance = new CoinsProgress();
                return instance;
            }
            private set => instance = value;
        }

        public int CurrentCoins
        {
            get => currentCoins;
            // The setter is public and only changes memory; unlike AddCoins and ConsumeCoins it
            // does not save.
            set => currentCoins = value;
        }

        private bool LoadData()
        {
            if (!PlayerPrefs.HasKey(CurrentCoinsKey))
            {
                return false;
            }

            CurrentCoins = PlayerPrefs.GetInt(CurrentCoinsKey);
            return true;
        }

        private void CreateNewData()
        {
            CurrentCoins = InitialCoins;
        }

        private void SaveData()
        {
            PlayerPrefs.SetInt(CurrentCoinsKey, CurrentCoins);
            PlayerPrefs.Save();
        }

        public void AddCoins(int amount)
        {
            // There is no range check, so a negative amount lowers the balance.
            CurrentCoins += amount;
            SaveData();
        }

        public void ConsumeCoins(int amount)
        {
            // Spending exactly the balance is allowed and leaves 0; asking for more throws and
            // leaves the balance unchanged.
            if (amount > CurrentCoins)
            {
                throw new Exception("Tried to consume more coins than curren coins");
            }

            CurrentCoins -= amount;
            SaveData();
        }

        /// <summary>
        /// Turns the exception from ConsumeCoins into false: with a balance of 100 and an amount of
        /// 150 this returns false and keeps 100.
        /// </summary>
        public bool TryToConsumeCoins(int amount)
        {
            try
            {
                ConsumeCoins(amount);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

}
