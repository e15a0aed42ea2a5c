/*
 * Base for object pools: subclasses report whether an object can be taken, hand one out as a
 * requested component type and take objects back. The inspector sets how many instances to start
 * with and which prototype to copy.
 */
using UnityEngine;

namespace GALDETRO.Pooling
{

    public abstract class Pool : MonoBehaviour
    {
        [SerializeField]
        protected int initialInstances = 10;
        [SerializeField]
        protected RecyclableObject recyclableObjectPrototype;

        public abstract bool Available { get; }
        public abstract T TakeOne<T>() where T : UnityEngine.Component;

        public abstract void ReAddRecylableObject(RecyclableObject recyclableObject);
    }
}
