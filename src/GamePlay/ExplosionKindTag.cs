/*
 * Marks an object with an ExplosionKind set in the inspector and exposes it read-only; only one is
 * allowed per object.
 */
using UnityEngine;

namespace GALDETRO.GamePlay
{
    [DisallowMultipleComponent]
    public class ExplosionKindTag : MonoBehaviour
    {
        [SerializeField]
        private ExplosionKind explosionKind;

        public ExplosionKind ExplosionKind
        {
            get
            {
                return explosionKind;
            }
        }
    }
}
