/*
 * Marks the tutorial as passed, then ends the game immediately.
 */
using UnityEngine;
using GALDETRO.PlayerProgress;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class FinishTutorial : MonoBehaviour
    {
        public void Finish()
        {
            TutorialProgress.Instance.SetPassed();

            GameController.Current.EndGame();
        }
    }
}
