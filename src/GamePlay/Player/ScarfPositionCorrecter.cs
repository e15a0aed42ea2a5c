/*
 * On Awake, places this object at the current prototype's scarf offset in local space; the Vector2
 * converts with z set to 0.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Player
{
    public class ScarfPositionCorrecter : MonoBehaviour
    {
        private void Awake()
        {
            transform.localPosition = GameSetting.CurrentSetting.PlayerPrototype.ScarfPositionCorrection;
        }
    }
}
