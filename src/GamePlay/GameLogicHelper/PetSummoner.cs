/*
 * Event targets that start pet summoning or move the shared pet state machine on InteractiveItem
 * to its next state.
 */
using UnityEngine;
using UnityEngine.Events;


namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class PetSummoner : MonoBehaviour
    {
        public void SummonPet()
        {
            InteractiveItem.PetStateMachine.StartSummoning();
        }

        public void MoveBackToGame()
        {
            InteractiveItem.PetStateMachine.NextState();
        }
    }
}
