/*
 * Raises an event again and again while enabled, waiting a random time between minInterval and
 * maxInterval before each one. Disabling stops the loop, and enabling starts a fresh one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class TimeRandomTrigger : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent triggeredEvent = new UnityEvent();
        [SerializeField]
        private float minInterval = 0.2f;
        [SerializeField]
        private float maxInterval = 5f;

        public void OnEnable()
        {
            StartCoroutine(UpdateTrigger());
        }
        public void OnDisable()
        {
            StopAllCoroutines();
        }

        private IEnumerator UpdateTrigger()
        {
            while (true)
            {
                // With floats, Random.Range can return either end, so the default wait lies
                // between 0.2 and 5 seconds.
                yield return new WaitForSeconds(Random.Range(minInterval, maxInterval));
                triggeredEvent.Invoke();
            }
        }
    }
}
