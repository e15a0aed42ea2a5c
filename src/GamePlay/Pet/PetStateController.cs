/*
 * Base for one state of the pet state machine. The machine fills in the pet object, itself, the
 * animation controller and both colliders, then calls Initialize. It calls OnActive when the state
 * starts and OnNextState when it ends, and a state ends itself by calling NextState.
 */
using UnityEngine;


namespace GALDETRO.GamePlay.Pet
{
    public abstract class PetStateController : MonoBehaviour
    {
        public GameObject PetGameObject { get; set; }
        
        /// <summary>
        /// Only this class can read the machine, so subclasses reach it through NextState alone.
        /// </summary>
        public PetStateMachine PetStateMachine { private get; set; }
        
        public Animation.AnimationController PetAnimationController { get; set; }
        
        public Collider2D PlayerCollider { get; set; }

        public Collider2D GreenPowerCollider { get; set; }


        protected void NextState()
        {
            this.PetStateMachine.NextState();
        }

        public virtual void Initialize()
        {
            
        }

        public virtual void OnActive()
        {
            
        }
        
        public virtual void OnNextState()
        {
            
        }
        
        
        
    }
}
