using GALDETRO.GamePlay.Movement;
using UnityEngine;

namespace GALDETRO.GamePlay.Player
{
    public class SetPlayerInitialSpeed : MonoBehaviour
    {
        private void Awake()
        {
            float speed = GameSetting.CurrentSetting.InitialSpeed;
            GetComponent<LinearMover>().Velocity.SetOriginalX(speed);
        }
    }
}
