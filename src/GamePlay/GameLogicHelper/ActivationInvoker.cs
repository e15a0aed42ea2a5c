/*
 * Raises events set in the inspector whenever this component is enabled or disabled, including the
 * enable that follows activation of its object.
 */
using UnityEngine;
using UnityEngine.Events;


namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class ActivationInvoker : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent EnableEvent = new UnityEvent();
        [SerializeField]
        private UnityEvent DisableEvent = new UnityEvent();

        public void OnEnable()
        {
            EnableEvent.Invoke();
        }
        public void OnDisable()
        {
            DisableEvent.Invoke();
        }
    }
}
