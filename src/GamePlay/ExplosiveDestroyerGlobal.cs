/*
 * Scene-wide service that destroys an object and plays an explosion effect at a given point.
 * Current holds the instance that woke most recently. Explode destroys the object, then takes a
 * pooled particle system for the explosion kind and plays it at the point; the effect is skipped
 * when that pool has none available.
 */
using UnityEngine;
using GALDETRO.Pooling;


namespace GALDETRO.GamePlay
{
    public class ExplosiveDestroyerGlobal : MonoBehaviour
    {
        [SerializeField]
        private Pool FireExplosionPool;
        [SerializeField]
        private Pool WaterExplosionPool;
        [SerializeField]
        private Pool CommonExplosionPool;

        private static ExplosiveDestroyerGlobal current = null;

        public static ExplosiveDestroyerGlobal Current
        {
            get
            {
                return current;
            }
            private set
            {
                current = value;
            }
        }

        private void Awake()
        {
            // Each Awake overwrites Current, so the last instance to wake wins, and Current is
            // never cleared.
            Current = this;
        }

        public void Explode(ExplosionKind explosionKind, Vector3 explosionPosition, GameObject gameObjectToDestroy)
        {
            // The object is destroyed even when no effect can be played.
            Destroy(gameObjectToDestroy);
            RecyclableParticlesSystem particleSystem = GetParticleSystem(explosionKind);
            if (particleSystem == null)
                return;
            particleSystem.transform.position = explosionPosition;
            particleSystem.Play();
        }
        private RecyclableParticlesSystem GetParticleSystem(ExplosionKind explosionKind)
        {
            Pool targetPool = null;
            switch (explosionKind)
            {
                case ExplosionKind.Fire:
                    targetPool = FireExplosionPool;
                    break;
                case ExplosionKind.Water:
                    targetPool = WaterExplosionPool;
                    break;
                case ExplosionKind.Common:
                    targetPool = CommonExplosionPool;
                    break;
                default:
                    break;
            }

            if (targetPool.Available)
            {
                return targetPool.TakeOne<RecyclableParticlesSystem>();
            }
            else
            {
                return null;
            }
            
        }
    }
}
