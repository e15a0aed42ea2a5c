/*
 * When Apply is called, copies the inspector on/off flags for the powerup, up and down taps to the
 * current GameInput; nothing is applied automatically.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class ControlActivation : MonoBehaviour
    {
        [SerializeField]
        private bool powerupButtonActive = true;

        [SerializeField]
        private bool downButtonActive = true;

        [SerializeField]
        private bool upButtonActive = true;

        public void Apply()
        {
            GameInput gameInput = GameInput.Current;
            gameInput.ActiveTapDown = downButtonActive;
            gameInput.ActiveTapUp = upButtonActive;
            gameInput.ActiveTapPowerup = powerupButtonActive;
        }
    }
}
