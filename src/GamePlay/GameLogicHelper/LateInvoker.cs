/*
 * Raises one inspector event at Awake and another at Start, so a scene can hook into both
 * initialization stages; Awake always comes first.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class LateInvoker : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent awakeEvent = new UnityEvent();
        [SerializeField]
        private UnityEvent startEvent = new UnityEvent();

        private void Start()
        {
            startEvent.Invoke();
        }
        private void Awake()
        {
            awakeEvent.Invoke();
        }

    }
}
