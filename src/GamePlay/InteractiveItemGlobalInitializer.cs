/*
 * Copies the scene references assigned in the inspector into InteractiveItem's static properties
 * during Awake, then marks the items as globally initialized. Items read these statics only when
 * they react to a collision or a trigger call, not when they wake. That makes this component's
 * Awake early enough as long as it runs before the first contact.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.Pet;
using GALDETRO.GamePlay.Progress;
using UnityEngine;

namespace GALDETRO.GamePlay
{
    public class InteractiveItemGlobalInitializer : MonoBehaviour
    {
        [SerializeField]
        [Header("Transform")]
        Transform playerTransform;

        [SerializeField]
        Transform playerWeakPoint;

        [SerializeField]
        Transform powerUpBar;

        [SerializeField]
        Transform roadLineTransform;


        [SerializeField]
        [Header("Player scripting handling")]
        PlayerInformation playerInformation;

        [SerializeField]
        PlayerCollisionHandler playerCollisionHandler;

        [SerializeField]
        LinearMover playerLinearMover;


        [SerializeField]
        [Header("Pet")]
        PetStateMachine petStateMachine;


        [Header("Powerup")]
        [SerializeField]
        PowerupControllersManager powerupControllersManager;

        [Header("Other")]
        [SerializeField]
        SkillFillingProgress skillFillingProgress;

        [SerializeField]
        ScoreProgress scoreProgress;



        /// <summary>
        /// Each assignment replaces whatever the previous scene left behind. Unassigned fields are
        /// passed through as null without any check.
        /// </summary>
        private void Awake()
        {
            InteractiveItem.PlayerTransform = playerTransform;
            InteractiveItem.PlayerWeakPoint = playerWeakPoint;
            InteractiveItem.PowerUpBar = powerUpBar;
            InteractiveItem.RoadLineTransform = roadLineTransform;

            InteractiveItem.PlayerInformation = playerInformation;
            InteractiveItem.PlayerCollisionHandler = playerCollisionHandler;
            InteractiveItem.PlayerLinearMover = playerLinearMover;
            InteractiveItem.PetStateMachine = petStateMachine;

            InteractiveItem.PowerupControllersManager = powerupControllersManager;

            InteractiveItem.SkillFillingProgress = skillFillingProgress;
            InteractiveItem.ScoreProgress = scoreProgress;

            // The flag is raised only after every reference above has been set.
            InteractiveItem.GloballyInitialized = true;
        }
    }
}
