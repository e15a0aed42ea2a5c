/*
 * Pool that fills a list with initialInstances inactive copies of the prototype in Awake, hands
 * out the last one on request and takes returned objects back inactive. When the list is empty,
 * TakeOne makes a new copy, so the pool grows instead of failing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.Pooling
{
    public class SimplePool : Pool
    {
        [Space]
        [SerializeField]
        private bool alwaysAvailable;

        private List<RecyclableObject> recyclableObjects = new List<RecyclableObject>();

        /// <summary>
        /// With alwaysAvailable set this is true even when the list is empty, which TakeOne covers
        /// by creating a copy.
        /// </summary>
        public override bool Available => alwaysAvailable || recyclableObjects.Count > 0;

        public override T TakeOne<T>()
        {
            if(recyclableObjects.Count == 0)
            {
                recyclableObjects.Add(CreateSingleObject());
            }


            // Taking from the end avoids shifting the list, so the most recently returned object
            // comes out first.
            var recyclableObject = recyclableObjects[recyclableObjects.Count - 1];
            recyclableObjects.RemoveAt(recyclableObjects.Count - 1);
            recyclableObject.gameObject.SetActive(true);

            // Returns null when the object has no component of type T, even though the object has
            // already left the list and been activated.
            return recyclableObject.GetComponent<T>();
        }

        private void Awake()
        {
            CreatePool();
        }

        private void CreatePool()
        {
            for(int i = 0; i < initialInstances; i++)
            {
                recyclableObjects.Add(CreateSingleObject());
            }
        }

        private RecyclableObject CreateSingleObject()
        {
            var recyclableObject = Instantiate(recyclableObjectPrototype);
            // Links the copy back to this pool so it can be returned later.
            recyclableObject.Pool = this;
            recyclableObject.gameObject.SetActive(false);
            return recyclableObject;
        }

        public override void ReAddRecylableObject(RecyclableObject recyclableObject)
        {
            recyclableObject.gameObject.SetActive(false);
            recyclableObjects.Add(recyclableObject);
        }
    }
}
