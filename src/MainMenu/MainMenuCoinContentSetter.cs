/*
 * Writes the player's current coin count as plain text into the Text component on the same object
 * whenever content is set.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.PlayerProgress;

namespace GALDETRO.MainMenu
{
    [RequireComponent(typeof(Text))]
    public class MainMenuCoinContentSetter : GALDETRO.UI.ContentSetter
    {
        protected override void OnSetContent()
        {
            GetComponent<Text>().text = CoinsProgress.Instance.CurrentCoins.ToString();
        }
    }
}
