/*
 * Adds up coin value from hit events and reports it truncated to an integer. FinalCoins adds the
 * player prototype's bonus for the current player level.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Progress
{
    public class CoinProgress : MonoBehaviour
    {
        float coins = 0;

        public int Coins
        {
            get
            {
                return (int)coins;
            }
        }

        public int FinalCoins
        {
            get
            {
                int playerLevel = GameSetting.CurrentSetting.PlayerLevel;
                // The base is truncated once and used twice; for example, 12.7 coins pass 12 to
                // the bonus and add 12.
                return GameSetting.CurrentSetting.PlayerPrototype.GetBonusCoins((int)coins, playerLevel) + Coins;
            }
        }

        public void OnHitCoin(GaldetroEventParameter p)
        {
            coins += p.Float;
        }
    }
}
