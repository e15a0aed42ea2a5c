/*
 * Deactivates a chosen GameObject once, either within Awake or after delayTime seconds, and logs a
 * warning each time it is used.
 */
using UnityEngine;
using System.Collections;

namespace GALDETRO.DevTool
{
    public class AutoSleep : MonoBehaviour
    {
        [SerializeField]
        private GameObject subjectGameObject;

        [SerializeField]
        private float delayTime;

        void Awake()
        {
            StartCoroutine(AwakeCoroutine());
        }

        IEnumerator AwakeCoroutine()
        {
            Debug.LogWarning("Used AutoSleep");

            // A delay of exactly zero deactivates during Awake itself; any other value waits
            // through WaitForSeconds first.
            if (delayTime == 0)
                Sleep();
            else
            {
                yield return new WaitForSeconds(delayTime);
                Sleep();
            }
            yield return null;
        }

        void Sleep()
        {
            subjectGameObject.SetActive(false);
        }
    }
}
