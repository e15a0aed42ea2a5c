/*
 * Owns the player's state controllers and switches the active one. In Awake it collects one
 * controller per state from the direct children of stateControllersParent, injects the shared
 * movement, animation and scene components into each, initializes them, and activates the
 * serialized entry state. Controllers request changes through SwitchState. That call deactivates
 * the old controller and activates the new one with its previous state and an optional redirect
 * guide. Button taps, deadly hits and the pet-summon callback enter here and are forwarded to or
 * decided for the current controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GALDETRO.Animation;
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Player.StateMachine.DieStates;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.GamePlay.Player.StateMachine
{
    [RequireComponent (typeof (PlayerInformation))]
	public class PlayerStateMachine : MonoBehaviour
	{

	    /// <summary>
	    /// Holds the state chosen in the inspector as the entry state. After that, it tracks the
	    /// active state and is updated at the end of each switch.
	    /// </summary>
	    [SerializeField] private PlayerState currentState;

        /// <summary>
        /// Only the direct children of this transform are searched for controllers.
        /// </summary>
        [SerializeField] private Transform stateControllersParent;

        [Header("Essential components")]
	    [SerializeField] private AnimationController animationController;

        [Header("Additional components")]
        [SerializeField] private RoadLineController roadLine;
        [SerializeField] private GameController gameController;
        [SerializeField] private ActionCameraController actionCameraController;
        [SerializeField] private DustController dustController;

        [Header("Die state controller")]
        [SerializeField]
        private DieStateController dieFallStateController;
        [SerializeField] 
        private DieStateController dieFadeStateController;

        #region Properties

        public PlayerState CurrentState { get { return currentState;}
			private set{currentState = value;}
		}

        public PlayerStateController CurrentStateController
        {
            get { return currentStateController; }
            private set { currentStateController = value; }
        }

		public DieStateController DieFallStateController { get { return dieFallStateController; } }
		public DieStateController DieFadeStateController { get { return dieFadeStateController; } }

        #endregion

        /// <summary>
        /// Switches current state to target state.
        /// Deactivates current state and activates target state.
        /// </summary>
        /// <param name="targetState">Target state</param>
        /// <param name="switchStateGuide">Optional parameter to guide state switching.</param>
        public void SwitchState(PlayerState targetState, Dictionary<PlayerState, PlayerState> switchStateGuide)
        {
            // The outgoing controller is disabled before its OnSwitchState hook runs, so its
            // Update cannot issue another switch. Jump uses that hook to restore its saved
            // X-velocity activation.
            currentStateController.enabled = false;
            CurrentStateController.OnSwitchState(targetState);
            // The Dictionary indexer throws KeyNotFoundException if no controller is registered
            // for the target state.
            CurrentStateController = stateControllers[targetState];
            // ResetState clears the new controller's SwitchedFlag and old guide, so it can request
            // exactly one switch during this activation.
            CurrentStateController.ResetState();
            // currentState still holds the outgoing state here, because CurrentState is only
            // updated after OnActive.
            CurrentStateController.PreviousState = currentState;
            // The guide belongs only to this activation. For example, with Fall→Mount, this
            // controller's later SwitchState(Fall) becomes a switch to Mount.
            CurrentStateController.SwitchStateGuide = switchStateGuide;
            CurrentStateController.OnActive();
            currentStateController.enabled = true;

            CurrentState = targetState;
        }

		public void SwitchState(PlayerState targetState)
		{
            SwitchState(targetState, null);
		}

		/// <summary>
		/// Replaces whatever controller is mapped to the given controller's ControlState, so the
		/// next switch to that state activates it. The injection and Initialize step runs only the
		/// first time a controller is registered this way.
		/// </summary>
		public void SetControllerForState(PlayerStateController stateController)
		{
            AddAndReplaceController(stateController);

            if (!stateController.Initialized)
		    {
		        InitializeController(stateController);
		    }
		}

		/// <summary>
		/// Triggers forwarding current state controller.
		/// </summary>
		public void OnTappedDownButton()
		{
            currentStateController.OnTappedDownButton();
		}

	    /// <summary>
	    /// Triggers POWERUP button input.
	    /// </summary>
	    public void OnTappedPowerupButton()
	    {
	        currentStateController.OnTappedPowerupButton();
	    }

		/// <summary>
		/// Triggers forwarding current state controller.
		/// </summary>
		public void OnTappedUpButton()
		{
            currentStateController.OnTappedUpButton();
		}

		/// <summary>
		/// The order matters. Components are fetched before controllers are found and injected. All
		/// controllers are initialized, which disables them, before the entry state is activated
		/// and enabled.
		/// </summary>
		private void Awake()
		{
            GetEssentialComponents();

            FindAdditionalComponent();

            FindStateController();

            CheckControllerSufficiency();

		    InitializeControllers();

			SetEntryState();
		}

	    private void GetEssentialComponents()
	    {
            playerInformation = GetComponent<PlayerInformation>();
	    }

        private void SetEntryState()
        {
            // This throws if no child controller controls the serialized entry state.
            CurrentStateController = stateControllers[currentState];
            // Zero marks that no earlier state exists.
            CurrentStateController.PreviousState = PlayerState.Zero;
            CurrentStateController.OnActive();
            currentStateController.enabled = true;
        }

        private void AddAndReplaceController(PlayerStateController stateController)
        {
            PlayerState controllerKey = stateController.ControlState;
            if (stateControllers.ContainsKey(controllerKey))
            {
                stateControllers[controllerKey] = stateController;
            }
            else
            {
                stateControllers.Add(controllerKey, stateController);
            }
        }

		private void CheckControllerSufficiency()
		{
		}

	    private void FindStateController()
	    {
	        for (int i = 0; i < stateControllersParent.childCount; i++)
	        {
	            Transform child = stateControllersParent.GetChild(i);
	            // GetComponent returns one controller per child. Children without a controller are
	            // skipped.
	            PlayerStateController controller = child.GetComponent<PlayerStateController>();
	            if (controller != null)
	            {
                    AddFoundStateController(controller);
	            }
	        }
	    }

        private void AddFoundStateController(PlayerStateController stateController)
        {
            if (stateControllers.ContainsKey(stateController.ControlState))
            {
                // Unlike SetControllerForState, which replaces an existing controller, startup
                // discovery treats two controllers for one state as a setup error.
                throw new Exception(
                    "There are two PlayerStateController(s) controlling a same state. Only 1 PlayerStateController is allowed to control a state in stateControllersParent.");
            }

            stateControllers.Add(stateController.ControlState, stateController);
        }

	    private void InitializeControllers()
	    {
	        foreach (PlayerStateController controller in stateControllers.Values)
	        {
                InitializeController(controller);
	        }
	    }

        /// <summary>
        /// Initialize a player state controller.
        /// </summary>
        /// <param name="controller">Counterpart controller for current active state controller.</param>
        private void InitializeController(PlayerStateController controller)
        {
            // Controllers start disabled so their Update does not run until SwitchState or
            // SetEntryState enables them.
            controller.enabled = false;

            InjectEssentialComponents(controller);
            InjectAdditionalComponents(controller);

            // Call initialize state
            controller.Initialize();
            controller.Initialized = true;
        }

        private void FindAdditionalComponent()
        {
            linearMover = GetComponent<LinearMover>();
            gravity = GetComponent<Gravity>();
        }

		private void InjectEssentialComponents(PlayerStateController controller)
		{
            controller.PlayerGameObject = gameObject;
			controller.PlayerStateMachine = this;
			controller.PlayerInformation = playerInformation;
			controller.PlayerAnimationController = animationController;
		}

		private void InjectAdditionalComponents(PlayerStateController controller)
		{
			controller.PlayerLinearMover = linearMover;
			controller.PlayerGravity = gravity;
			controller.RoadLine = roadLine;
		    controller.GameController = gameController;
			controller.ActionCameraController = actionCameraController;
			controller.DustController = dustController;
		}

	    /// <summary>
	    /// While mounted the hit is ignored. Otherwise the current controller decides, and by
	    /// default it goes to the fade die state unless the player is already in Die.
	    /// </summary>
	    public void OnHitDeadlyObstacle()
        {
            // Mounted player ignores deadly obstacles
            if (CurrentState != PlayerState.Mount)
            {
                CurrentStateController.HitDeadlyObstacle();
            }
        }

        public void OnFinishSummonPet()
        {
            // Player is not alive, no need to handle it
            if (!playerInformation.Alive)
            {
                return;
            }

            /*
             * NOTE: OnFinishSummonPet() is not guaranteed to be called BEFORE Flipping state
             * To patch this issue, there is guideline when switching state to Mount
             */

            SwitchToMountState();
        }

        private void SwitchToMountState()
        {
            // A flipped player goes to Mount directly.
            if (playerInformation.Flipped)
            {
                SwitchState(PlayerState.Mount);
            }
            else
            {
                // A running, unflipped player is first sent into a jump. The guide attached to the
                // Jump controller redirects its next switch, whether to Fall when vertical speed
                // reaches zero or to DoubleJump on an Up tap, into Mount instead.
                if (currentState == PlayerState.Run)
                {
                    // NOTE: Guided state switching
                    // After completing fall state, player can be switched to run or mount state.
                    // Through this guide, state switching will be controlled more precisely.
                    Dictionary<PlayerState, PlayerState> switchStateGuide = new Dictionary<PlayerState, PlayerState>();
                    switchStateGuide.Add(PlayerState.Fall, PlayerState.Mount);
                    switchStateGuide.Add(PlayerState.DoubleJump, PlayerState.Mount);

                    SwitchState(PlayerState.Jump, switchStateGuide);
                }
                else
                {
                    SwitchState(PlayerState.Mount);
                }
            }
            
        }
        

		/// <summary>
		/// Controller that is currently active.
		/// </summary>
	    private PlayerStateController currentStateController;

        /// <summary>
        /// Map for state controllers.
        /// </summary>
        private Dictionary<PlayerState, PlayerStateController> stateControllers = new Dictionary<PlayerState, PlayerStateController>();
        
        /// <summary>
        /// Reference to player information.
        /// </summary>
        private PlayerInformation playerInformation;

        /// <summary>
        /// Reference to linear mover.
        /// </summary>
        private LinearMover linearMover;

        /// <summary>
        /// Reference to gravity.
        /// </summary>
        private Gravity gravity;

    }
}
