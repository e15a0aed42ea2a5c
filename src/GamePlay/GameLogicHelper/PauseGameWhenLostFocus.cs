/*
 * When the option is on and the game is playing, pauses the game as the application loses focus;
 * getting focus back does not resume it.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class PauseGameWhenLostFocus : MonoBehaviour
    {
        [SerializeField]
        private bool pauseGameWhenLostFocus;

        public void OnApplicationFocus(bool focus)
        {
            if (!pauseGameWhenLostFocus || GameController.Current.GameState != GameState.Playing)
                return;
            if (!focus)
            {
                GameController.Current.PauseGame();
            }
        }
    }
}
