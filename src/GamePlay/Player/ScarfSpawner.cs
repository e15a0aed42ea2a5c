/*
 * On Awake, instantiates the current prototype's scarf prefab as a child at local origin,
 * optionally on the UI layer; nothing happens when the prototype has no scarf.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Player
{
    public class ScarfSpawner : MonoBehaviour
    {
        [SerializeField]
        private bool setScarfAsUiLayer = false;

        private void Awake()
        {
            if (GameSetting.CurrentSetting.PlayerPrototype.ScarfObject == null)
            {
                return;
            }

            GameObject scarfInstance = Object.Instantiate(
                GameSetting.CurrentSetting.PlayerPrototype.ScarfObject
            );
            // The parent is set before the local position, so zero means this object's origin.
            scarfInstance.transform.parent = transform;
            scarfInstance.transform.localPosition = Vector3.zero;

            if (setScarfAsUiLayer)
            {
                SetUiLayer(scarfInstance);
            }
        }

        private void SetUiLayer(GameObject scarf)
        {
            // Only the root of the instance gets the layer; its children keep their own layers.
            scarf.layer = LayerMask.NameToLayer("UI");
        }
    }
}
