/*
 * Base for components that remove an object in some way. The subject is the assigned
 * subjectGameObject, or this component's own object when none is set.
 */
using UnityEngine;
using GALDETRO.Pooling;
using UnityEngine.Events;

namespace GALDETRO.GamePlay
{
    public abstract class Destroyer : MonoBehaviour
    {
        [SerializeField]
        private GameObject subjectGameObject;

        protected GameObject SubjectGameObject
        {
            get
            {
                if (subjectGameObject != null)
                    return subjectGameObject;

                return gameObject;
            }
        }

        public abstract void StartDestroying();
    }
}
