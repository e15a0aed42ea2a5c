/*
 * Sets up one fixed background at Awake: it points the follower at the background, initializes it
 * and activates it, with no switching afterwards.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Background
{
    public class SingleBackgroundController : MonoBehaviour
    {
        [SerializeField]
        private BackgroundController backgroundController;
        [SerializeField]
        private BackgroundFollower backgroundFollower;

        private void Awake()
        {
            backgroundFollower.BackgroundController = backgroundController;
            backgroundController.Initialize();
            backgroundController.Activate();
        }
    }
}
