/*
 * On activation, moves the pet toward the MoveTo end transform while shrinking it from 1 to
 * scaleTo over the same exitTime. The end of the move advances the state machine.
 */
using GALDETRO.GamePlay.Movement;
using UnityEngine;

namespace GALDETRO.GamePlay.Pet
{
    public class ExitStateController : PetStateController 
    {

        [SerializeField] private float exitTime = 3;

        [SerializeField] private float scaleTo = 0.3f;


        public override void OnActive()
        {
            // The lambda defers NextState until MoveTo finishes, so the state ends only after the
            // move completes.
            this.GetComponent<MoveTo>().StartMoving(PetGameObject.transform, exitTime, () => this.NextState());

            this.GetComponent<Scaler>().StartScaling(PetGameObject.transform, 1f, scaleTo, exitTime);
        }
    }
}
