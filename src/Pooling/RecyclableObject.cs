/*
 * Base for pooled objects; it remembers the pool it came from so it can be handed back through
 * that pool's ReAddRecylableObject.
 */
using UnityEngine;

namespace GALDETRO.Pooling
{
    public abstract class RecyclableObject : MonoBehaviour
    {
        private Pool pool;
        public Pool Pool { get => pool; set => pool = value; }
    }
}
