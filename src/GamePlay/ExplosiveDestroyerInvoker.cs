/*
 * Lets scene events blow up a configured object at a configured point through the global explosion
 * service. The kind comes from the inspector, from an argument, or from an InteractiveItem on the
 * same object.
 */
using UnityEngine;
using UnityEngine.Events;


namespace GALDETRO.GamePlay
{
    public class ExplosiveDestroyerInvoker : MonoBehaviour
    {
        [SerializeField]
        private GameObject objectToDestroy;
        [SerializeField]
        private Transform explosionPosition;
        [SerializeField]
        private ExplosionKind explosionKind;

        public void Explode()
        {
            Explode(explosionKind);
        }
        public void ExplodeUsingInteractiveItem()
        {
            Explode(GetComponent<InteractiveItem>().ExplosionKind);
        }

        public void Explode(ExplosionKind explosionKind)
        {
            ExplosiveDestroyerGlobal.Current.Explode(explosionKind, explosionPosition.position, objectToDestroy);
        }
    }
}
