/*
 * Base for death states: EndGame reports the end to GameController first and then switches the
 * player to the given final state.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Player.StateMachine.DieStates
{
    public abstract class DieStateController : PlayerStateController
    {
        protected void EndGame(PlayerState finalState)
        {
            GameController.EndGame();
            SwitchState(finalState);
        }
    }
}
