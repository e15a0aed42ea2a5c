using System.Collections.Generic;
using UnityEngine;
using GALDETRO.Animation;
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Player.StateMachine.DieStates;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.GamePlay.Player.StateMachine
{
	/// <summary>
	/// Common interface for PlayerStateControllers.
	/// </summary>
	[DisallowMultipleComponent]
	public abstract class PlayerStateController : MonoBehaviour
	{
        /// <summary>
        /// The control state.
        /// which configured at the prefab
        /// </summary>
		[SerializeField]
		private PlayerState controlState;

		/// <summary>
		/// Outer components that are manipulated by states are passed through here
		/// </summary>
		public GameObject PlayerGameObject { get; set; }
		public PlayerStateMachine PlayerStateMachine { private get { return playerStateMachine; }
			set
			{
				playerStateMachine = value;
			}
		}

	    public AnimationController PlayerAnimationController { get; set; }
		public PlayerInformation PlayerInformation { get; set; }
		public LinearMover PlayerLinearMover { get; set; }
		public Gravity PlayerGravity { get; set; }
		public RoadLineController RoadLine { get; set; }
	    public GameController GameController { get; set; }
		public ActionCameraController ActionCameraController { get; set; }
		public DustController DustController { get; set; }

		public PlayerState PreviousState { get; set; }
		public Dictionary<PlayerState, PlayerState> SwitchStateGuide { get; set; }

		/// <summary>
		/// Gets controlling state
		/// </summary>
		public PlayerState ControlState { get { return controlState; } }

		/// <summary>
		/// Flag to check state switch completion.
		/// Prevent switching state multiple times.
		/// </summary>
		public bool SwitchedFlag
		{
			get { return switchedFlag; }
			private set { switchedFlag = value; }
		}

        public bool Initialized
	    {
            get { return initialized; }
	        set { initialized = value; }
	    }

        public void ResetState()
		{
			SwitchedFlag = false;
			switchToDieFlag = false;
			SwitchStateGuide = null;
		}

		/// <summary>
		/// Called when player is hit by dangerous something.
		/// </summary>
		public void HitDeadlyObstacle()
		{
			OnHitDeadlyObstacle();
		}

		/// <summary>
		/// Switches to the next state.
		/// </summary>
		/// <param name="targetState">Target state</param>
		/// <param name="switchStateGuide">
		/// Switching state guide.
		/// targetState can be switched to another state by this parameter.
		/// Use switchStateGuide instead, when target state can be different according to situations.
		///   e.g. After finishing falling state, player can be switched to Run or Mount state.
		/// </param>
		protected void SwitchState(PlayerState targetState, Dictionary<PlayerState, PlayerState> switchStateGuide)
		{
			if (SwitchedFlag)
			{
				// Check whether this already asked switching
				return;
			}

			// Change state by switchStateGuide
			targetState = GetGuidedSwitchState(targetState);

			SwitchedFlag = true;
			playerStateMachine.SwitchState(targetState, switchStateGuide);
		}

	    protected void SwitchState(PlayerState targetState)
	    {
            SwitchState(targetState, null);
	    }

		/// <summary>
		/// Sets to die-fall controller for the next state.
		/// Switches to die state.
		/// </summary>
	    protected void SwitchToDieFallState()
		{
			SwitchToDieState(playerStateMachine.DieFallStateController);
		}

		/// <summary>
		/// Sets to die-fade controller for the next state.
		/// Switches to die state.
		/// </summary>
	    protected void SwitchToDieFadeState()
		{
			SwitchToDieState(playerStateMachine.DieFadeStateController);
		}

		/// <summary>
		/// Sets player's flipping state.
		/// Changes flip state to either up or down, or gravity.
		/// </summary>
		/// <param name="flipped">If it is player's flip state. Value can be either up or down.</param>
		protected void SetPlayerFlippingState(bool flipped)
		{
			PlayerInformation.SetPlayerFlippedState(flipped);
		}

        public virtual void Initialize()
        {
            // default empty implementation
        }

		/// <summary>
		/// Called when player's state changes to active state.
		/// </summary>
		public virtual void OnActive()
		{
			// default empty implementation
		}

		/// <summary>
		/// Called when DOWN button is tapped.
		/// </summary>
		public virtual void OnTappedDownButton()
		{
			// default empty implementation
		}

		/// <summary>
		/// Called when UP button is tapped.
		/// </summary>
		public virtual void OnTappedUpButton()
		{
			// default empty implementation
		}

        /// <summary>
        /// Called when POWERUP button is tapped.
        /// </summary>
	    public virtual void OnTappedPowerupButton()
	    {
	        // default empty implementation
	    }

        public virtual void OnSwitchState(PlayerState targetState)
		{
			// default empty implementation
		}

        /// <summary>
        /// Called when player hit deadly obstacles.
        /// </summary>
        protected virtual void OnHitDeadlyObstacle()
        {
            bool gameEnds = PlayerStateMachine.CurrentState != PlayerState.Die; // Prevent multiple collisions
            if (gameEnds)
            {
                SwitchToDieFadeState();
            }
        }

		/// <summary>
		/// Sets controller for the next state.
		/// </summary>
		/// <param name="stateController">State controller to be activated</param>
		private void SetControllerForState(PlayerStateController stateController)
		{
			playerStateMachine.SetControllerForState(stateController);
		}

		/// <summary>
		/// Switches to die state.
		/// </summary>
		/// <param name="dieStateController">Die-related(fall or fade) state controller.</param>
		private void SwitchToDieState(DieStateController dieStateController)
		{
			// Tells the player died.
			PlayerInformation.Alive = false;

			SetControllerForState(dieStateController);

			switchToDieFlag = true;
			    
			SwitchState(PlayerState.Die);
		}

		/// <summary>
		/// Returns guided next state by state switch guide.
		/// If there are no state switch guide, returns the same target state.
		/// </summary>
		/// <param name="originalTargetState">Target player state</param>
		/// <returns>
		/// Optimal target state.
		/// Changed one together with switchStateGuide, or same originalTargetState.
		/// </returns>
		private PlayerState GetGuidedSwitchState(PlayerState originalTargetState)
		{
			if (SwitchStateGuide == null)
			{
				return originalTargetState;
			}

			if (SwitchStateGuide.ContainsKey(originalTargetState))
			{
				return SwitchStateGuide[originalTargetState];
			}

			return originalTargetState;
		}

		/// <summary>
		/// Flag to check completion of switching state.
		/// </summary>
		private bool switchedFlag;

        /// <summary>
        /// Flag that tells this controller initialized
        /// </summary>
	    private bool initialized;

		/// <summary>
		/// Flag to check whether player switched to die state.
		/// </summary>
		private bool switchToDieFlag;

		/// <summary>
		/// Reference to player state machine.
		/// </summary>
		private PlayerStateMachine playerStateMachine;
	}
}
