/*
 * On Awake, sets the base horizontal velocity of the LinearMover on this object to the current
 * game setting's initial speed.
 */
using GALDETRO.GamePlay.Movement;
using UnityEngine;

namespace GALDETRO.GamePlay.Player
{
    public class SetPlayerInitialSpeed : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<LinearMover>().Velocity.SetOriginalX(GameSetting.CurrentSetting.InitialSpeed);
        }
    }
}
