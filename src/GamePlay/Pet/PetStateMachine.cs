/*
 * Steps the pet through an ordered list of state controllers. Start wires every controller,
 * records which index handles the player's death and goes to sleep, hiding the pet. StartSummoning
 * shows the pet and enters state 0, and each NextState ends the current state and enters the next
 * one, sleeping again after the last. OnPlayerDead jumps straight to the death-handling state
 * unless the machine is asleep or already in that state. Each state's GameObject is switched on
 * when its state starts and off when it ends.
 */
using System.Collections.Generic;
using GALDETRO.Animation;
using UnityEngine;

namespace GALDETRO.GamePlay.Pet
{
    public class PetStateMachine : MonoBehaviour
    {
        [SerializeField] private List<PetStateController> stateControllers = new List<PetStateController>();

        [SerializeField] [Space] private PetStateController stateHandlingPlayerDead;
        
        
        #region Serialized members
        [Header("Support components")]
        [SerializeField] private AnimationController petAnimationController;

        [SerializeField] private Collider2D playerCollider;

        [SerializeField] private Collider2D greenPowerCollider;
        #endregion


        /// <summary>
        /// Holds -1 while asleep; otherwise it is the index of the running controller.
        /// </summary>
        private int currentState = 0;

        private PetStateController currentController;

        private int stateHandlingPlayerDeadId;
        
        private bool sleepingFlag;



        #region Unity events
        void Start()
        {
            this.CheckControllerSufficiency();

            this.InitializeControllers();
            
            this.CacheStateHandlingPlayerDeadId();
            
            this.Sleep();

        }
        #endregion
        

        #region Private methods

        private void CacheStateHandlingPlayerDeadId()
        {
            // The death-handling controller is found by its position in the list, and IndexOf
            // returns -1 when it is not an entry.
            this.stateHandlingPlayerDeadId = this.stateControllers.IndexOf(this.stateHandlingPlayerDead);
        }

        private void CheckControllerSufficiency()
        {
            
            
            
        }

        private void InitializeControllers()
        {
            foreach (var controller in this.stateControllers)
            {
                controller.PetGameObject = this.gameObject;
                controller.PetStateMachine = this;
                controller.PetAnimationController = petAnimationController;
                controller.PlayerCollider = this.playerCollider;
                controller.GreenPowerCollider = this.greenPowerCollider;
                // Initialize runs after every dependency is assigned, so a controller can already
                // use them there.
                controller.Initialize();
            }
        }

        private void SetState(int state)
        {
            this.currentState = state;
            this.currentController = this.stateControllers[state];
            // The GameObject is activated before OnActive, so components the state starts on it,
            // such as a MoveTo, get their Update calls.
            this.currentController.gameObject.SetActive(true);
            this.currentController.OnActive();
        }
        #endregion
        


        #region Public methods
        public void NextState()
        {
            this.EndCurrentState();

            // For example, with 3 controllers, index 2 is the last, so NextState from it goes to
            // sleep instead of entering index 3.
            if (this.currentState == this.stateControllers.Count - 1)
                this.Sleep();
            else
                this.SetState(this.currentState + 1);
        }

        public void StartSummoning()
        {
            this.ShowThePet();
            
            this.SetState(0);

            // sleepingFlag gates OnPlayerDead, and this is the only place that clears it.
            this.sleepingFlag = false;
        }

        public void OnPlayerDead()
        {
            // While asleep there is no state to end, and re-entering the death state while it runs
            // would call its OnActive again, so both cases are ignored.
            if (!this.sleepingFlag && this.currentState != this.stateHandlingPlayerDeadId)
            {
                this.EndCurrentState();
                this.SetState(this.stateHandlingPlayerDeadId);
            }
        }

        #endregion

        private void EndCurrentState()
        {
            // The null check covers a sleeping machine, where no controller is current.
            if (this.currentController != null)
            {
                // The outgoing GameObject is switched off first, then its OnNextState undoes the
                // state's setup.
                this.currentController.gameObject.SetActive(false);
                this.currentController.OnNextState();
            }
        }
        
        private void Sleep()
        {
            foreach (var controller in this.stateControllers)
                controller.gameObject.SetActive(false);
            
            currentController = null;
            // -1 marks that no state is running.
            currentState = -1;
            
            this.HideThePet();

            this.sleepingFlag = true;
        }

        private void HideThePet()
        {
			// The pet is hidden and shown by toggling the animation controller's GameObject, not
			// the pet's own.
			petAnimationController.gameObject.SetActive(false);
        }

        private void ShowThePet()
        {
            petAnimationController.gameObject.SetActive(true);
        }
    }
}
