/*
 * Writes the run's final coin count into this object's Text.
 */
using GALDETRO.GamePlay.Progress;
using GALDETRO.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.GamePlay.UI.GameOverPanel
{
    public class CoinsSetter : ContentSetter
    {
        [SerializeField] private CoinProgress coinProgress;

        protected override void OnSetContent()
        {
            GetComponent<Text>().text = coinProgress.FinalCoins.ToString();
        }
    }
}
