/*
 * Replays the intro on request: it sets the intro controller's static on-demand flag, then loads
 * the intro scene through the scene loader.
 */
using UnityEngine;

namespace GALDETRO.MainMenu
{
    public class ShowIntroButtonController : MonoBehaviour
    {
        [SerializeField]
        private SceneLoader sceneLoader;

        public void OnClick()
        {
            IntroComicsController.showOnDemand = true;

            sceneLoader.SceneName = "Scenes/Intro";
            sceneLoader.StartLoading();
        }
    }
}
